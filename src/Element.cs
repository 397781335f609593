/*
 * Serializable holder for a fixed array of five Transform slots.
 */
using UnityEngine;
using System;

[Serializable]
public class Element {

	public Transform[] element = new Transform[5];
}
