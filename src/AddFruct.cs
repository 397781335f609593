/*
 * Builds the screen for the fruit opened at the current level. Awake loads prefabs el1..elN from
 * Resources and parses the levels map into one MapBonus per line. It then fills the background,
 * fruit image, title and description from the entry at GL.level. LoadMenu ignores taps for the
 * first two seconds. When ads are on and the ad counter has reached 3, it resets the counter and
 * goes through the interstitial scene instead of the menu.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AddFruct : MonoBehaviour {

	[Header("панель фон")] public Transform PanelFon;
	[Header("картинка фрукт")] public Transform ImageFruct;
	[Header("текст описания фрукта")] public Transform TextFruct;
	[Header("карта уровней")] public TextAsset levelsMap;
	[Header("карта описаний")] public TextAsset descriptionMap;
	public Text TextLevelDes;
	
	private string text;
	public Sprite[] fonSprite;
	
	[Header("префабы элементов")] public Transform[] prElement;
	[Header("карта элементов по уровням")] public MapBonus[] map;
	
	private Transform tr1;
	public Animation anim;
	
	void Awake()
	{
		// Sized AmountElement + 1 so prefabs sit at indices 1..AmountElement; slot 0 stays null.
		prElement = new Transform[GL.AmountElement + 1];
		
		for(int i = 1; i < GL.AmountElement + 1; i ++)
		{
			GameObject prEl	= Resources.Load("el" + i) as GameObject;
			prElement[i] = prEl.transform;
		}
		
		text = levelsMap.text;
		string[] lineBreak = {"\r\n"};
		string[] lines = text.Split(lineBreak, System.StringSplitOptions.RemoveEmptyEntries);
		
		map = new MapBonus[lines.Length];
		
		for(int i = 0; i < lines.Length; i ++)
		{
			string[] dash = {"-"};
			string[] fields = lines[i].Split(dash, System.StringSplitOptions.None);
			
			MapBonus mB = new MapBonus();
			mB.prElement = prElement[int.Parse(fields[0])];
			mB.spriteFon = fonSprite[int.Parse(fields[1])];
			mB.name = fields[2];
			mB.ID = int.Parse(fields[0]);
			
			map[i] = mB;
		}
		
		PanelFon.GetComponent<Image>().sprite = map[GL.level].spriteFon;
		// The fruit picture is the sprite of the first child's SpriteRenderer in that level's
		// prefab.
		ImageFruct.GetComponent<Image>().sprite = map[GL.level].prElement.GetChild(0).GetComponent<SpriteRenderer>().sprite;
		TextFruct.GetComponent<Text>().text = "Opened a new fruit:\n" + map[GL.level].name;
		
		
		text = descriptionMap.text;
		string[] descriptions = text.Split(lineBreak, System.StringSplitOptions.None);
		
		// Descriptions are indexed by element ID minus one, so ID 3 reads descriptions[2]. Empty
		// lines are kept in this split so the numbering stays aligned.
		TextLevelDes.text = descriptions[map[GL.level].ID - 1];
	}
	
	float StartTime;
	void Start()
	{
		StartTime = Time.time;
		StartCoroutine(SetStateAnim());
	}

    IEnumerator SetStateAnim()
    {
        yield return new WaitForSeconds(2.1f);
        anim.Play("NL_Zv_rot");
    }
	
	public void LoadMenu()
	{
		if(Time.time - StartTime > 2f)
		{
            if (GL.FlagAds && GL.counterAds >= 3)
            {
                GL.counterAds = 0;
                PlayerPrefs.SetInt("counterAds", GL.counterAds);
                Application.LoadLevel("05-InterstitialShow");
            }
            else
            {
                Application.LoadLevel("00-menu");
            }
		}
	}
}
