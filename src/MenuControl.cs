/*
 * Runs the main menu scene. Start restores saved progress from PlayerPrefs once per session,
 * builds the level-points table, the element icon panel and the description list, and sets up a
 * progress bar. FixedUpdate then moves that bar toward the real score, regenerates lives from a
 * stored deadline and refreshes the coin and diamond counters. LoadGame spends a life, extends the
 * life timer, saves and switches scenes after a delay. Progress and lives live in the static GL
 * fields, which these methods read and write.
 */
using UnityEngine; 
using UnityEngine.UI;
using System;
using System.Collections;    // Необходимо для объявления IEnumerator.

public class MenuControl : MonoBehaviour
{
	[Header("карта уровней")]
	public TextAsset levelsMap;

	/// <summary>
	/// Sprite of each element prefab, indexed by element number from 1; slot 0 stays empty.
	/// </summary>
	private Sprite[] MassSprite;
	/// <summary>
	/// Combined child-times-parent scale of each element prefab, indexed like MassSprite, so UI
	/// copies match the prefab's world size.
	/// </summary>
	private Vector3[] massScale;
	public Transform prEffect1;
	public Transform TREffect1;

	public Transform TextLevel;
	public Transform PanelFructs;
	public Transform ImageFructsPref;

	public Material ImageFructMat;

	public Image prBar;
	public Text prBarText;

	[Header("текст монет")]
	public Text TextMonets;
	[Header("текст алмазов")]
	public Text TextRubins;

	public float speedProgressAnim = 0.1f;

	/// <summary>
	/// Fill fraction the progress bar is animating toward; GL.prZnPrBar holds the fraction shown
	/// now.
	/// </summary>
	float AmountPRBar;

	public Text  TextLive;
	public Transform PanelLive;

	public float FactorAnimLiveScale = 0.1f;

	/// <summary>
	/// Current alpha of the heart icon being consumed; FixedUpdate lowers it to fade the icon out.
	/// </summary>
	float AlpfaColorLive = 1.0f;

	/// <summary>
	/// Heart icon picked by EffectAnimLive to grow and fade; null until a life is spent in this
	/// scene.
	/// </summary>
	Transform currLive;

	public Transform GyroToggle; 

	public Slider VolumeSoundSlider;
	public Slider VolumeMusicSlider;

	public AudioSource sourceSound;
	public AudioSource sourceMusic;

	public AudioSource Data_Entry;
	public AudioSource Data_Entry_End;

	public Transform PlayButton;

	/// <summary>
	/// Minutes needed to regenerate one life; also the step by which LoadGame pushes GL.LiveTime
	/// forward.
	/// </summary>
	public double MinutesLive = 14f;

	/// <summary>
	/// Shows up to five heart icons plus a "+N" label for lives above five. Example: 7 lives shows
	/// all five icons and "+2"; 3 lives hides all, then shows the first three. A count of zero or
	/// less leaves every icon hidden.
	/// </summary>
	public void VisLive()
	{
		if(GL.AmountsLive <= 5)
		{
			for(int i=0;i<5;i++)
			{
				PanelLive.GetChild(i).gameObject.SetActive(false);
			} 

			for(int i=0;i<GL.AmountsLive;i++)
			{
				PanelLive.GetChild(i).gameObject.SetActive(true);
			}

			TextLive.text = "+0";
		} else 
		{
		    if(GL.AmountsLive > 5)
			{
				for(int i=0;i<5;i++)
				{
					PanelLive.GetChild(i).gameObject.SetActive(true);
				} 

				int amRest = GL.AmountsLive-5;
	   		    TextLive.text = "+" + amRest.ToString();
			}
 		}
	} 

