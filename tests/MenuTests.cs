/*
 * Checks the menu scene: saved progress, lives and fruits, bonus prices, settings, reset and exit,
 * the map, and store purchases. Tests seed PlayerPrefs or GL, call Start, and drive the menu
 * through start-program commands. Pay raises the store's private success event by reflection, as a
 * paid purchase would.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuOpensWithTheSavedProgress()
	{
		PlayerPrefs.SetInt("level", 2);
		PlayerPrefs.SetInt("pointsFull", 150000);
		PlayerPrefs.SetInt("monets", 1234);
		PlayerPrefs.SetInt("rubins", 7);
		PlayerPrefs.SetInt("live", 3);
		// With lives coming back one per 14 minutes, a full-lives time 27 minutes ahead leaves two
		// missing, so the panel shows three.
		PlayerPrefs.SetString("TimeNow", DateTime.Now.AddMinutes(27).ToString());
		PlayerPrefs.SetInt("Gyro", 1);
		PlayerPrefs.SetFloat("VolumeMusic", 0.75f);
		string printed = Start();

		Assert.Equal("3", Get<Text>("TextLevel").text);
		Assert.Equal("150,000 / 220,000", Get<Text>("prBarText").text);
		Assert.Equal("1,234", Get<Text>("TextMonets").text);
		Assert.Equal("7", Get<Text>("TextRubins").text);
		Transform lives = GameObject.Find("PanelLive").transform;
		Assert.True(lives.GetChild(2).gameObject.activeSelf);
		Assert.False(lives.GetChild(3).gameObject.activeSelf);
		Assert.True(Get<Toggle>("GyroToggle").isOn);
		Assert.Equal(0.75f, Get<AudioSource>("sourceMusic").volume);
		Transform slots = GameObject.Find("PanelFructs").transform;
		// Level 2 opens four fruits, slots 0 to 3; slot 4 and on are locked and dimmed to alpha
		// 0.36.
		Assert.Equal(50, slots.childCount);
		Assert.Equal("el1", slots.GetChild(0).GetComponent<Image>().sprite.name);
		Assert.True(slots.GetChild(3).GetComponent<Button>().interactable);
		Assert.False(slots.GetChild(4).GetComponent<Button>().interactable);
		Assert.Equal(0.36f, slots.GetChild(4).GetComponent<Image>().color.a);
		Assert.Contains("Billing is supported", printed);
		Assert.Contains("Ads: banner shown", printed);
		Assert.NotNull(GameObject.Find("NoAdsButton"));
	}

	[Fact]
	public void WithAdsOffNoBannerIsShownAndNoAdsIsHidden()
	{
		PlayerPrefs.SetInt("FlagAds", 0);
		string printed = Start();

		Assert.DoesNotContain("Ads:", printed);
		Assert.Null(GameObject.Find("NoAdsButton"));
	}

	[Fact]
	public void AnOpenFruitShowsItsDescriptionAndALockedOneDoesNothing()
	{
		Start("click PanelFructs/1");

		// Slot 1 is open at level 0; the text keeps its double spaces and CRLF line breaks as
		// stored.
		Assert.Equal("A  sweet  fruit  with a narrow top and a\r\nwide  bottom. It ripens best after it is\r\npicked. ", Get<Text>("TextLevelDes").text);
		Assert.Equal("el2", Get<Image>("elementImage").sprite.name);
		Assert.True(Get<AudioSource>("click_fruit_desc").isPlaying);

		Run("click PanelFructs/2");
		Assert.Equal("el2", Get<Image>("elementImage").sprite.name);
	}

	[Fact]
	public void BonusesTakeTheirPriceOffTheCoinsAndPlayKeepsTheRest()
	{
		PlayerPrefs.SetInt("level", 2);
		PlayerPrefs.SetInt("monets", 1800);
		// Score and time together cost 1,500 of the 1,800 coins; at level 2 there is no 54 bonus.
		Start("click BonusScore", "click BonusTime");
		Assert.Equal("300", Get<Text>("TextMonets").text);

		// With 300 coins left the coin bonus does not switch on and nothing more is charged.
		Run("click BonusCoins");
		Assert.False(Get<Toggle>("BonusCoins").isOn);
		Assert.Equal("300", Get<Text>("TextMonets").text);
		Assert.Null(GameObject.Find("Bonus54"));

		Run("click PlayButton");
		Assert.Equal(300, PlayerPrefs.GetInt("monets"));
		Assert.True(GL.FlagScore && GL.FlagTime && !GL.FlagCoin);
	}

	[Fact]
	public void SettingsAreSavedAndReachEveryVolume()
	{
		Start("click GyroToggle", "slide VolumeSoundSlider 0.8");

		Assert.Equal(1, PlayerPrefs.GetInt("Gyro"));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("VolumeSound"));
		foreach (string sound in new[] { "sourceSound", "Data_Entry", "Data_Entry_End", "click_fruit_desc", "Trade_sound_rubins" })
			Assert.Equal(0.8f, Get<AudioSource>(sound).volume);
		Assert.Equal(0.25f, Get<AudioSource>("sourceMusic").volume);
	}

	[Fact]
	public void PlayTakesALifeAndLoadsTheGame()
	{
		Start("click PlayButton", "wait 1");

		Assert.Equal(4, PlayerPrefs.GetInt("live"));
		// One spent life sets TimeNow about 14 minutes ahead, one recharge period.
		Assert.InRange(DateTime.Parse(PlayerPrefs.GetString("TimeNow")), DateTime.Now.AddMinutes(13.9), DateTime.Now.AddMinutes(14));
		Transform spent = GameObject.Find("Live5").transform;
		Assert.True(spent.localScale.x > 1 && spent.GetComponent<Image>().color.a < 1);
		Assert.Equal("00-menu", Engine.SceneName);

		Run("wait 0.2");
		Assert.Equal("01-game", Engine.SceneName);
	}

	[Fact]
	public void PlayIsRefusedWhileTheBarCatchesUpAndWithNoLivesOpensTheTrade()
	{
		Start();
		// GL.pointsFull moves ahead of GL.PRpointsFull, so the bar has ground to catch up and Play
		// is refused without spending a life; making them equal lets the next click through.
		GL.pointsFull = 5000;
		Run("click PlayButton", "wait 1.5");
		Assert.Equal("00-menu", Engine.SceneName);
		Assert.Equal(5, GL.AmountsLive);

		GL.PRpointsFull = GL.pointsFull;
		GL.AmountsLive = 0;
		Run("click PlayButton", "wait 1.5");
		Assert.Equal("00-menu", Engine.SceneName);
		Assert.NotNull(GameObject.Find("PanelTradeHearts"));
	}

	[Fact]
	public void MissingLivesComeBackOnePerPeriodWithACountdown()
	{
		PlayerPrefs.SetInt("live", 1);
		// 20.5 minutes to full means two 14-minute periods still running, so 5 - 2 = 3 lives. The
		// countdown shows the 6.5 minutes left of the current period, just under 06:30 by the time
		// it is drawn.
		PlayerPrefs.SetString("TimeNow", DateTime.Now.AddMinutes(20.5).ToString());
		Start();
		Assert.Equal(3, GL.AmountsLive);
		Assert.Equal(3, PlayerPrefs.GetInt("live"));
		Assert.StartsWith("06:2", Get<Text>("TextLive").text);

		// A full-lives time already past restores every life and leaves nothing to count down.
		GL.LiveTime = DateTime.Now.AddMinutes(-1);
		Run("wait 0.02");
		Assert.Equal(5, GL.AmountsLive);
		Assert.Equal("+0", Get<Text>("TextLive").text);
	}

	[Fact]
	public void ResetSavesTheStartingValuesAndExitAndEscapeQuit()
	{
		PlayerPrefs.SetInt("level", 4);
		PlayerPrefs.SetInt("rubins", 9);
		Start("click ExitButton");
		Assert.True(Engine.Quitting);

		Engine.Quitting = false;
		Run("key Escape");
		Assert.True(Engine.Quitting);

		Engine.Quitting = false;
		Run("click ResetButton");
		Assert.True(Engine.Quitting);
		// Reset saves zeros for coins, diamonds, points and level and a full five lives, then
		// quits.
		Assert.Equal(new[] { 0, 0, 0, 0, 5 }, new[] { "rubins", "monets", "pointsFull", "level", "live" }.Select(PlayerPrefs.GetInt));
	}

	[Fact]
	public void TheMapListsEachLevelsFruitsAndScrolls()
	{
		Start("scroll 2"); // levelsMap.txt ends with a line break, as text files do

		Transform texts = GameObject.Find("MapText").transform;
		Transform fruits = GameObject.Find("MapFructs").transform;
		Assert.Equal(49, texts.childCount);
		Assert.Equal("49", texts.GetChild(48).GetComponent<Text>().text);
		Assert.Equal(245, fruits.childCount);
		Assert.Equal("el50", fruits.GetChild(244).GetComponent<Image>().sprite.name);
		// Two scroll steps put the map at y -200, 100 per step.
		Assert.Equal(-200f, ((RectTransform)GameObject.Find("MapSlider").transform).anchoredPosition.y);
	}

	[Fact]
	public void AMapWithMoreLevelsThanFruitKindsOpensTheMenuAndListsEveryLevel()
	{
		Start();
		Action menu = Engine.Scenes["00-menu"];
		// Two rows for a 50th level are added, giving more levels than there are fruit kinds.
		TextAsset longer = new TextAsset(Get<MenuControl>("Menu").levelsMap.text + "50-0-Extra-60-46-47-48-49-50\r\n50-0-Extra-60-46-47-48-49-50\r\n");
		Engine.Scenes["00-menu"] = () => { menu(); Get<MenuControl>("Menu").levelsMap = Get<RenderFriutMap>("PanelMap").levelsMap = longer; };
		// Engine.Scenes is shared static state, so the menu builder is put back even if loading
		// throws.
		try
		{
			Application.LoadLevel("00-menu");
			Run("wait 0.02");
		}
		finally
		{
			Engine.Scenes["00-menu"] = menu;
		}

		Assert.Equal(50, GameObject.Find("PanelFructs").transform.childCount);
		Assert.Equal("51", GameObject.Find("MapText").transform.GetChild(50).GetComponent<Text>().text);
	}

	/// <summary>
	/// Reads the private static purchaseSucceededEvent field of OpenIABEventManager and invokes it
	/// with a Purchase carrying only the SKU.
	/// </summary>
	static void Pay(string sku) =>
		((Action<Purchase>)typeof(OpenIABEventManager).GetField("purchaseSucceededEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))(new Purchase { Sku = sku });

	[Fact]
	public void TheStoreLeavesAPurchaseUnpaid()
	{
		// In these tests the store reports each purchase unpaid, so nothing is credited or saved
		// and the no-ads button stays.
		string printed = Start("click Buy65", "click NoAdsButton", "wait 3");

		Assert.Contains("Store: diamonds_65 not paid", printed);
		Assert.Contains("Store: no_ads not paid", printed);
		Assert.Equal("0", Get<Text>("TextRubins").text);
		Assert.False(PlayerPrefs.HasKey("rubins"));
		Assert.NotNull(GameObject.Find("NoAdsButton"));
	}

	[Fact]
	public void APaidPurchaseCreditsDiamondsOrRemovesAds()
	{
		PlayerPrefs.SetInt("rubins", 5);
		Start();
		Pay("diamonds_65");
		// The 65 diamonds are saved at once, 5 + 65 = 70, while the shown total stays 5 until the
		// animation ends between 2.7 and 2.9 seconds.
		Assert.Equal(70, PlayerPrefs.GetInt("rubins"));
		Assert.Equal("65", Get<Text>("textAmountDiamonds").text);
		Run("wait 2.7");
		Assert.Equal("5", Get<Text>("TextRubins").text);
		Run("wait 0.2");
		Assert.Equal("70", Get<Text>("TextRubins").text);
		Assert.Null(GameObject.Find("PanelAnimDiam"));

		Pay("no_ads");
		Assert.EndsWith("Ads: banner hidden" + Environment.NewLine, Printed);
		Assert.Null(GameObject.Find("NoAdsButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("FlagAds"));
		Assert.False(GL.FlagAds);
	}

	[Fact]
	public void F2WritesABlankScreenshotOfTheScreensSize()
	{
		Start("key F2");

		byte[] png = File.ReadAllBytes(Directory.GetFiles("Screens", "Screen shot *.png").Single());
		// A PNG starts with an 8-byte signature, then the IHDR chunk's 4-byte length and 4-byte
		// type. Its big-endian width and height therefore sit at bytes 16 to 19 and 20 to 23.
		Assert.Equal(480, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
		Assert.Equal(800, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
	}
}
