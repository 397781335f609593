/*
 * Sets this object's AudioSource volume from the shared music or sound setting; does nothing when
 * there is no AudioSource.
 */
using UnityEngine;

public class ApplyChangeVolume : MonoBehaviour {

	public bool Music = true;
	
	void Start()
	{
		ApplyChangeVolumeGo();
	}
	
	public void ApplyChangeVolumeGo()
	{
		if(GetComponent<AudioSource>())
		{
			if(Music)
			{
				GetComponent<AudioSource>().volume = GL.VolumeMusic;
			} else {
				GetComponent<AudioSource>().volume = GL.VolumeSound;
			}
		}
	}
}