	void Start (){
		GL.FlagScore = false;
		GL.FlagCoin = false;
		GL.FlagTime = false;

		GL.Flag54 = false;

		// MapLevelPoints[n+1] is the total score needed to finish level n (0-based level, shown as
		// n+1). With 49 entries the last threshold belongs to level 47, so level 48 and above
		// count as the maximum level.
		GL.MapLevelPoints = new int[49];  
		
		GL.MapLevelPoints[0] = 0;
		GL.MapLevelPoints[1] = 100000; 
		GL.MapLevelPoints[2] = 200000; 
		GL.MapLevelPoints[3] = 220000; 
		GL.MapLevelPoints[4] = 240000; 
		GL.MapLevelPoints[5] = 260000; 
		GL.MapLevelPoints[6] = 280000; 
		GL.MapLevelPoints[7] = 300000; 
		GL.MapLevelPoints[8] = 320000; 
		GL.MapLevelPoints[9] = 340000; 
		
		GL.MapLevelPoints[10] = 360000; 
		GL.MapLevelPoints[11] = 380000; 
		GL.MapLevelPoints[12] = 400000; 
		GL.MapLevelPoints[13] = 420000; 
		GL.MapLevelPoints[14] = 440000; 
		GL.MapLevelPoints[15] = 460000;  
		GL.MapLevelPoints[16] = 480000; 
		GL.MapLevelPoints[17] = 500000; 
		GL.MapLevelPoints[18] = 520000; 
		GL.MapLevelPoints[19] = 540000; 
		
		GL.MapLevelPoints[20] = 560000; 
		GL.MapLevelPoints[21] = 580000; 
		GL.MapLevelPoints[22] = 600000; 
		GL.MapLevelPoints[23] = 620000; 
		GL.MapLevelPoints[24] = 640000; 
		GL.MapLevelPoints[25] = 660000;  
		GL.MapLevelPoints[26] = 680000; 
		GL.MapLevelPoints[27] = 700000; 
		GL.MapLevelPoints[28] = 720000; 
		GL.MapLevelPoints[29] = 740000; 
		
		GL.MapLevelPoints[30] = 760000; 
		GL.MapLevelPoints[31] = 780000; 
		GL.MapLevelPoints[32] = 800000; 
		GL.MapLevelPoints[33] = 820000; 
		GL.MapLevelPoints[34] = 840000; 
		GL.MapLevelPoints[35] = 860000;  
		GL.MapLevelPoints[36] = 880000; 
		GL.MapLevelPoints[37] = 900000; 
		GL.MapLevelPoints[38] = 920000; 
		GL.MapLevelPoints[39] = 940000; 
		
		GL.MapLevelPoints[40] = 960000; 
		GL.MapLevelPoints[41] = 980000; 
		GL.MapLevelPoints[42] = 1020000; 
		GL.MapLevelPoints[43] = 1040000; 
		GL.MapLevelPoints[44] = 1060000; 
		GL.MapLevelPoints[45] = 1080000;  
		GL.MapLevelPoints[46] = 1100000; 
		GL.MapLevelPoints[47] = 1120000; 
		GL.MapLevelPoints[48] = 1140000; 
		
		// Saved values are read only on the first menu visit of a session; later visits keep the
		// GL values set by the game scene.
		if(GL.OneStart)
		{
			if (PlayerPrefs.HasKey("level")) {
				GL.level = PlayerPrefs.GetInt("level");
				GL.prLevel = GL.level;
			} 

			if (PlayerPrefs.HasKey("pointsFull")){
				GL.pointsFull = PlayerPrefs.GetInt("pointsFull");
				GL.PRpointsFull = GL.pointsFull;
			} 

			if (PlayerPrefs.HasKey("monets")) {
				GL.AmountsMonetsFull = PlayerPrefs.GetInt("monets");
			} 

			if (PlayerPrefs.HasKey("live")) {
				GL.AmountsLive = PlayerPrefs.GetInt("live");
			} 

			if (PlayerPrefs.HasKey("TimeNow")) {
				// Parsed with the same current-culture text form that LoadGame writes via
				// DateTime.ToString.
				GL.LiveTime = System.DateTime.Parse(PlayerPrefs.GetString("TimeNow"));
			} 

			if (PlayerPrefs.HasKey("rubins")){
				GL.AmountsAlmazFull = PlayerPrefs.GetInt("rubins");
			} 

			if (PlayerPrefs.HasKey("Gyro")){
				GL.FlagGiro = IntInBool(PlayerPrefs.GetInt("Gyro"));
			} 


			if (PlayerPrefs.HasKey("FlagAdsRewarted")){
				GL.FlagAdsRewarted = IntInBool(PlayerPrefs.GetInt("FlagAdsRewarted"));
			} 

			if (PlayerPrefs.HasKey("TimeNowAds")) {
				GL.LiveTimeAds = System.DateTime.Parse(PlayerPrefs.GetString("TimeNowAds"));
			} 

			if (PlayerPrefs.HasKey("FlagAds")) {
				GL.FlagAds = IntInBool(PlayerPrefs.GetInt("FlagAds"));
			} 


			if (PlayerPrefs.HasKey("counterAds")) {
				GL.counterAds = PlayerPrefs.GetInt("counterAds");
			} 

			if (PlayerPrefs.HasKey("VolumeSound")) {
				GL.VolumeSound = PlayerPrefs.GetFloat("VolumeSound");
			} 

			if (PlayerPrefs.HasKey("VolumeMusic")) {
			 	GL.VolumeMusic = PlayerPrefs.GetFloat("VolumeMusic");
			} 

		}
		
	   GyroToggle.GetComponent<Toggle>().isOn = GL.FlagGiro;
	
	   VolumeSoundSlider.value = GL.VolumeSound;
       VolumeMusicSlider.value = GL.VolumeMusic;

		GL.AmountsMonetsMenu = GL.AmountsMonetsFull;

		string monetsText = string.Empty;
		if(GL.AmountsMonetsFull == 0)
		{
			monetsText = "0";
		} else
		{
			// The explicit "0" case is needed because the "#,###" custom format turns zero into an
			// empty string.
			monetsText = string.Format("{0:#,###}",GL.AmountsMonetsFull);
		}

		TextMonets.GetComponent<Text>().text = monetsText;

		 VisLive();

		 string prPointsStr = "0";
		 string prMaxPointsStr = "0";

		 // The level rose since the bar was last shown: keep showing the old level and old score,
		 // and target a full bar so FixedUpdate can animate the level-up first.
		 if(GL.prLevel < GL.level)
		 {
		    TextLevel.GetComponent<Text>().text = (GL.prLevel+1).ToString();

		  	AmountPRBar = 1.0f;

		  	prBar.fillAmount = GL.prZnPrBar;

		 	if(GL.PRpointsFull > 0)
		 	{
		 		prPointsStr = string.Format("{0:#,###}",GL.PRpointsFull);
		 	}

		 	if(GL.MapLevelPoints[GL.prLevel+1] > 0)
		 	{
		 		prMaxPointsStr =  string.Format("{0:#,###}",GL.MapLevelPoints[GL.prLevel+1]);
		 	}

		 	prBarText.text = prPointsStr + " / " + prMaxPointsStr;

		 	// One diamond per level gained: DiamonsAdd gets the count to animate while the new
		 	// total is saved right away.
		 	GetComponent<DiamonsAdd>().StartAnimate(GL.level - GL.prLevel);

		 	PlayerPrefs.SetInt("rubins",(GL.AmountsAlmazFull + (GL.level - GL.prLevel)));

	     } else
         {
			 //проверка на последний уровень...

			 if(GL.MapLevelPoints.Length < (GL.level + 2))
			 {
				TextLevel.GetComponent<Text>().text = (GL.level+1).ToString();

				prBarText.text = "- Maximum level -";

				prBar.fillAmount = 1f;

				AmountPRBar = 1.0f;

				GL.prZnPrBar = 1.0f;

			 } else
			 {

				TextLevel.GetComponent<Text>().text = (GL.level+1).ToString();

				// Target fill is score over the next threshold, e.g. 110000 points on level 2
				// gives 110000 / 220000 = 0.5.
				AmountPRBar = (float)GL.pointsFull/GL.MapLevelPoints[GL.level+1];

				prBar.fillAmount = GL.prZnPrBar;

				if(GL.PRpointsFull > 0)
				{
					prPointsStr = string.Format("{0:#,###}",GL.PRpointsFull);
				}

				if(GL.MapLevelPoints[GL.level+1] > 0)
				{
					prMaxPointsStr =  string.Format("{0:#,###}",GL.MapLevelPoints[GL.level+1]);
				}

				prBarText.text = prPointsStr + " / " + prMaxPointsStr;

			 }
         }

		 // On the first visit the bar jumps straight to its target instead of animating, and
		 // GL.OneStart is cleared so later visits animate.
		 if(GL.OneStart)
		 {
			GL.OneStart = false;
			GL.prZnPrBar = AmountPRBar;
			prBar.fillAmount = GL.prZnPrBar;
			PanelEffect.gameObject.SetActive(true);
		 }


		// The looping data-entry sound runs while the bar still has to catch up; FixedUpdate stops
		// it when shown and real progress match.
		if((GL.prLevel != GL.level)
		||(GL.PRpointsFull != GL.pointsFull))
		{
		    Data_Entry.Play();
		}


		string mapText = levelsMap.text;

		string[] delimiterChars = { "\r\n"};
		// Empty lines are dropped, so the n-th non-empty line of the level map lands in
		// massivInt[n].
		string[] mapLines = mapText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

		// massivInt is 1-based; each line of the level map gives an element number before its
		// first '-'. It holds every line of the map and at least the AmountElement slots below.
		int[] massivInt = new int[Math.Max(GL.AmountElement, mapLines.Length)+1];
		for (int i = 0; i < mapLines.Length; i++)
		{

			string[] separators = { "-" };
			string[] fields = mapLines[i].Split(separators, StringSplitOptions.None);
			// Only the number before the first '-' is used; a line without a leading integer makes
			// Int32.Parse throw and stops Start.
			massivInt[i+1] =  Int32.Parse(fields[0]);

		}

		MassSprite = new Sprite[GL.AmountElement+1];
		massScale = new Vector3[GL.AmountElement+1];
		
		for(int i=1; i<GL.AmountElement+1 ; i++)
		{
			// Element prefabs must exist in Resources as "el1" to "elN" with the sprite on their
			// first child.
			GameObject instGO = Resources.Load("el" + i.ToString()) as GameObject;
			MassSprite[i] = instGO.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;

			Vector3 scaleLocal = instGO.transform.GetChild(0).localScale;

			// Component-wise product, e.g. child scale 0.5 under parent scale 2 gives 1.
			scaleLocal = new Vector3(scaleLocal.x*instGO.transform.localScale.x, scaleLocal.y*instGO.transform.localScale.y, scaleLocal.z*instGO.transform.localScale.z );

			massScale[i] = scaleLocal;
		}

		Transform PRFructsTrans = Instantiate(ImageFructsPref, Vector3.zero, Quaternion.identity) as Transform;
		PRFructsTrans.GetComponent<Image>().sprite  = MassSprite[1];
		PRFructsTrans.parent = PanelFructs;
	    PRFructsTrans.localScale =  massScale[1];

		// The fixed element id 1 is bound here; the loop copies its id into typeLocal because a
		// lambda capturing the shared for-loop variable would see its final value.
		PRFructsTrans.gameObject.AddComponent<Button>().onClick.AddListener(()=> {OpenDescription(1);});

		//сброс блокировки
		ColorBlock colors1 = ColorBlock.defaultColorBlock;
		// White disabled tint keeps the Button from recolouring locked icons, so the dark
		// translucent colour set below stays visible.
		colors1.disabledColor = new Color(1f,1f,1f,1f);

		for(int i=1;i<GL.AmountElement;i++)
		{
		Transform PRFructsTrans1 = Instantiate(ImageFructsPref, Vector3.zero, Quaternion.identity) as Transform;
		PRFructsTrans1.GetComponent<Image>().sprite  = MassSprite[massivInt[i]];
		PRFructsTrans1.parent = PanelFructs;
		PRFructsTrans1.localScale =  massScale[massivInt[i]];

		int typeLocal = massivInt[i];
		PRFructsTrans1.gameObject.AddComponent<Button>().onClick.AddListener(()=> {OpenDescription(typeLocal);});

		// Icons beyond the next level are locked: on level 2 (shown as 3) icons 1 to 3 stay active
		// and icon 4 onward is greyed out.
		if (i > GL.level+1) {
				PRFructsTrans1.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.36f);
				PRFructsTrans1.GetComponent<Button> ().interactable = false;
				PRFructsTrans1.GetComponent<Button> ().colors = colors1;
			} 
		}

