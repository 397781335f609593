using System;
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

		Assert.Equal("A  sweet  fruit  with a narrow top and a\r\nwide  bottom. It ripens best after it is\r\npicked. ", Get<Text>("TextLevelDes").text);
		Assert.Equal("el2", Get<Image>("elementImage").sprite.name);
		Assert.True(Get<AudioSource>("click_fruit_desc").isPlaying);

		Run("click PanelFructs/2");
		Assert.Equal("el2", Get<Image>("elementImage").sprite.name);
	}
}
