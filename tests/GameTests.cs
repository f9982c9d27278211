/*
 * Drives the example level through Host.Frame and checks each behaviour by reading positions,
 * colours, files and scene indexes afterwards. Every test first calls Level.Start, which empties
 * Host.Objects and rebuilds the scene, because the engine's state is static and shared between
 * tests. A frame is 0.02 s, so for example 50 frames make one second. Some tests write files in
 * the working or data folder and put back what they change.
 */
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the game does, on the example's level: build it, hold keys for frames,
/// read the result. The engine is one world, so the tests stay in this one class and run one at a
/// time.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The same keys are held on every frame, and Input.before is the previous frame's set, so a
	/// key counts as pressed only on the first frame of a Run whose previous frame did not hold it.
	/// </summary>
	static void Run(int frames, params KeyCode[] keys)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Frame(keys);
		}
	}

	/// <summary>
	/// Changes only at the end of a frame in which a load was asked for.
	/// </summary>
	static int Scene => SceneManager.GetActiveScene().buildIndex;

	[Fact]
	public void ArrowsRunAndTurnThePlayer()
	{
		Level.Start(1);
		Transform player = Level.Player.transform;
		// 60 frames are 1.2 s of running right and 30 frames are 0.6 s of running left; the
		// expected positions are 5.9 and then 3.1.
		Run(60, KeyCode.RightArrow);
		Assert.Equal(5.9f, player.position.x, 3);
		Assert.True(player.localScale.x > 0f);
		Run(30, KeyCode.LeftArrow);
		Assert.Equal(3.1f, player.position.x, 3);
		Assert.True(player.localScale.x < 0f);
	}

	[Fact]
	public void UpJumpsOncePerPressAndOnlyOnTheArea()
	{
		Level.Start(1);
		Rigidbody2D body = Level.Player.GetComponent<Rigidbody2D>();
		Run(10, KeyCode.UpArrow);
		Run(1);
		// The release frame in between makes this a second press, yet the vertical velocity must
		// still be that of one jump, 12.
		Run(2, KeyCode.UpArrow);
		Assert.Equal(12f, body.velocity.y, 3);
		Run(1);
		// At y 5 the gap to the ground, 5.9, is not under the half-sum of 1, so this fresh press
		// must not add to the velocity.
		Level.Player.transform.position = new Vector3(0f, 5f, 0f);
		Run(2, KeyCode.UpArrow);
		Assert.Equal(12f, body.velocity.y, 3);
	}

	[Fact]
	public void IdlePlayerSleepsAfterFiveSecondsFacingItsWayAndAKeyWakesIt()
	{
		Level.Start(1);
		Player player = Level.Player;
		Run(1, KeyCode.LeftArrow);
		// 240 idle frames are 4.8 s, still awake; the 20 more below make 5.2 s.
		Run(240);
		Assert.False(player.canv.activeSelf);
		Run(20);
		Assert.True(player.canv.activeSelf);
		Assert.True(player.GetComponent<Animation>().IsPlaying("Sleep"));
		Assert.True(player.canv.transform.localScale.x < 0f);
		Run(1, KeyCode.DownArrow);
		Assert.False(player.canv.activeSelf);
		Assert.False(player.GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void SpikesStopAndHideThePlayerThenTheLevelLoadsAgain()
	{
		Level.Start(1);
		Player player = Level.Player;
		// After 60 frames left, the position must hold still for the next 10, so the spikes have
		// been hit by then.
		Run(60, KeyCode.LeftArrow);
		float x = player.transform.position.x;
		Run(10, KeyCode.LeftArrow);
		Assert.Equal(x, player.transform.position.x);
		Assert.False(player.GetComponent<SpriteRenderer>().enabled);
		Assert.Same(player, Level.Player);
		// By now the level has loaded again: the old player object is gone and the new one stands
		// at x 0 in scene 1.
		Run(40);
		Assert.DoesNotContain(player.gameObject, Host.Objects);
		Assert.Equal(0f, Level.Player.transform.position.x);
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void FinishFadesInWritesTheSaveAndLoadsTheNextLevel()
	{
		string save = Application.dataPath + "/Save.xml";
		// Save.xml must already exist here; its text is written back in finally.
		string saved = File.ReadAllText(save);
		try
		{
			Level.Start(1);
			// With the tag changed, Finish's PlayerTag no longer matches, so no panel and no load
			// follow even after 330 frames.
			Level.Player.gameObject.tag = "Enemy";
			Run(90, KeyCode.RightArrow);
			Assert.False(Level.Panel.gameObject.activeSelf);
			Run(240, KeyCode.RightArrow);
			Assert.Equal(1, Scene);
			Level.Start(1);
			Run(330, KeyCode.RightArrow);
			Assert.Equal(2, Scene);
			Assert.Contains("LevelKey=\"2\"", File.ReadAllText(save));
			// The next level still loads with the save file gone.
			File.Delete(save);
			Run(330, KeyCode.RightArrow);
			Assert.Equal(3, Scene);
		}
		finally
		{
			File.WriteAllText(save, saved);
		}
	}

	[Fact]
	public void SignShowsWhileThePlayerIsInsideAndFadesOnceItLeaves()
	{
		Level.Start(1);
		Level.Player.gameObject.tag = "Enemy";
		Run(40, KeyCode.RightArrow);
		Assert.Equal(0f, Level.Sign.color.a);
		Level.Start(1);
		// 40 frames of running right bring the player into the sign's range of 2.5 to 5.5.
		Run(40, KeyCode.RightArrow);
		Assert.True(Level.Sign.color.a > 0f);
		Run(200);
		// Running on takes the player past 5.5, out of the trigger, so the sign is part way
		// through fading.
		Run(30, KeyCode.RightArrow);
		Assert.InRange(Level.Sign.color.a, 0f, 0.9f);
		Assert.Equal(Level.Sign.color.a, Host.Objects.Select(o => o.GetComponent<Text>()).First(t => t != null).color.a);
	}

	[Fact]
	public void CameraFollowsOnlyInsideItsRangeAndRisesNearTheTop()
	{
		Level.Start(1);
		Run(20, KeyCode.LeftArrow);
		Assert.Equal(0f, Level.View.position.x);
		Run(120, KeyCode.RightArrow);
		Assert.Equal(Level.Player.transform.position.x, Level.View.position.x);
		Run(100, KeyCode.RightArrow);
		Assert.InRange(Level.View.position.x, 14.5f, 15f);
		Level.Player.transform.position = new Vector3(0f, 5f, 0f);
		Run(10);
		Assert.True(Level.View.position.y > 0f);
		// The spheres' gap equals the view height, 2 * orthographicSize of 12.
		Assert.Equal(24f, Gizmos.Spheres[1].center.y - Gizmos.Spheres[0].center.y, 3);
	}

	[Fact]
	public void LightAlphaFollowsTheCurveOverItsLoop()
	{
		Level.Start(1);
		float[] alpha = new float[400];
		for (int i = 0; i < alpha.Length; i++)
		{
			Host.Frame();
			alpha[i] = Level.Light.color.a;
		}
		// The largest rise per frame, between 0.02/6 and 0.02/2, means one loop of the curve from
		// 0 to 1 takes between 2 and 6 s.
		float step = Enumerable.Range(1, 399).Max(i => alpha[i] - alpha[i - 1]);
		Assert.InRange(step, 0.02f / 6f, 0.02f / 2f);
		Assert.Contains(0f, alpha);
		// Apart from frames where the value drops back to 0, every frame rises by the same step,
		// as the linear curve gives.
		Assert.All(Enumerable.Range(1, 399).Where(i => alpha[i] != 0f), i => Assert.InRange(alpha[i] - alpha[i - 1], step - 1e-4f, step));
	}

	[Fact]
	public void SawTurnsSpeedDegreesASecond()
	{
		Level.Start(1);
		// 50 frames are one second, so 90 degrees.
		Run(50);
		Assert.Equal(90f, Level.Saw.eulerAngles.z, 2);
	}

	[Fact]
	public void EachClickWritesTheNextScreenshot()
	{
		File.Delete("Screenshot1.png");
		File.Delete("Screenshot2.png");
		Level.Start(1);
		Run(1, KeyCode.Mouse0);
		// The empty frame releases Mouse0, so the next click counts as a new press.
		Run(1);
		Run(1, KeyCode.Mouse0);
		Assert.True(File.Exists("Screenshot1.png") && File.Exists("Screenshot2.png"));
	}

	[Fact]
	public void EscapeLoadsTheMenuAndKeptObjectsLiveOn()
	{
		Level.Start(2);
		Run(1, KeyCode.Escape);
		Assert.Equal(0, Scene);
		Assert.Contains(Level.Menu, Host.Objects);
		Assert.Contains(Level.Steam, Host.Objects);
	}

	[Fact]
	public void IndexThreeUnlocksFirstOnceAndNothingWithoutSteam()
	{
		Level.Start(5);
		// With Steam gone, the lone SteamController must set no achievement.
		UnityEngine.Object.Destroy(Level.Steam);
		new GameObject("Alone").AddComponent<SteamController>().ach = new bool[5];
		Run(1);
		SteamUserStats.GetAchievement("Friend", out bool friend);
		Assert.False(friend);
		Level.Start(3);
		// The Steam object made by this Start has only the first of its five flags set.
		Run(2);
		SteamUserStats.GetAchievement("First", out bool first);
		Assert.True(first);
		Assert.Equal(new[] { true, false, false, false, false }, Level.Steam.GetComponent<SteamController>().ach);
	}

	[Fact]
	public void TitleTurnsOnAtTheStart()
	{
		Level.Start(1);
		Assert.False(Level.Title.activeSelf);
		Run(1);
		Assert.True(Level.Title.activeSelf);
	}

	[Fact]
	public void MenuErasesThePlayerPrefs()
	{
		string prefs = Application.dataPath + "/PlayerPrefs.txt";
		File.WriteAllText(prefs, "");
		Level.Start(0);
		Run(1);
		Assert.False(File.Exists(prefs));
	}
}