		mapText = descriptionMap.text;
		// Empty lines are kept here, so line k of the description map stays at index k-1 and
		// matches element id k.
		MassInfoDes = mapText.Split(delimiterChars, StringSplitOptions.None);
	}

	public Transform PanelDesc;
	public Image elementImage;

	string[] MassInfoDes;
	[Header("карта описаний")]
	public TextAsset descriptionMap;
	public Text TextLevelDes;
	public AudioSource click_fruit_desc;

	public Transform PanelEffect;

	/// <summary>
	/// Shows description line id for element id, wrapped and justified to 40 characters, with the
	/// element's sprite and scale.
	/// </summary>
	public void OpenDescription(int id)
	{

		TextLevelDes.text = FormatWidth(MassInfoDes[id-1],40);

		PanelDesc.gameObject.SetActive(true);

		elementImage.sprite = MassSprite[id];
		elementImage.transform.localScale = massScale[id];

		click_fruit_desc.Play();
	}

	 /// <summary>
	 /// Wraps text into lines of lengthOfString characters, pads full lines with extra spaces to
	 /// that width, and ends each with "\r\n". TestCount is the running length of the current line
	 /// plus one trailing space; lineLength keeps its value from before the current word. Example
	 /// with width 10 and "aaaa bbb cc dddd": adding "cc" makes 11, so "aaaa bbb" gets 2 extra
	 /// spaces and becomes "aaaa   bbb", then "cc dddd " stays as the unpadded last line.
	 /// </summary>
	 private string FormatWidth(string InText, int  lengthOfString)
     {
           string[] words = InText.Split(new char[]{' '}); //разбиваем текст на слова
           string newLine  = string.Empty; //строка с текстом в формате - одна строка один элемент
           int lineLength = 0;  //общая длина строки
           int start = 0;       //первое слово из строки текста для базового цикла
           int TestCount = 0; // длина тестовой строки
		   int end_2 = 0;  // финальное слово

           for (int i = 0; i < words.Length; i++)
           {
				end_2 = i;

                if (words[i].Length==0)  // проверка на пустое слово - такое бывает при сдвоенных пробелах 
					continue;

                TestCount +=words[i].Length + 1; // 1+ длинна слова + 1 пробел

                 // Exact fit: the words go out with single spaces and no padding.
                 if (TestCount-1 == lengthOfString) // если тестовая строка равна ширине строки
                 {
                        for (int j = start; j < i; j++) //собираем базовый цикл от первого слова
                        {
                         newLine += words[j] + ' '; // записываем из строки слова
                        }

                        newLine = newLine + words[i] + "\r\n"; // записываем последнее слово в каждой строке через пробел и формат конца строки \r\n
                        TestCount = 0; // обнулим счетчик длины
                        start = i + 1; //начнем со следующей строки
                 } else if (TestCount-1 > lengthOfString) //если тестовая строка уже больше
                 {
						//на случай если не хватает места еще на одно слово (если первое слово в тестовой строке буквы длинной больше чем остальной строки)
						if ((i - start) == 0) 
						{
							newLine = newLine + words[i] + "\r\n"; // a word longer than the line goes on a line of its own
							TestCount = 0; start = i + 1; 
							continue;
						}

                         // Spaces still missing to reach full width for the words before the
                         // current one; the current word moves to the next line.
                         int testLengthOfString = lengthOfString - (lineLength - 1); //текущая длина строки

                        // Spread over the gaps between those words: each gap gets the floor of the
                        // share, and the extra space added after the inner loop gives the earlier
                        // gaps one more until the budget runs out, e.g. 5 spaces over 2 gaps gives
                        // 3 and 2.
                        float kol1= (float)testLengthOfString/(i-1-start);  // деление на количество слов в тестовой строке
                        int AddIndent1 = (int)kol1; // кол-во доп пробелов

                        int correctCount = 0; // коррекция длинны строки по пробелам

                        for (int j = start; j < i - 1; j++) // из слов начального отрезка строки
                        {
                            newLine = newLine + words[j] + ' '; //записыванием слова с пробелами

                             for (int j1 = 0; j1 < AddIndent1; j1++) // в цикле добавляем по 1 пробелу
                             {
                                 correctCount++; // индикатор завершения повышения длинны
                                 if (correctCount <= testLengthOfString) 
                                     newLine += ' ';
                             }
							correctCount++;
							if (correctCount <= testLengthOfString) 
								newLine += ' '; // до равенству длинны строки дополнительными пробелами
                        }
                        newLine = newLine + words[i-1] + "\r\n"; // записываем последнее слово в отсчитанной строке и перенос строки
                        // What remains is the overflowing word's length plus its space, which
                        // starts the next line.
                        TestCount = TestCount - lineLength; // в счетчике остается длина текущего слова
                        start = i; // начинаем новую строку с текущего слова
                 }
                 lineLength = TestCount;  // дефолтное присваиваеие в конце каждого цикла
          }
			// The words after the last break go on one line with single spaces and no padding,
			// leaving a trailing space.
			if(start <= end_2)
			{
				for (int j = start; j < words.Length; j++) // проскакиваем скобку базового цикла, переходим к последним словам
				{
					newLine = newLine + words[j] + ' ';
				}
			}

		return newLine;
     }

	void FixedUpdate () 
	{
		// Runs only while shown and real progress differ. Each step adds fixedDeltaTime *
		// speedProgressAnim to the fill and clamps it at the target, so a lower target is reached
		// in a single step.
		if((GL.prLevel != GL.level)||(GL.PRpointsFull != GL.pointsFull))
		{
		   	        string prPointsStr = "0";
		   	        string prMaxPointsStr = "0";
			 if(GL.prLevel < GL.level)
		     {
				 if(AmountPRBar != GL.prZnPrBar)
				 {
				 		GL.prZnPrBar = GL.prZnPrBar + Time.fixedDeltaTime * speedProgressAnim;

						if(GL.prZnPrBar > AmountPRBar )
						{
						   GL.prZnPrBar = AmountPRBar;
						}

						prBar.fillAmount = GL.prZnPrBar;

				        // Shown points scale with the fill, e.g. fill 0.5 against a 200000
				        // threshold shows 100,000.
				        int shownPoints = (int)(GL.prZnPrBar * GL.MapLevelPoints[GL.prLevel+1]);

				        if(shownPoints > 0)
				        {
				        	prPointsStr = string.Format("{0:#,###}",shownPoints);
				        }

				        if(GL.MapLevelPoints[GL.prLevel+1] > 0)
				        {
				        	prMaxPointsStr =  string.Format("{0:#,###}",GL.MapLevelPoints[GL.prLevel+1]);
				        }

						 // Level-up done: all gained levels are taken at once by setting prLevel
						 // to level, and the fill restarts from 0 toward the score on the new
						 // level, which the other branch animates on later steps.
						 if(AmountPRBar <= GL.prZnPrBar)
						 {
				             Instantiate(prEffect1,TREffect1.position,Quaternion.identity);


				           	TextLevel.GetComponent<Text>().text = (GL.level+1).ToString(); 

				   	       GL.PRpointsFull = 0;
						   GL.prZnPrBar = 0;
						   GL.prLevel = GL.level;
						   if(GL.MapLevelPoints.Length < (GL.level + 2))
						    {
						  	 AmountPRBar = 1.0f;
						    } else
						    {
		   				   AmountPRBar = (float)GL.pointsFull/GL.MapLevelPoints[GL.level+1];
						    }
						 }

						
						prBarText.text = prPointsStr + " / " + prMaxPointsStr;

				 }

		    } else
		    {

				//проверка на последний уровень...
				if(GL.MapLevelPoints.Length < (GL.level + 2))
				{
				           TextLevel.GetComponent<Text>().text = (GL.level+1).ToString();
				           prBarText.text = "- Maximum level -";

						   prBar.fillAmount = 1f;

						   AmountPRBar = 1.0f;

						   GL.prZnPrBar = 1.0f;

						   // Syncing the shown score ends the outer condition, so the
						   // maximum-level case runs once.
						   GL.PRpointsFull = GL.pointsFull;
				} else
				{
						if(AmountPRBar != GL.prZnPrBar)
						 {
				        GL.prZnPrBar = GL.prZnPrBar + Time.fixedDeltaTime * speedProgressAnim;

						if(GL.prZnPrBar > AmountPRBar )
						{
						   GL.prZnPrBar = AmountPRBar;
						 }

						prBar.fillAmount = GL.prZnPrBar;

				        int shownPoints = (int)(GL.prZnPrBar * GL.MapLevelPoints[GL.level+1]);

				        if(shownPoints > 0)
				        {
				        	prPointsStr = string.Format("{0:#,###}",shownPoints);
				        }

				        if(GL.MapLevelPoints[GL.level+1] > 0)
				        {
				        	prMaxPointsStr =  string.Format("{0:#,###}",GL.MapLevelPoints[GL.level+1]);
				        }

						if(AmountPRBar <= GL.prZnPrBar)
						{
						  // Reaching the target syncs the shown score with the real one, which
						  // ends the animation and triggers the sounds below.
						  GL.PRpointsFull = GL.pointsFull;
						  prPointsStr = string.Format("{0:#,###}",GL.pointsFull);
						}

						 prBarText.text = prPointsStr + " / " + prMaxPointsStr;

						} 
				}

				  
		    }

			// Reached in the same step that the progress is synced, so the end sound plays once.
			if((GL.prLevel == GL.level) && (GL.PRpointsFull == GL.pointsFull))
		    {
				Data_Entry.Stop();
				Data_Entry_End.Play();
			}

		}

		if(currLive != null)
		{
			RectTransform rectL = currLive.GetComponent<RectTransform>();
			Image im = currLive.GetComponent<Image>();

			// The consumed heart grows until scale 6 while its alpha drops at one sixth of the
			// growth rate; once alpha reaches 0 its colour is no longer updated.
			if(rectL.localScale.x < 6f)
		    {
				rectL.localScale = new Vector3(rectL.localScale.x + (FactorAnimLiveScale*Time.fixedDeltaTime), rectL.localScale.y + (FactorAnimLiveScale*Time.fixedDeltaTime),rectL.localScale.z + (FactorAnimLiveScale*Time.fixedDeltaTime));
		    }

		    if(AlpfaColorLive > 0)
		    {
			  AlpfaColorLive = AlpfaColorLive - (FactorAnimLiveScale / 6f)*Time.fixedDeltaTime;
		      im.color = new Color(1f,1f, 1f, AlpfaColorLive);
		    }

		}

		if(GL.AmountsLive < 5)
		{
		   	    // GL.LiveTime is the moment all five lives are restored, so the time left divided
		   	    // by one life period is the number of missing lives, rounded up.
		   	    System.TimeSpan timeLeft = GL.LiveTime.Subtract(System.DateTime.Now);
			    float secondsLeft = (float)timeLeft.TotalSeconds;

				float periodsLeft = (secondsLeft/60f)/(float)MinutesLive;
				
				int livesNow = 0;

				if(periodsLeft > 0)
				{
				// Rounds up: with 14-minute lives and 20 minutes left, 1.43 periods gives 5 - 2 =
				// 3 lives.
				if((float)(int)periodsLeft != periodsLeft)
				{
				livesNow = (5-((int)periodsLeft+1));
				} else
				{
				livesNow = (5-(int)periodsLeft);
				}
				} else
				{
				livesNow = 5;
				}

				if(livesNow > 5)
				{
				 livesNow = 5;
				}



				// Lives are only ever raised here; a value below the current count, including a
				// negative one when far from the deadline, is ignored.
				if(livesNow > GL.AmountsLive)
				{
				GL.AmountsLive = livesNow;
                VisLive();
                PlayerPrefs.SetInt("live",GL.AmountsLive);
				}


				if(GL.AmountsLive < 5)
				{
					// Time until the next life: 1200 s left with 840 s periods leaves 360 s, shown
					// as "06:00". Hours appear only when a period is an hour or longer.
					float periodSeconds = secondsLeft - (int)periodsLeft * (float)MinutesLive * 60f;
						
						int hours = (int)(periodSeconds/3600f);
						int minutes = (int)(periodSeconds/60f) - hours*60;
						int seconds = (int)periodSeconds - minutes*60 - hours*3600;

				    string StrTime = String.Empty;

					if(hours > 0)
					{
						StrTime = string.Format("{0:d2}", hours) + ":" + string.Format("{0:d2}", minutes) + ":"+ string.Format("{0:d2}", seconds);
					} else
					{
						StrTime = string.Format("{0:d2}", minutes) + ":"+ string.Format("{0:d2}", seconds);
					}

				    TextLive.text = StrTime;
				}

		} else
		{
		    // At five or more lives no timer runs and the label shows the lives above five.
		    int amRest = GL.AmountsLive-5;
		    TextLive.text = "+" + amRest.ToString();
		}

		string amountText = string.Empty;
		if(GL.AmountsMonetsMenu == 0)
		{
			amountText= "0";
		} else
		{
			amountText= string.Format("{0:#,###}",GL.AmountsMonetsMenu);
		}

		TextMonets.GetComponent<Text>().text = amountText;

		amountText = string.Empty;
		if(GL.AmountsAlmazFull == 0)
		{
			amountText= "0";
		} else
		{
			amountText= string.Format("{0:#,###}",GL.AmountsAlmazFull);
		}

		TextRubins.GetComponent<Text>().text = amountText;
	}

	/// <summary>
	/// Starts a level only when a life is left and the progress animation has finished; otherwise
	/// the press is ignored. With no lives it opens the heart trade panel instead.
	/// </summary>
	public void LoadGame(){
		 if(GL.AmountsLive > 0)
		 {
		  if((GL.prLevel == GL.level)&& (GL.PRpointsFull == GL.pointsFull))
		  {
			// Disabled so a second press cannot spend another life during the scene-load delay.
			PlayButton.GetComponent<Button> ().interactable = false;
			EffectAnimLive();
			PlayerPrefs.SetInt("live",GL.AmountsLive);
			
		        // After spending a life, 4 lives means the count was 5: the deadline becomes now
		        // plus one period. With fewer lives one more period is appended to the running
		        // deadline. Above 4 the deadline is left unchanged.
		        if(GL.AmountsLive == 4)
				{
				    GL.LiveTime = System.DateTime.Now.AddMinutes(MinutesLive);
				} else if(GL.AmountsLive < 4)
				{
				    GL.LiveTime = GL.LiveTime.AddMinutes(MinutesLive);
				}

			PlayerPrefs.SetString("TimeNow",GL.LiveTime.ToString());

			// Coins counted in the menu become the saved total before the game scene starts.
			GL.AmountsMonetsFull = GL.AmountsMonetsMenu;

			PlayerPrefs.SetInt("monets",GL.AmountsMonetsFull);

			StartCoroutine ("LoadGameStart");

		  }

		 } else
		 {
		     GetComponent<TradeDiamonds>().OpenTradeHearts();
		 }

	}

	 /// <summary>
	 /// Waits 1.2 s so the heart animation and sounds play before the game scene loads.
	 /// </summary>
	 IEnumerator LoadGameStart(){
	    yield return new WaitForSeconds(1.2f);
		Application.LoadLevel("01-game");
	}

	/// <summary>
	/// For 1 to 5 lives the last visible heart is chosen for the fade animation and stays visible
	/// while it plays; above five only the "+N" label changes.
	/// </summary>
	void EffectAnimLive()
	{
		if((GL.AmountsLive > 0)&&(GL.AmountsLive <= 5))
		{
		  currLive = PanelLive.GetChild(GL.AmountsLive-1); 
		  GL.AmountsLive = GL.AmountsLive - 1;
		} else
		{
           GL.AmountsLive = GL.AmountsLive - 1;
		   VisLive();
		}
	}

	/// <summary>
	/// Writes fresh starting values and quits; gyro, volume and ad keys are left as they were.
	/// </summary>
	public void ResetSave(){

		PlayerPrefs.SetInt("rubins",0);
		PlayerPrefs.SetInt("monets",0);
		PlayerPrefs.SetInt("pointsFull",0);
		PlayerPrefs.SetInt("level",0);
		PlayerPrefs.SetInt("live",5);

		Application.Quit();
	}
	
	void Update () {

		// Escape, which is also the Android back button, quits the application.
		if (Input.GetKeyDown(KeyCode.Escape)) {
		    Application.Quit();
	    }

	}

	public void FlagGiroApply(bool flag)
	{
		GL.FlagGiro = flag;
	    PlayerPrefs.SetInt("Gyro",BoolInInt(GL.FlagGiro));
	}

	/// <summary>
	/// Only 1 maps to true; any other stored value reads as false.
	/// </summary>
	bool IntInBool(int flag)
	{
		if (flag == 1)
		{
			return true;
		}
		return false;
	}

	int BoolInInt(bool flag)
	{
		if (flag == true)
		{
			return 1;
		}
		return 0;
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// Stores and saves the sound volume, then broadcasts ApplyChangeVolumeGo to this object and
	/// its children.
	/// </summary>
	public void ChangeVolumeSound(float value)
	{
		 GL.VolumeSound = value;
		 PlayerPrefs.SetFloat("VolumeSound",GL.VolumeSound);
		 ApplyChangeVolume();
	}

	public void ChangeVolumeMusic(float value)
	{
		 GL.VolumeMusic = value;
		 PlayerPrefs.SetFloat("VolumeMusic",GL.VolumeMusic);
		 ApplyChangeVolume();
	}

	void ApplyChangeVolume()
	{
		BroadcastMessage("ApplyChangeVolumeGo");
	}
}
