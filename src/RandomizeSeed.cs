/*
 * Gives the attached particle system a new random seed on every physics step.
 */
using UnityEngine;

public class RandomizeSeed : MonoBehaviour {

	ParticleSystem system;

	void Start () {
	
		system = GetComponent<ParticleSystem> ();

	}

	void FixedUpdate () {

		system.randomSeed = (uint)Random.Range (0, 9999999);
	}
}
