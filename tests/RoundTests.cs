/*
 * Plays rounds in the game scene and checks chains, bonuses, the timer's end, pause, shake, tilt
 * gravity, demo mode and effects. Play opens a round from the menu. Lay moves chosen fruits to
 * fixed spots on the line y = 0, where Physics2D.Raycast finds a body by its distance to the
 * point. Hold and Drag point the mouse at those spots at 80 pixels per unit around screen (240,
 * 400), one frame per point.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
	GenElements gen;

	/// <summary>From the menu, Play and wait for the fruits to fill the board.</summary>
	void Play(params string[] menuCommands)
	{
		Start(menuCommands);
		// 1.2 s reaches the game scene and 1.5 s more lets the spawner fill the board.
		Run("click PlayButton", "wait 1.2");
		Assert.Equal("01-game", Engine.SceneName);
		gen = Get<GenElements>("Spawner");
		Run("wait 1.5");
	}

	/// <summary>Moves spawned fruits of the most common kind, then one of another, to these world x at y 0.</summary>
	static List<Transform> Lay(params float[] xs)
	{
		// Lay(-1, 0, 1, 5) takes three fruits of the most common kind for x -1, 0 and 1, and one
		// fruit of another kind for x 5.
		string kind = GL.ElGen.GroupBy(t => t.tag).OrderByDescending(g => g.Count()).First().Key;
		List<Transform> fruits = GL.ElGen.Where(t => t.tag == kind).Take(xs.Length - 1).Append(GL.ElGen.First(t => t.tag != kind)).ToList();
		for (int i = 0; i < xs.Length; i++)
			fruits[i].localPosition = new Vector3(xs[i], 0, 0);
		return fruits;
	}

	/// <summary>
	/// Drag(1) gives "drag 320 400", the screen point of world (1, 0).
	/// </summary>
	static string Drag(params float[] xs) => "drag " + string.Join(" ", xs.Select(x => (x * 80 + 240) + " 400"));

	/// <summary>Holds the mouse down over these world x at y 0, one frame each, without releasing it.</summary>
	void Hold(params float[] xs)
	{
		// The press is set before the first frame and the button is left held, so the chain stays
		// open until a Drag releases it.
		Input.mouseDown = true;
		foreach (float x in xs)
		{
			Input.mouseHeld = true;
			Input.mousePosition = new Vector3(x * 80 + 240, 400, 0);
			Run("wait 0.02");
		}
	}

	[Fact]
	public void AChainOfThreeExplodesAndScores()
	{
		Play();
		Assert.Equal(60, GL.ElGen.Count);
		Assert.All(GL.ElGen, f => Assert.Contains(f.tag, new[] { "el1", "el2", "el3", "el4", "el5" }));
		Run("wait 0.5");
		Assert.Equal(60, GL.ElGen.Count);
		List<Transform> chain = Lay(-1, 0, 1, 5);
		Hold(-1, 0, 1);
		Assert.Equal(chain.Take(3), gen.SelectEL);
		// Child 2 marks the chain's last fruit and child 1 each selected one; the line renderer
		// joins the first fruit to the next.
		Assert.True(chain[2].GetChild(2).gameObject.activeSelf && !chain[2].GetChild(0).gameObject.activeSelf);
		Assert.False(chain[1].GetChild(2).gameObject.activeSelf);
		Assert.All(chain.Take(3), f => Assert.True(f.GetChild(1).gameObject.activeSelf));
		Assert.Equal(2, chain[0].GetComponent<LineRenderer>().positions.Length);
		Assert.True(GameObject.Find("Spawner").GetComponent<AudioSource>().isPlaying);

		Run(Drag(1), "wait 0.3");
		Assert.All(chain.Take(3), f => Assert.Equal("el0", f.tag));
		Assert.Equal(3, Engine.Scene.Count(g => g.name == "Explosion(Clone)"));
		Assert.InRange(Get<AudioSource>("Sound_boom").pitch, 1.06f, 1.08f);

		Run("wait 2");
		// Three fruits give 30 coins and 1,500 to 1,800 points, shown with thousands separators.
		Assert.Equal(30, GL.AmountsMonets);
		Assert.InRange(GL.points, 1500, 1800);
		Assert.Equal(GL.points.ToString("#,###"), Get<Text>("TextPoints").text);
		Assert.DoesNotContain(chain[0], GL.ElGen);
		Assert.DoesNotContain(Engine.Scene, g => g.name == "Explosion(Clone)");
	}

	[Fact]
	public void OnlyFruitsOfTheKindWithinReachJoinAndTwoOnlyUnlink()
	{
		Play();
		List<Transform> fruits = Lay(-2, -1, 1, 0);
		Hold(-2, -1, 0, 1);
		// The fruit at x 0 is another kind and x 1 is two units from the last joined fruit, so
		// only the first two join; a chain of two is released without scoring.
		Assert.Equal(fruits.Take(2), gen.SelectEL);

		Run(Drag(1), "wait 1.5");
		Assert.Empty(gen.SelectEL);
		Assert.All(fruits, f => Assert.True(GL.ElGen.Contains(f) && !f.GetChild(1).gameObject.activeSelf && f.tag != "el0"));
		Assert.Equal(0, GL.AmountsMonets);
	}

	[Fact]
	public void TheScoreTimeAnd54BonusesApply()
	{
		PlayerPrefs.SetInt("level", 3);
		PlayerPrefs.SetInt("monets", 5000);
		Play("click BonusScore", "click BonusTime", "click Bonus54");

		// Level 3 with 5,000 coins affords all three bonuses, and no el1 fruit spawns.
		Assert.Equal(600, gen.PointFactor);
		Assert.InRange(gen.CurrentTimer, 68, 69);
		Assert.DoesNotContain(GL.ElGen, f => f.tag == "el1");
	}

	[Fact]
	public void AtZeroThePendingChainIsScoredAndTheRoundEnds()
	{
		PlayerPrefs.SetInt("pointsFull", 1000);
		Play();
		Assert.Equal(0, Get<Image>("effectTimerEnd").color.a);
		Run($"wait {gen.CurrentTimer - 5:0.00}");
		Assert.Equal("4", Get<Text>("textTimer").text);
		Assert.InRange(Get<Image>("imageTimer").fillAmount, 0.9f, 0.95f);
		Assert.True(Get<Image>("effectTimerEnd").color.a > 0);

		List<Transform> chain = Lay(-1, 0, 1, 5);
		Hold(-1, 0, 1);
		// A chain still held when the timer runs out is scored rather than lost.
		Run($"wait {gen.CurrentTimer + 0.01:0.00}");
		Assert.NotNull(GameObject.Find("panelTimerEnd"));
		Assert.All(chain.Take(3), f => Assert.Equal("el0", f.tag));

		Run("wait 3.4");
		Assert.Equal("01-game", Engine.SceneName);
		Run("wait 0.1");
		Assert.Equal("00-menu", Engine.SceneName);
		Assert.InRange(PlayerPrefs.GetInt("pointsFull"), 2500, 2800);
		Assert.Equal(30, PlayerPrefs.GetInt("monets"));
		Assert.Equal(1, PlayerPrefs.GetInt("counterAds"));
	}

	[Fact]
	public void PauseStopsTheTimerSpawningAndShakeAndItsMenuEndsTheRound()
	{
		// Pausing at 1.2 s, before the board is full, lets the resumed round show spawning by a
		// higher count.
		Start("click PlayButton", "wait 1.2", "click PauseButton");
		gen = Get<GenElements>("Spawner");
		int count = GL.ElGen.Count;
		float timer = gen.CurrentTimer;
		Run("wait 1", "click ShakeButton");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("panelMenuPause"));
		Assert.False(Get<AudioSource>("Music").isPlaying);
		Assert.Equal(count, GL.ElGen.Count);
		// timeScale 0 freezes the timer and spawning, and shake is refused, leaving every force x
		// at 0.
		Assert.Equal(timer, gen.CurrentTimer);
		Assert.All(GL.ElGen, f => Assert.Equal(0f, f.GetComponent<Rigidbody2D>().force.x));

		Run("click ResumeButton", "wait 0.1");
		Assert.True(Get<AudioSource>("Music").isPlaying);
		Assert.True(GL.ElGen.Count > count && gen.CurrentTimer < timer);

		Run("click PauseButton", "click MenuButton");
		Assert.Equal("00-menu", Engine.SceneName);
		Assert.Equal("1", Get<Text>("TextLevel").text);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ShakePushesEveryFruitUntilTimeIsUp()
	{
		Play();
		Run("click ShakeButton");
		Assert.All(GL.ElGen.Select(f => f.GetComponent<Rigidbody2D>()), body =>
		{
			// Force x is 800 in either direction; the other bounds come from an int random range
			// with an exclusive top, 300 to 599 and -20 to 19.
			Assert.Equal(800, System.Math.Abs(body.force.x));
			Assert.InRange(body.force.y, 300, 599);
			Assert.InRange(body.torque, -20, 19);
		});

		// With no time left, shake adds nothing.
		gen.CurrentTimer = 0;
		Vector2 before = GL.ElGen[0].GetComponent<Rigidbody2D>().force;
		Run("click ShakeButton");
		Assert.Equal(before, GL.ElGen[0].GetComponent<Rigidbody2D>().force);
	}

	[Fact]
	public void GravityFollowsTheTiltOnlyWithGyroOn()
	{
		Play();
		Run("tilt 0.1 -0.2", "wait 0.1");
		Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);

		Run("click PauseButton", "click MenuButton", "click GyroToggle");
		Play();
		Assert.Equal(new Vector2(2, -6), Physics2D.gravity);
		Run("tilt 1 -1", "wait 0.02");
		Assert.Equal(new Vector2(9.81f, -9.81f), Physics2D.gravity);
	}

	[Fact]
	public void DemoModeLaysOutEveryLevelsFruitsAndClearsThem()
	{
		Play();
		List<Transform> spawned = GL.ElGen.ToList();
		Run("key 1");
		// Key 1 lays out five fruits for each of 49 levels as kinematic bodies and destroys the
		// spawned ones; destroyed objects test false.
		Assert.Equal(49 * 5, GL.ElGen.Count);
		Assert.All(GL.ElGen, f => Assert.True(f.GetComponent<Rigidbody2D>().isKinematic));
		Assert.Equal(new Vector3(2, 44, 0), GL.ElGen[244].position);
		Assert.All(spawned, f => Assert.False(f));

		Run("key 1");
		Assert.Empty(GL.ElGen);
		Assert.DoesNotContain(Engine.Scene, g => g.tag.StartsWith("el"));
	}

	[Fact]
	public void TheEffectsRunTheirCourse()
	{
		PlayerPrefs.SetFloat("VolumeSound", 0.3f);
		Play();
		Run("key 1");
		Assert.Equal(0.3f, Get<AudioSource>("Sound_boom").volume);
		Assert.Equal(0.3f, Get<AudioSource>("Spawner").volume);
		Assert.Equal(0.25f, Get<AudioSource>("Music").volume);

		Transform explosion = (Transform)Object.Instantiate(GL.ElGen[0].GetComponent<DestructElement>().effectPref, Vector3.zero, Quaternion.identity);
		AutoDestructText text = ((GameObject)Object.Instantiate(GameObject.Find("DemonModeTr"), Vector3.zero, Quaternion.identity)).AddComponent<AutoDestructText>();
		text.point = 50;
		Run("wait 0.02");
		uint seed = explosion.GetComponent<ParticleSystem>().randomSeed;
		Run("wait 0.02");
		Assert.NotEqual(seed, explosion.GetComponent<ParticleSystem>().randomSeed);
		Run("wait 1");
		Assert.False(explosion);
		Assert.False(text);
		Assert.Equal(50, GL.points);

		SpriteRenderer background = Get<SpriteRenderer>("Background");
		// The background stays opaque at first, then fades out and back in over the following
		// waits.
		Run("wait 68");
		Assert.Equal(1f, background.color.a);
		Run("wait 10.5");
		Assert.InRange(background.color.a, 0.45f, 0.55f);
		Run("wait 30");
		Assert.Equal(0f, background.color.a);
		Run("wait 24");
		Assert.InRange(background.color.a, 0.45f, 0.55f);
		Run("wait 9.5");
		Assert.Equal(1f, background.color.a);
	}
}
