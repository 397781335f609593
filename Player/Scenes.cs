/*
 * Builds each scene in code. Register stores one fruit prefab per id in Engine.Assets, under "el1"
 * upward, and one builder per scene name in Engine.Scenes. Engine.Load later calls a builder while
 * new objects are recorded into the scene. The static fields are prefabs and text maps created
 * once, when this class is first used, so outside any scene build. They are never scene objects,
 * survive scene loads, and only their Instantiate copies join a scene. Each builder creates
 * objects, fills the script fields they need and wires button and toggle listeners to script
 * methods.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as the engine would load it: the objects that the scripts' fields
/// need, those fields set, the buttons wired. Art is blank placeholder sprites.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Both map files are read from a Maps folder beside the executable when the class initializes;
	/// a missing file makes the first use of Scenes throw.
	/// </summary>
	static readonly TextAsset levelsMap = Map("levelsMap.txt");
	static readonly TextAsset descriptionMap = Map("descriptionMap.txt");

	/// <summary>
	/// Made outside a scene build, these objects are never recorded by Engine.Enter, so their
	/// scripts never wake and scene loads never destroy them.
	/// </summary>
	static readonly GameObject explosion = New("Explosion", null, typeof(ParticleSystem), typeof(RandomizeSeed), typeof(AutoDestruct));
	/// <summary>
	/// Glow is deactivated, so each copy of it starts inactive too.
	/// </summary>
	static readonly GameObject glow = Inactive(Sprite("Glow", null));
	static readonly GameObject pointsText = New("PointsText", null, typeof(RectTransform), typeof(Text), typeof(MovePoint));
	static readonly GameObject coin = New("Coin", null, typeof(RectTransform), typeof(Image), typeof(MoveMonets));
	static readonly GameObject fruitSlot = New("FruitSlot", null, typeof(RectTransform), typeof(Image));
	static readonly GameObject mapLevelText = New("MapLevelText", null, typeof(RectTransform), typeof(Text));
	static readonly GameObject levelEffect = New("LevelEffect", null, typeof(AutoDestruct));

	public static void Register()
	{
		// Prefabs are keyed el1 up to GL.AmountElement inclusive, with tags matching the "el"
		// prefix that Program.Print recognizes.
		for (int i = 1; i <= GL.AmountElement; i++)
			Engine.Assets["el" + i] = Fruit(i);
		Engine.Scenes["00-menu"] = Menu;
		Engine.Scenes["01-game"] = Game;
		Engine.Scenes["02-addBonus"] = AddBonus;
		Engine.Scenes["03-addLevel"] = AddLevel;
		Engine.Scenes["05-InterstitialShow"] = InterstitialShow;
	}

	static TextAsset Map(string file) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Maps", file)));

	/// <summary>
	/// A fruit carries the Rigidbody2D and LineRenderer that Program.Print reads, and
	/// DestructElement gets a grey color and the explosion prefab. It has a visible placeholder
	/// sprite child and an inactive Selected child, which Print reports as "selected" once it is
	/// active.
	/// </summary>
	static GameObject Fruit(int id)
	{
		GameObject fruit = New("el" + id, null, typeof(Rigidbody2D), typeof(LineRenderer), typeof(DestructElement));
		fruit.tag = "el" + id;
		DestructElement destruct = fruit.GetComponent<DestructElement>();
		destruct.colord = new Color(0.5f, 0.5f, 0.5f, 1f);
		destruct.effectPref = explosion.transform;
		destruct.LifeTime = 1;
		Sprite("Sprite", fruit.transform).GetComponent<SpriteRenderer>().sprite = new Sprite("el" + id);
		Inactive(Sprite("Selected", fruit.transform));
		return fruit;
	}

	static GameObject New(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		// Parenting comes before zeroing because the parent setter keeps world position; zeroing
		// afterwards puts the child at its parent's origin.
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Sprite(string name, Transform parent) => New(name, parent, typeof(SpriteRenderer));

	/// <summary>
	/// Every UI element gets a RectTransform, which the casts in Game rely on.
	/// </summary>
	static T UI<T>(string name, Transform parent = null) where T : Component =>
		New(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();

	static Transform Panel(string name, Transform parent = null) => New(name, parent, typeof(RectTransform)).transform;

	static Image Picture(string name, Transform parent = null)
	{
		Image image = UI<Image>(name, parent);
		// The sprite takes the object's name, which Print shows as the image name.
		image.sprite = new Sprite(name);
		return image;
	}

	static Button Button(string name, Action onClick, Transform parent = null)
	{
		Button button = UI<Button>(name, parent);
		button.onClick.AddListener(onClick);
		return button;
	}

	static AudioSource Sound(string name, Transform parent, bool music)
	{
		// Music is set from the argument: the menu and game music sources pass true and every
		// other source false.
		GameObject go = New(name, parent, typeof(AudioSource), typeof(ApplyChangeVolume));
		go.GetComponent<ApplyChangeVolume>().Music = music;
		return go.GetComponent<AudioSource>();
	}

	/// <summary>
	/// Each builder ends by adding one ScreenShot object.
	/// </summary>
	static void ScreenShot() => New("ScreenShot", null, typeof(ScreenShot));

	static void Menu()
	{
		// All menu scripts share one object, so a GetComponent between them finds its partner, as
		// TradeDiamonds does with DiamonsAdd.
		GameObject menuObject = New("Menu", null, typeof(MenuControl), typeof(DiamonsAdd), typeof(TradeDiamonds), typeof(Billing), typeof(BuyNoAds), typeof(ADManager));
		Transform root = menuObject.transform;
		MenuControl menu = menuObject.GetComponent<MenuControl>();
		menu.levelsMap = levelsMap;
		menu.descriptionMap = descriptionMap;
		menu.sourceSound = Sound("sourceSound", root, false);
		menu.sourceMusic = Sound("sourceMusic", root, true);
		// Music starts during the build, before any script's Awake runs.
		menu.sourceMusic.Play();
		menu.Data_Entry = Sound("Data_Entry", root, false);
		menu.Data_Entry_End = Sound("Data_Entry_End", root, false);
		menu.click_fruit_desc = Sound("click_fruit_desc", root, false);
		menu.prEffect1 = levelEffect.transform;
		menu.ImageFructsPref = fruitSlot.transform;

		// Most UI objects are parentless roots, so Program paths name them directly.
		menu.TextLevel = UI<Text>("TextLevel").transform;
		menu.prBar = Picture("prBar");
		menu.prBarText = UI<Text>("prBarText");
		menu.TextMonets = UI<Text>("TextMonets");
		menu.TextRubins = UI<Text>("TextRubins");
		menu.TextLive = UI<Text>("TextLive");
		menu.PanelLive = Panel("PanelLive");
		// Five children, Live1 to Live5, sit under PanelLive.
		for (int i = 1; i <= 5; i++)
			Picture("Live" + i, menu.PanelLive);
		menu.TREffect1 = Panel("TREffect1");
		// An object deactivated during the build is skipped by the wake after it. Its scripts get
		// Awake only when SetActive(true) is later called on it.
		menu.PanelEffect = Inactive(Panel("PanelEffect").gameObject).transform;
		menu.PanelFructs = Panel("PanelFructs");
		menu.PanelDesc = Panel("PanelDesc");
		menu.elementImage = UI<Image>("elementImage", menu.PanelDesc);
		menu.TextLevelDes = UI<Text>("TextLevelDes", menu.PanelDesc);
		Inactive(menu.PanelDesc.gameObject);

		menu.PlayButton = Button("PlayButton", menu.LoadGame).transform;
		Toggle gyro = UI<Toggle>("GyroToggle");
		gyro.onValueChanged.AddListener(menu.FlagGiroApply);
		menu.GyroToggle = gyro.transform;
		menu.VolumeSoundSlider = UI<Slider>("VolumeSoundSlider");
		menu.VolumeSoundSlider.onValueChanged.AddListener(menu.ChangeVolumeSound);
		menu.VolumeMusicSlider = UI<Slider>("VolumeMusicSlider");
		menu.VolumeMusicSlider.onValueChanged.AddListener(menu.ChangeVolumeMusic);
		Bonus("BonusScore", 0, "score");
		Bonus("BonusCoins", 1, "coins");
		Bonus("BonusTime", 2, "time");
		Bonus("Bonus54", 3, "54");

		Billing billing = menuObject.GetComponent<Billing>();
		// Each lambda captures its own pack value, since a foreach variable is fresh per
		// iteration, so Buy65 calls buy_button(65).
		foreach (int pack in new[] { 20, 65, 300, 460, 800 })
			Button("Buy" + pack, () => billing.buy_button(pack));
		BuyNoAds noAds = menuObject.GetComponent<BuyNoAds>();
		noAds.NoAdsButton = Button("NoAdsButton", noAds.NoAdsBuy).transform;
		menuObject.GetComponent<TradeDiamonds>().PanelTradeHearts = Inactive(Panel("PanelTradeHearts").gameObject).transform;
		DiamonsAdd diamonds = menuObject.GetComponent<DiamonsAdd>();
		diamonds.PanelAnimDiam = Panel("PanelAnimDiam");
		diamonds.textAmountDiamonds = UI<Text>("textAmountDiamonds", diamonds.PanelAnimDiam);
		diamonds.Trade_sound_rubins = Sound("Trade_sound_rubins", root, false);
		// The panel is hidden only after its child text exists.
		Inactive(diamonds.PanelAnimDiam.gameObject);
		Button("ResetButton", menu.ResetSave);
		Button("ExitButton", menu.ExitGame);

		// The map is a separate object with its own levelsMap. It shares the fruitSlot prefab with
		// the menu, and Program reaches it by paths such as PanelMap/MapSlider/MapFructs.
		RenderFriutMap map = New("PanelMap", null, typeof(RectTransform), typeof(RenderFriutMap)).GetComponent<RenderFriutMap>();
		map.levelsMap = levelsMap;
		map.PanelSlider = Panel("MapSlider", map.transform);
		map.PanelText = Panel("MapText", map.PanelSlider);
		map.PanelFructs = Panel("MapFructs", map.PanelSlider);
		map.ImageFructsPref = fruitSlot.transform;
		map.Textmap = mapLevelText.transform;
		ScreenShot();
	}

	static void Bonus(string name, int levelApply, string id)
	{
		Toggle toggle = UI<Toggle>(name);
		ApplyBonus bonus = toggle.gameObject.AddComponent<ApplyBonus>();
		bonus.levelApply = levelApply;
		// The listener ignores the new value, so each change, on or off, calls Apply with the same
		// id.
		toggle.onValueChanged.AddListener(on => bonus.Apply(id));
	}

	static void Game()
	{
		New("Main Camera", null, typeof(Camera));
		// AddComponent is needed because Sprite() creates only the SpriteRenderer. During the
		// build it wakes nothing.
		Sprite("Background", null).AddComponent<AnimAlpfa>().GetComponent<SpriteRenderer>().sprite = new Sprite("Background");
		GameObject spawner = New("Spawner", null, typeof(GenElements), typeof(LineRenderer), typeof(AudioSource), typeof(ApplyChangeVolume));
		spawner.GetComponent<ApplyChangeVolume>().Music = false;
		// Positions are set after New, which zeroes them.
		spawner.transform.localPosition = new Vector3(0, 4, 0);
		GenElements gen = spawner.GetComponent<GenElements>();
		gen.levelsMap = levelsMap;
		gen.firePref = glow.transform;
		gen.effectTextPoints = pointsText.transform;
		gen.effectMonets = coin.transform;
		// Sound_boom is stored as the source's Transform, not the AudioSource.
		gen.Sound_boom = Sound("Sound_boom", spawner.transform, false).transform;
		gen.Sound_music = Sound("Music", spawner.transform, true);
		gen.Sound_music.Play();
		gen.DemonModeTr = New("DemonModeTr", null).transform;
		gen.DemonModeTr.localPosition = new Vector3(-2, -4, 0);

		// The cast holds because Panel adds a RectTransform. The canvas is given a 480 by 800
		// size.
		RectTransform canvas = (RectTransform)Panel("Canvas");
		canvas.sizeDelta = new Vector2(480, 800);
		gen.TextPoints = UI<Text>("TextPoints", canvas).transform;
		// The two anchoredPosition lines below set local x and y, so Print shows TextPoints at (0,
		// -40) and TextMonets at (169, -40).
		gen.TextMonets = UI<Text>("TextMonets", canvas).transform;
		((RectTransform)gen.TextPoints).anchoredPosition = new Vector2(0, -40);
		((RectTransform)gen.TextMonets).anchoredPosition = new Vector2(169, -40);
		gen.textTimer = UI<Text>("textTimer", canvas);
		gen.imageTimer = Picture("imageTimer", canvas);
		gen.effectTimerEnd = Picture("effectTimerEnd", canvas);
		gen.effectTimerEnd.color = new Color(1, 1, 1, 0);
		gen.panelTimerEnd = Inactive(Panel("panelTimerEnd", canvas).gameObject).transform;
		// PauseButton and ResumeButton share one handler.
		Button("PauseButton", gen.PauseButton, canvas);
		Button("ShakeButton", gen.RandomMove, canvas);
		gen.panelMenuPause = Panel("panelMenuPause", canvas);
		Button("ResumeButton", gen.PauseButton, gen.panelMenuPause);
		Button("MenuButton", gen.EndGame, gen.panelMenuPause);
		// The pause menu is hidden after its buttons are made, so Program cannot find ResumeButton
		// or MenuButton until the panel is shown.
		Inactive(gen.panelMenuPause.gameObject);
		ScreenShot();
	}

	static void AddLevel()
	{
		AnimNewLevel anim = New("AnimNewLevel", null, typeof(AnimNewLevel), typeof(Animation)).GetComponent<AnimNewLevel>();
		anim.anim = anim.GetComponent<Animation>();
		anim.imageColor = Picture("Rays");
		anim.TextLevel = UI<Text>("TextLevel");
		Button("TapButton", anim.LoadBonus);
		ScreenShot();
	}

	static void AddBonus()
	{
		AddFruct add = New("AddFruct", null, typeof(AddFruct), typeof(Animation)).GetComponent<AddFruct>();
		add.anim = add.GetComponent<Animation>();
		add.levelsMap = levelsMap;
		add.descriptionMap = descriptionMap;
		// Five background sprites are named fon0 to fon4.
		add.fonSprite = new Sprite[5];
		for (int i = 0; i < add.fonSprite.Length; i++)
			add.fonSprite[i] = new Sprite("fon" + i);
		add.PanelFon = UI<Image>("PanelFon").transform;
		add.ImageFruct = UI<Image>("ImageFruct").transform;
		add.TextFruct = UI<Text>("TextFruct").transform;
		add.TextLevelDes = UI<Text>("TextLevelDes");
		Button("TapButton", add.LoadMenu);
		ScreenShot();
	}

	static void InterstitialShow()
	{
		// No UI is built here, so the scene has no button for Program to click.
		New("ADManagerInterstitial", null, typeof(ADManagerInterstitial));
		ScreenShot();
	}
}
