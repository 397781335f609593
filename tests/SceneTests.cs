/*
 * For each listed scene name, an xUnit theory checks that loading it leaves Engine.SceneName equal
 * to that name.
 */
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	/// <summary>
	/// Each InlineData row runs as its own test case.
	/// </summary>
	[Theory]
	[InlineData("00-menu")]
	[InlineData("01-game")]
	[InlineData("02-addBonus")]
	[InlineData("03-addLevel")]
	[InlineData("05-InterstitialShow")]
	public void EachSceneLoadsByName(string scene)
	{
		Start();
		Engine.Load(scene);
		Run("wait 0.1");

		Assert.Equal(scene, Engine.SceneName);
	}
}
