/*
 * Cycles the SpriteRenderer's alpha through four states and repeats: hold opaque for 72 s, fade
 * out over 18 s, stay hidden for 36 s, then fade back in over 18 s.
 */
using UnityEngine;

public class AnimAlpfa : MonoBehaviour {
	
	private SpriteRenderer imageColor;
	
	private int modeAlfa;
	private float timeCycle;
	private float alfat = 1f;
	
	void Start () {
		imageColor = GetComponent<SpriteRenderer>();
	}
	
	void Update () {
		
		if(modeAlfa == 0)
		{
			if(timeCycle < 72)
			{
				timeCycle += Time.deltaTime;
			}  else  {
				modeAlfa = 1;
				timeCycle = 0;
			}
		}
		
		if(modeAlfa == 1)
		{
			// Subtracting deltaTime/18 each frame takes alpha from 1 to 0 in 18 seconds; the clamp
			// stops it at 0.
			alfat = alfat - Time.deltaTime / 18;
			alfat = Mathf.Clamp(alfat,0f,1f);
			
			imageColor.color = new Color(1,1,1,alfat); 
			
			if(alfat <= 0)
			{
				modeAlfa = 2;
			}
		}
		
		
		if(modeAlfa == 2)
		{
			if(timeCycle < 36)
			{
				timeCycle += Time.deltaTime;
			}  else  {
				modeAlfa = 3;
				timeCycle = 0;
			}
		}
		
		if(modeAlfa == 3)
		{
			alfat = alfat + Time.deltaTime / 18;
			alfat = Mathf.Clamp(alfat,0f,1f);
			
			imageColor.color = new Color(1,1,1,alfat);
			
			if(alfat >= 1)
			{
				modeAlfa = 0;
			}
		}
	}
}
