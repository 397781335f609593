/*
 * Shows the reached level number and starts the "NL_Zv_rot" animation after 2.1 s. Each frame it
 * pulses an image's alpha up and down. LoadBonus opens the bonus scene only once two seconds have
 * passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimNewLevel : MonoBehaviour {
	
	public Animation anim;
	public Image imageColor;
	private float alfat = 0;
	private bool modeAlfa = false;
	
	[Header("текст текущего уровня")] public Text TextLevel;

    public float speedAnimLuchi = 0.3f;
	
	float StartTime;
	void Start()
	{
		StartTime = Time.time;
		
		// GL.level counts from zero, so level 0 is displayed as 1.
		TextLevel.text = (GL.level + 1).ToString();

        StartCoroutine(SetStateAnim());
    }

    IEnumerator SetStateAnim()
    {
        yield return new WaitForSeconds(2.1f);
        anim.Play("NL_Zv_rot");
    }
	
	void Update()
	{
		if(!modeAlfa)
		{
			if(alfat < 1)
			{
				// At the default speed of 0.3, one full fade in or out takes about 3.3 s.
				alfat += Time.deltaTime * speedAnimLuchi;
			} else {
				modeAlfa = true;
			}
		} else {
			if(alfat > 0)
			{
				alfat -= Time.deltaTime * speedAnimLuchi;
			} else {
				modeAlfa = false;
			}
		}
		
		alfat = Mathf.Clamp(alfat,0f,1f);
		
		imageColor.color = new Color(1,1,1,alfat);
	}
	
	public void LoadBonus()
	{
		if(Time.time - StartTime > 2f)
		{
			Application.LoadLevel("02-addBonus");
		}
	}
}
