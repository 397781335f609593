/*
 * Runs one timed round of a chain-matching game. Awake reads the level map text into per-level
 * prefab lists and applies score and time bonuses. Gen spawns random prefabs of the current level
 * into GL.ElGen up to MaxEl, and FixedUpdate refreshes the score texts, spawns one element per
 * step, counts down the timer and turns device tilt into gravity when GL.FlagGiro is set. Touch
 * input goes Update → DownClick → AddSelect, which grows SelectEL with same-tagged elements lying
 * near the last one; on release UpClick scores and destroys chains of three or more and resets
 * SelectEL, TagcsEl and CurrentSelectedEl. When the timer hits zero, EndGame runs 3.5 seconds
 * later, banks points and coins, advances levels and loads the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GenElements : MonoBehaviour {
	[Header("карта уровней")]
	public TextAsset levelsMap;
	private string text;
	[Header("коэффициент начисления очков")]
	public int PointFactor=500;
	[Header("точка отсчета демонстрационного режима")]
	public Transform DemonModeTr;
	[Header("текст очков")]
	public Transform TextPoints;
	[Header("текст монет")]
	public Transform TextMonets;
	[Header("префаб эффекта взрыва")]
	public Transform effect1;
	[Header("префаб светящейся точки")]
	public Transform firePref;
	[Header("префаб эффекта текста очков")]
	public Transform effectTextPoints;
	[Header("точка эффекта текста очков")]
	public Vector3 TRTextPoints;
	[Header("префаб эффекта монеты")]
	public Transform effectMonets;
	[Header("префабы элементов по уровням")]
	public Element[] trElement;
	[Header("префабы элементов")]
	public Transform[] prElement;
	[Header("макс элементов")]
	public float MaxEl=100;
	[Header("радиус выделения")]
	public float Radius=1.2f;

	[Header("список выделенных элементов")]
	public List<Transform> SelectEL=new List<Transform>();
	[Header("тэг текущих выделяемых элементов")]
	public string TagcsEl=string.Empty;
	[Header("текст таймера")]
	public Text textTimer;

	public float CurrentTimer=60.0f;
	/// <summary>
	/// Set to CurrentTimer after the bonuses, so the dial fill is a fraction of the whole round.
	/// </summary>
	private float MaxTimer=60.0f;
	[Header("картинка циферблата таймера")]
	public Image imageTimer;
	[Header("объект эффекта конца таймера")]
	public Image effectTimerEnd;
	[Header("объект панель конца таймера")]
	public Transform panelTimerEnd;
	/// <summary>
	/// Alpha of the end-of-time flash, kept between 0 and 1; timeEndbool tells whether it is
	/// currently falling.
	/// </summary>
	private float ctimeEnd;
	private bool timeEndbool;

	[Header("коэффициент увеличения масштаба при выделении элемента")]
	public float FactorScaleSelected=1.3f;
	[Header("объект меню паузы")]
	public Transform panelMenuPause;
	//флаг паузы
	private bool ModePause=false;
	//текущий выделенный элемент
	private Transform CurrentSelectedEl;
	private AudioSource audioSource;
	/// <summary>
	/// 
	/// <para> 
	/// префабы "звука взрыва" 
	/// </para>
	/// </summary>
	public Transform Sound_boom;
	/// <summary>
	/// <para> 
	/// Звук музыки фона 
	/// </para>
	/// </summary>
	public AudioSource Sound_music;


	/// <summary>
	/// 
	/// <para> 
	/// Вызывается только один раз за все время выполнения сцены, когда сцена активируется после начала работы.
	/// </para>
	/// </summary>
	void Awake () {
		GL.TranslObject=transform;
		GL.Sound_boom=Sound_boom;

		// Both bonuses are applied before MaxTimer is taken, so a 70-second bonus round fills the
		// dial from 0 at 70 seconds to 1 at 0.
		if(GL.FlagScore==true){
			PointFactor=PointFactor+100;
		}

		if(GL.FlagTime==true){
			CurrentTimer=CurrentTimer+10;
		}
		MaxTimer=CurrentTimer;

		// Slot 0 stays null, because prefabs "el1" to "elN" are loaded into slots 1..N so that the
		// map's numbers index them directly.
		prElement=new Transform[GL.AmountElement+1];
		for(int i=1;i<GL.AmountElement+1;i++){
			GameObject prEl=Resources.Load("el"+i) as GameObject;
			prElement[i]=prEl.transform;
		}

		text=levelsMap.text;
		string[] sep = new string[]{ "\r\n" };
		// Each non-empty CRLF line is one level, in order, so a line's index equals GL.level.
		string[] lines=text.Split(sep,System.StringSplitOptions.RemoveEmptyEntries);

		trElement=new Element[lines.Length];
		for(int i=0;i<lines.Length;i++){
			string[] sep1 = new string[]{ "-" };
			// Field 3 is the element cap and fields from 4 on are prefab numbers, so each line
			// needs at least four fields; "a-b-c-40-1-3-5" gives a cap of 40 and prefabs 1, 3 and
			// 5.
			string[] fields=lines[i].Split(sep1,System.StringSplitOptions.None);
			Element el=new Element();
			el.element=new Transform[fields.Length-4];
			trElement[i]=el;
			if(GL.level==i){
				MaxEl=int.Parse(fields[3]);//max el
			}
			for(int j=4;j<fields.Length;j++){
				//трансформ элемента 
				trElement[i].element[j-4]=prElement[int.Parse(fields[j])];
			}
		}

		//режим перехода
		if(GL.level==GL.MapLevelPoints.Length-1){
			// On the last level the first five slots are overwritten with five distinct random
			// prefabs, each redraw loop repeating until the index differs from the earlier picks;
			// this needs GL.AmountElement of at least five and a map line with at least five
			// element fields.
			print("max level");
			int ix=Random.Range(1,GL.AmountElement+1);
			trElement[GL.level].element[0]=prElement[ix];
			int ix1=Random.Range(1,GL.AmountElement+1);
			while(ix==ix1){
				ix1=Random.Range(1,GL.AmountElement+1);
			}
			trElement[GL.level].element[1]=prElement[ix1];
			int ix2=Random.Range(1,GL.AmountElement+1);
			while(ix2==ix1 || ix2==ix){
				ix2=Random.Range(1,GL.AmountElement+1);
			}
			trElement[GL.level].element[2]=prElement[ix2];
			int ix3=Random.Range(1,GL.AmountElement+1);
			while(ix3==ix2 || ix3==ix1 || ix3==ix){
				ix3=Random.Range(1,GL.AmountElement+1);
			}
			trElement[GL.level].element[3]=prElement[ix3];
			int ix4=Random.Range(1,GL.AmountElement+1);
			while(ix4==ix3 || ix4==ix2 || ix4==ix1 || ix4==ix){
				ix4=Random.Range(1,GL.AmountElement+1);
			}
			trElement[GL.level].element[4]=prElement[ix4];
		}

		GL.points=0;
	}

	void Start(){
		LineR=GetComponent<LineRenderer>();
		audioSource=GetComponent<AudioSource>();
	
		GL.CanvasTransform=GameObject.Find("Canvas").transform;
		GL.effectTextPoints=effectTextPoints;
		GL.effectMonets=effectMonets;
		// Sets the score effect target to the canvas height plus the text's scaled anchored y:
		// height 800, anchored y -40 and scale 1 give y 760.
		TRTextPoints=new Vector3(TRTextPoints.x,GL.CanvasTransform.GetComponent<RectTransform>().sizeDelta.y+TextPoints.GetComponent<RectTransform>().anchoredPosition.y*GL.CanvasTransform.GetComponent<RectTransform>().localScale.y,TRTextPoints.z);
		GL.TRTextPoints=TRTextPoints;
		GL.TRTextMonets=new Vector3(169,GL.CanvasTransform.GetComponent<RectTransform>().sizeDelta.y+TextMonets.GetComponent<RectTransform>().anchoredPosition.y*GL.CanvasTransform.GetComponent<RectTransform>().localScale.y-4,0);
		GL.Pith=1;
		// Without tilt control gravity is set to plain downward; with it, FixedUpdate rewrites
		// gravity every step.
		if(GL.FlagGiro==false){
			Physics2D.gravity=new Vector2(0,-9.81f);
		}
	}

	/// <summary>
	/// 
	/// <para> 
	/// Создает элементы.
	/// </para>
	/// </summary>
	public void Gen(int count=10){
		// The loop below still checks the cap before each spawn, so a large count cannot overshoot
		// MaxEl.
		if(GL.ElGen.Count>=MaxEl){
			return;
		}
		for(int i=0;i<count;i++){
			if(GL.ElGen.Count<MaxEl){
				int firstSlot=0;
				// With GL.Flag54 set, slot 0 of the level's list is never spawned.
				if(GL.Flag54==true){
					firstSlot=1;//элемент 4
				}
				int elem=Random.Range(firstSlot, trElement[GL.level].element.Length);
				// The integer range -30..29 divided by 10 gives an x offset from -3.0 to 2.9
				// units.
				float offsetX=Random.Range(-30, 30)/10.0f;
				Vector3 pos=new Vector3(transform.position.x+offsetX, transform.position.y, transform.position.z);

				Transform el=Instantiate(trElement[GL.level].element[elem],pos,Quaternion.identity)as Transform;

				Transform fire=Instantiate(firePref,Vector3.zero,Quaternion.identity)as Transform;
				fire.parent=el;
				fire.localPosition=Vector3.zero;
				fire.localRotation=Quaternion.identity;
				// Index 1 makes this glow object the child that GetChild(1) reaches in AddSelect,
				// UpClick and FixedUpdate.
				fire.SetSiblingIndex(1);

				GL.ElGen.Add(el);
			}
		}
	}

	/// <summary>
	/// 
	/// <para> 
	/// Рандомный разброс элементов.
	/// </para>
	/// </summary>
	public void RandomMove(){
		if(ModePause==true){
			return;
		}
		if(CurrentTimer<=0){
			return;
		}
		for(int i=0;i<GL.ElGen.Count;i++){
			if(GL.ElGen[i]!=null && GL.ElGen[i].GetComponent<Rigidbody2D>()!=null){

				// Each element gets an upward push of 300 to 599, a sideways push of 800 left or
				// right and a torque from -20 to 19; elements without a Rigidbody2D are skipped.
				int upForce=Random.Range(300, 600);//положительная сила
				int side=Random.Range(1, 3);//lf or rt

				int sideForce=0;//lf or rt
				if(side==1){
					sideForce=-800;
				}
				else if(side==2){
					sideForce=800;
				}
				Vector2 motionVector1=new Vector2(sideForce, upForce);
				GL.ElGen[i].GetComponent<Rigidbody2D>().AddForce(motionVector1);


				int torque=Random.Range(-20, 20);//вращение       
				GL.ElGen[i].GetComponent<Rigidbody2D>().AddTorque(torque);
			}
		}
	}

	/// <summary>
	/// 
	/// <para> 
	/// Очищаем все.
	/// </para>
	/// </summary>
	public void ClearElements(){
		for(int i=0;i<GL.ElGen.Count;i++){
			Destroy(GL.ElGen[i].gameObject);
		}
		GL.ElGen.Clear();
	}

	/// <summary>
	/// 
	/// <para> 
	/// Выделение.
	/// </para>
	/// </summary>
	private void applySelected(){
		// Must pair with cancelSelected: child 2 is scaled up here and divided back there, so
		// applying twice to one element without a cancel would leave it enlarged.
		CurrentSelectedEl.GetChild(0).gameObject.SetActive(false);
		CurrentSelectedEl.GetChild(2).localScale=CurrentSelectedEl.GetChild(2).localScale*FactorScaleSelected;	
		CurrentSelectedEl.GetChild(2).gameObject.SetActive(true);
		audioSource.Play();
	}
	
	/// <summary>
	/// 
	/// <para> 
	/// Отменяем выделение.
	/// </para>
	/// </summary>
	private void cancelSelected(){
		if(CurrentSelectedEl!=null){
			CurrentSelectedEl.GetChild(0).gameObject.SetActive(true);
			CurrentSelectedEl.GetChild(2).localScale=CurrentSelectedEl.GetChild(2).localScale/FactorScaleSelected;			
			CurrentSelectedEl.GetChild(2).gameObject.SetActive(false);
			CurrentSelectedEl=null;
		}	
	}
	
	/// <summary>
	/// 
	/// <para> 
	/// Выделение при проверках.
	/// </para>
	/// </summary>
	private void inspectionSelected(Transform El){
		// Keeps at most one element highlighted: a new element first restores the previous one,
		// and touching the highlighted element again does nothing, so its scale is not multiplied
		// twice.
		if(CurrentSelectedEl==null){
			CurrentSelectedEl=El;
			applySelected();//выделить
		}
		else if(CurrentSelectedEl!=El){
			cancelSelected();
			CurrentSelectedEl=El;
			applySelected();
		}
	}

	/// <summary>
	/// 
	/// <para> 
	/// Добавить элемент в выделенные.
	/// </para>
	/// </summary>
	private void AddSelect(Transform El){
		if(SelectEL.Count==0){
			SelectEL.Add(El);//еще никого не выделяли
			inspectionSelected(El);
		}
		else{//уже есть выделенные
			//поиск в списке нового элемента
			Transform finded=SelectEL.Find(x=>x==El);
			if(finded==null){
				//проверка на ближность к предпоследнему элементу списка
				if(Vector2.Distance(SelectEL[SelectEL.Count-1].position, El.position)<=Radius*El.localScale.x){
					SelectEL.Add(El);//если прошла проверка, добавить в список
					inspectionSelected(El);
					//включить линии коннекта(если напdрямую обращаться к полю MonoBehavior(сделать их непубличными)всегда будет нулевое значение, поэтому лучше выключить дочерий объект)
					if(SelectEL.Count==2){
						SelectEL[0].GetChild(1).gameObject.SetActive(true);
						SelectEL[1].GetChild(1).gameObject.SetActive(true);
					}
					else if(SelectEL.Count>2){
						El.GetChild(1).gameObject.SetActive(true);
					}
				}

			}
		}
	}

	void FixedUpdate(){	
		if(ModePause==true){
			return;
		}

		string countText=string.Empty;
		// The "#,###" pattern prints nothing for zero, so zero is written out; 1234567 becomes
		// "1,234,567" with a comma separator.
		if(GL.points==0){
			countText="0";
		}
		else{
			countText=string.Format("{0:#,###}", GL.points);
		}
		TextPoints.GetComponent<Text>().text=countText;

		countText=string.Empty;
		if(GL.AmountsMonets==0){
			countText="0";
		}
		else{
			countText=string.Format("{0:#,###}", GL.AmountsMonets);
		}
		TextMonets.GetComponent<Text>().text=countText;
		
		// Demo mode still shows the counters but skips lines, spawning and the timer.
		if(GL.ModeDemon==true){
			return;
		}
		if(CurrentTimer<=0){
			return;
		}
		// Every element except the last draws its own line to the next one, offset by -2 on z.
		if(SelectEL.Count>1){
			for(int i=0;i<SelectEL.Count-1;i++){
				LineRenderer LineR=SelectEL[i].GetComponent<LineRenderer>();
				LineR.SetVertexCount(2);
				LineR.SetPosition(0, SelectEL[i].position+new Vector3(0,0,-2));
				LineR.SetPosition(1, SelectEL[i+1].position+new Vector3(0,0,-2));
			}
		}
		
		//спавн newEl
		Gen(1);
		
		//таймер
		if(CurrentTimer>0){
			CurrentTimer=CurrentTimer-Time.fixedDeltaTime;
			textTimer.text=((int)CurrentTimer).ToString();
			// The fill grows from 0 to 1 as time runs out; with MaxTimer 70 and 35 seconds left it
			// is 0.5.
			imageTimer.fillAmount=(1-(CurrentTimer/MaxTimer));
			// In the last 7 seconds the flash alpha rises to 1 over one second, then falls to 0
			// over the next, and repeats.
			if(CurrentTimer<7){

				if(timeEndbool==false){
					ctimeEnd=ctimeEnd+Time.fixedDeltaTime;
					if(ctimeEnd>1){
						ctimeEnd=1;
						timeEndbool=true;
					}

				}
				else if(timeEndbool==true){
					ctimeEnd=ctimeEnd-Time.fixedDeltaTime;
					if(ctimeEnd<0){
						ctimeEnd=0;
						timeEndbool=false;
					}
				}

				effectTimerEnd.color=new Color(1,1,1,ctimeEnd);


			}
			// At zero the pending chain is resolved through UpClick, every element's line and glow
			// are switched off, and EndGame follows 3.5 seconds later.
			if(CurrentTimer<=0){
				CurrentTimer=0;
				effectTimerEnd.color=new Color(1,1,1,0);
				panelTimerEnd.gameObject.SetActive(true);
				UpClick();
				for(int i=0;i<GL.ElGen.Count;i++){
					GL.ElGen[i].GetComponent<LineRenderer>().SetVertexCount(0);
					GL.ElGen[i].GetChild(1).gameObject.SetActive(false);//светящаяся область
				}

				StartCoroutine(EndGameIE());
			}
		}

		//сигнал танго
		if(GL.FlagGiro==true){
			float y=0;
			float x=0;
			// Tilt becomes gravity: x acceleration times 20 and y times 30, each clamped to ±9.81,
			// so a tilt of 0.2 on x gives 4.
			x=Input.acceleration.x*20;
			x=Mathf.Clamp(x, -9.81f, 9.81f);
			y=Input.acceleration.y*30;
			y=Mathf.Clamp(y, -9.81f, 9.81f);
			Physics2D.gravity=new Vector2(x, y);
		}

		//pith
		if(GL.Pith>1){
			// Decays by 0.015 per second of fixed time down to 1; from 1.3 that takes 20 seconds.
			GL.Pith=GL.Pith-0.015f*Time.fixedDeltaTime;
			if(GL.Pith<1){
				GL.Pith=1;
			}
		}
		pith=GL.Pith;
	}

	private IEnumerator EndGameIE(){
		yield return new WaitForSeconds(3.5f);
		EndGame();
	}

	/// <summary>
	/// 
	/// <para> 
	/// Конец уровня.
	/// </para>
	/// </summary>
	public void EndGame(){
		// Restores normal time so that the next scene does not start frozen.
		Time.timeScale=1;
		GL.ElGen.Clear();
		GL.pointsFull=GL.pointsFull+GL.points;
		GL.points=0;
		
		GL.AmountsMonetsFull=GL.AmountsMonetsFull+GL.AmountsMonets;
		GL.AmountsMonets=0;
		
		// Levels up while banked points reach the next level's threshold, subtracting each
		// threshold passed. With level 0, thresholds [0, 1000, 3000] and 4500 points: level 1 with
		// 3500 left, then level 2 with 500 left, then stop at the last level.
		int newLevel=GL.level;
		if(GL.MapLevelPoints.Length>newLevel+1){
			while(GL.pointsFull>=GL.MapLevelPoints[newLevel+1]){
				newLevel=newLevel+1;//next lev
				GL.pointsFull=GL.pointsFull-GL.MapLevelPoints[newLevel];
				if(GL.MapLevelPoints.Length<=newLevel+1){
					break;
				}
			}
		}
		else{
			// Already at the last level, the banked points are discarded.
			GL.pointsFull=0;
		}
		PlayerPrefs.SetInt("pointsFull",GL.pointsFull);
		PlayerPrefs.SetInt("monets",GL.AmountsMonetsFull);

		if(GL.FlagAds==true){
			GL.counterAds=GL.counterAds+1;
			PlayerPrefs.SetInt("counterAds",GL.counterAds);
		}

		// Moving up a level saves it, sends the analytics event and loads the add-level scene;
		// otherwise the ad counter decides between the interstitial and the menu.
		if(newLevel>GL.level){//переход на новый уровень дополнительного карты
			GL.level=newLevel;
			PlayerPrefs.SetInt("level",GL.level);
			SendAnalitics();
			Application.LoadLevel("03-addLevel");
		}
		else{//переход в main menu
			//rekLAM
			if(GL.FlagAds==true){
				// Once three or more rounds are counted, a round that does not level up shows the
				// interstitial and restarts the counter.
				if(GL.counterAds>=3){
					GL.counterAds=0;
					PlayerPrefs.SetInt("counterAds",GL.counterAds);
					Application.LoadLevel("05-InterstitialShow");
					return;
				}
			}

			Application.LoadLevel("00-menu");
		}
	}

	/// <summary>
	/// 
	/// <para> 
	/// Проверка соответствия элемента счетам.
	/// </para>
	/// </summary>
	private bool inspectionTag(string tag){
		bool isElementTag=false;
		// True only for the tags "el1" to "elN", with N equal to GL.AmountElement.
		for(int i=1;i<GL.AmountElement+1;i++){
			if(tag=="el"+i){
				isElementTag=true;
			}
		}
		return isElementTag;
	}

	void SendAnalitics(){
		Dictionary<string,object> eventData=new Dictionary<string, object>();
		eventData.Add("level",GL.level);
		eventData.Add("pointsFull",GL.pointsFull);
		UnityEngine.Analytics.Analytics.CustomEvent("addlevel",eventData);
		print("CustomEvent");
	}

	/// <summary>
	/// 
	/// <para> 
	/// Клик по фишке.
	/// </para>
	/// </summary>
	private void DownClick(){
		if(GL.ModeDemon==true){
			return;
		}
		if(CurrentTimer<=0){
			return;
		}
		
		Vector3 touchPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		RaycastHit2D hit =Physics2D.Raycast(touchPos, Vector2.zero);
		if(hit){
			// The first valid tag fixes the chain's tag; later touches add only elements with that
			// same tag.
			if(TagcsEl==string.Empty){
				if(inspectionTag(hit.transform.tag)==true){
					TagcsEl=hit.transform.tag;
				}

				if(TagcsEl!=string.Empty){
					AddSelect(hit.transform);
				}
			}
			else if(TagcsEl==hit.transform.tag){
				AddSelect(hit.transform);
			}
		}
	}

	/// <summary>
	/// 
	/// <para> 
	/// Расстраврание фишек.
	/// </para>
	/// </summary>
	private void UpClick(){
		cancelSelected();
		// Chains shorter than three are only unlinked, and their elements stay.
		if(SelectEL.Count>=3){
			int point=0;
			for(int i=0;i<SelectEL.Count;i++){
				
				SelectEL[i].GetComponent<LineRenderer>().SetVertexCount(0);
				SelectEL[i].GetChild(1).gameObject.SetActive(false);//светящаяся область
				// Destruction is staggered by 0.1 seconds per position, and pitch rises by 0.02
				// per position.
				SelectEL[i].GetComponent<DestructElement>().TimeEff=i/10.0f;
				SelectEL[i].GetComponent<DestructElement>().StartDestruct();//собственная поблема функции Invoke
				SelectEL[i].GetComponent<DestructElement>().Pitch=i*0.02f;
				
				// Sums i times PointFactor plus a random 0 to 100 for each position i: three
				// elements at factor 500 give 1500 plus up to 300, stored on the last element
				// only.
				point=point+i*PointFactor+Random.Range(0,101);
				if(i==SelectEL.Count-1){
					SelectEL[i].GetComponent<DestructElement>().point=point;
				}
			}
		}
		else{
			for(int i=0;i<SelectEL.Count;i++){	
				SelectEL[i].GetComponent<LineRenderer>().SetVertexCount(0);
				SelectEL[i].GetChild(1).gameObject.SetActive(false);//светящаяся область
			}
		}
		SelectEL.Clear();
		TagcsEl=string.Empty;
	} 
	
	void Update () {
		if(ModePause==true){
			return;
		}

		// DownClick runs on the press frame and on every held frame, so it can run twice on the
		// first frame; AddSelect's duplicate check leaves the chain unchanged by the second call.
		if(Input.GetMouseButtonDown(0)){
			DownClick();
		}

		if (Input.GetMouseButton(0))
		{
			DownClick();
		}
		
		if(Input.GetMouseButtonUp(0)){
			UpClick();
		}
		
		
		if(Input.GetKeyDown("1")){

			//демонстрационный режим
			GL.ModeDemon=!GL.ModeDemon;
			if(GL.ModeDemon==true){
				ClearElements();
				SelectEL.Clear();
				TagcsEl=string.Empty;
				for(int i=0;i<trElement.Length;i++){
					for(int j=0;j<trElement[i].element.Length;j++){
						// Lays out every level's prefabs in a grid, one row per level and one
						// column per slot, 1 unit apart, kinematic so they stay in place.
						Transform el=Instantiate(trElement[i].element[j],DemonModeTr.position+new Vector3(j*1.0f,i*1.0f,0),Quaternion.identity)as Transform;
						el.GetComponent<Rigidbody2D>().isKinematic=true;
						GL.ElGen.Add(el);
					}
				}
			}
			else{
				ClearElements();
				SelectEL.Clear();
				TagcsEl=string.Empty;
			}
		}
	}

	public float pith;
	private LineRenderer LineR;

	/// <summary>	
	/// Кнопка паузы.
	/// </summary>
	public void PauseButton(){
		// Time.timeScale 0 stops FixedUpdate, freezing spawning and the timer, while Update still
		// runs but returns early on ModePause.
		ModePause=!ModePause;
		if(ModePause==true){
			Time.timeScale=0;
			panelMenuPause.gameObject.SetActive(true);
			Sound_music.Pause();
		}
		else{
			Time.timeScale=1;
			panelMenuPause.gameObject.SetActive(false);
			Sound_music.Play();
		}
	}
}
