/*
 * Checks what follows a round: the level-up and new-fruit screens, the menu's bar and diamond
 * credit, the interstitial on every third round, and the last level. Each test seeds PlayerPrefs
 * before Start. Round skips real play by writing GL.points once the game scene opens, then ends
 * the round from the pause menu, so only the after-round scripts decide what the assertions see.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AfterRoundTests : GameTest
{
	/// <summary>From the menu, plays a round that scores these points and ends it from the pause menu.</summary>
	string Round(int points)
	{
		Run("click PlayButton", "wait 1.2");
		Assert.Equal("01-game", Engine.SceneName);
		GL.points = points;
		return Run("click PauseButton", "click MenuButton", "wait 0.02");
	}

	[Fact]
	public void ALevelUpShowsTheNewLevelThenTheNewFruitThenTheMenu()
	{
		PlayerPrefs.SetInt("pointsFull", 99000);
		Start();
		// 99,000 + 3,000 = 102,000 passes the first level's 100,000, so level 1 is reached with
		// 2,000 carried over; the screen counts levels from 1, hence 2.
		Assert.Contains("Analytics: addlevel level=1 pointsFull=2000", Round(3000));
		Assert.Equal("03-addLevel", Engine.SceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal("2", Get<Text>("TextLevel").text);
		Run("wait 1", "click TapButton");
		Assert.Equal("03-addLevel", Engine.SceneName);
		Assert.InRange(Get<Image>("Rays").color.a, 0.25f, 0.35f);

		Run("wait 1.1");
		Assert.Equal("NL_Zv_rot", Get<Animation>("AnimNewLevel").played);
		Run("click TapButton");
		Assert.Equal("02-addBonus", Engine.SceneName);
		Assert.Equal("fon1", Get<Image>("PanelFon").sprite.name);
		Assert.Equal("el3", Get<Image>("ImageFruct").sprite.name);
		Assert.Equal("Opened a new fruit:\nCherry", Get<Text>("TextFruct").text);
		Assert.StartsWith("A small red stone fruit", Get<Text>("TextLevelDes").text);
		Run("wait 1", "click TapButton");
		Assert.Equal("02-addBonus", Engine.SceneName);

		Run("wait 1.1", "click TapButton");
		Assert.Equal("00-menu", Engine.SceneName);
	}

	[Fact]
	public void TheMenuFillsTheOldLevelThenShowsTheNewOneAndCreditsADiamondPerLevel()
	{
		PlayerPrefs.SetInt("pointsFull", 95000);
		PlayerPrefs.SetInt("rubins", 4);
		Start();
		// 95,000 + 425,005 = 520,005 passes thresholds of 100,000, 200,000 and 220,000 in turn.
		// That leaves level 3 with 5 points and one diamond for each of the three levels, 4 + 3 =
		// 7.
		Round(5000 + 200000 + 220000 + 5);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal(5, PlayerPrefs.GetInt("pointsFull"));
		// Loads the menu directly, skipping the level and fruit screens, to watch the bar catch up
		// from the old value.
		Engine.Load("00-menu");
		Run("wait 0.02");
		Assert.Equal("1", Get<Text>("TextLevel").text);
		Assert.Equal("95,200 / 100,000", Get<Text>("prBarText").text);
		Assert.True(Get<AudioSource>("Data_Entry").isPlaying);
		Assert.Equal(7, PlayerPrefs.GetInt("rubins"));
		Assert.Equal("3", Get<Text>("textAmountDiamonds").text);

		// The old level stays shown until the bar is full; by 0.62 s it shows level 4 and the
		// 240,000 threshold, while the diamond total catches up only later.
		Run("wait 0.3");
		Assert.Equal("1", Get<Text>("TextLevel").text);
		Run("wait 0.3");
		Assert.Equal("4", Get<Text>("TextLevel").text);
		Assert.Contains(Engine.Scene, g => g.name == "LevelEffect(Clone)");
		Assert.Equal("5 / 240,000", Get<Text>("prBarText").text);
		Assert.True(Get<AudioSource>("Data_Entry_End").isPlaying && !Get<AudioSource>("Data_Entry").isPlaying);
		Assert.Equal("4", Get<Text>("TextRubins").text);

		Run("wait 2.3");
		Assert.Equal("7", Get<Text>("TextRubins").text);
	}

	[Fact]
	public void WithoutALevelUpTheBarRunsFromItsOldValueToTheNew()
	{
		PlayerPrefs.SetInt("pointsFull", 10000);
		Start();
		// 10,000 + 20,000 = 30,000 of 100,000, so the bar ends at 0.3; after one 0.02 s frame it
		// has moved 200 points, to 10,200 and 0.102.
		Round(20000);
		Assert.Equal("00-menu", Engine.SceneName);
		Assert.Equal("10,200 / 100,000", Get<Text>("prBarText").text);
		Assert.Equal(0.102f, Get<Image>("prBar").fillAmount, 3);

		Run("wait 1");
		Assert.InRange(Get<Image>("prBar").fillAmount, 0.19f, 0.21f);
		Assert.True(Get<AudioSource>("Data_Entry").isPlaying);
		Run("wait 1.1");
		Assert.Equal(0.3f, Get<Image>("prBar").fillAmount, 3);
		Assert.Equal("30,000 / 100,000", Get<Text>("prBarText").text);
		Assert.True(Get<AudioSource>("Data_Entry_End").isPlaying && !Get<AudioSource>("Data_Entry").isPlaying);
	}

	[Fact]
	public void EveryThirdRoundWithAdsShowsAnInterstitialThenTheMenu()
	{
		PlayerPrefs.SetInt("counterAds", 1);
		Start();
		// This round takes the counter from 1 to 2; the next round shows the interstitial and sets
		// it back to 0.
		Round(0);
		Assert.Equal("00-menu", Engine.SceneName);
		Assert.Equal(2, PlayerPrefs.GetInt("counterAds"));

		string printed = Round(0);
		Assert.Equal("05-InterstitialShow", Engine.SceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("counterAds"));
		Assert.Contains("Ads: interstitial shown", printed);
		Run("wait 0.46");
		Assert.Equal("05-InterstitialShow", Engine.SceneName);
		Run("wait 0.02");
		Assert.Equal("00-menu", Engine.SceneName);
	}

	[Fact]
	public void WithAdsOffNoRoundShowsAnInterstitial()
	{
		PlayerPrefs.SetInt("FlagAds", 0);
		PlayerPrefs.SetInt("counterAds", 2);
		Start();
		Round(0);

		Assert.Equal("00-menu", Engine.SceneName);
		// With ads off the counter is not advanced and stays at 2.
		Assert.Equal(2, GL.counterAds);
	}

	[Fact]
	public void TheNewFruitScreenGoesToTheInterstitialOnTheThirdRound()
	{
		PlayerPrefs.SetInt("pointsFull", 99000);
		PlayerPrefs.SetInt("counterAds", 2);
		Start();
		// 99,000 + 1,000 reaches exactly 100,000, which counts as a level-up; each screen gets 2.1
		// s before its tap so the tap is taken.
		Round(1000);
		Run("wait 2.1", "click TapButton", "wait 2.1", "click TapButton");

		Assert.Equal("05-InterstitialShow", Engine.SceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("counterAds"));
	}

	[Fact]
	public void ACounterLeftAtThreeByQuittingOnTheNewFruitScreenShowsTheInterstitialAfterTheNextRound()
	{
		PlayerPrefs.SetInt("pointsFull", 99000);
		PlayerPrefs.SetInt("counterAds", 2);
		Start();
		Round(1000);
		Assert.Equal("03-addLevel", Engine.SceneName);
		// Restart drops GL's statics as a new program start would but keeps PlayerPrefs.txt, so
		// the next round reads the saved ad counter.
		Restart();

		Start();
		Round(0);
		Assert.Equal("05-InterstitialShow", Engine.SceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("counterAds"));
	}

	[Fact]
	public void AtTheLastLevelNothingIsBankedAndTheMenuShowsTheMaximum()
	{
		PlayerPrefs.SetInt("level", 48);
		PlayerPrefs.SetInt("pointsFull", 700);
		Start();
		Assert.Equal("- Maximum level -", Get<Text>("prBarText").text);
		Assert.Equal("49", Get<Text>("TextLevel").text);

		Round(5000);
		Assert.Equal("00-menu", Engine.SceneName);
		// The 5,000 points are not banked: pointsFull is saved as 0 rather than 5,700, and the
		// level stays 48.
		Assert.Equal(0, PlayerPrefs.GetInt("pointsFull"));
		Assert.Equal(48, PlayerPrefs.GetInt("level"));
		Run("wait 0.02");
		Assert.Equal("- Maximum level -", Get<Text>("prBarText").text);
	}
}
