/*
 * Destroys its game object LifeTime seconds after the component starts.
 */
using UnityEngine;

public class AutoDestruct : MonoBehaviour {
	private float ctime = 0;
	public float LifeTime = 1;

	void Start () 
	{
		Destroy(this.gameObject, LifeTime);
	}
}
