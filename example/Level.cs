/*
 * Builds each scene for Host from its build index and exposes the built level's key objects
 * through static fields. Start names the 26 scenes and hands Build to Host before opening the
 * first scene, then adds the Steam and Menu objects. Build runs on every load, including a reload
 * of the same level, so the static fields always point at the newest scene's objects. Status turns
 * those fields into one line of text and needs Build to have filled them whenever Player is set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The build list, 0 "Menu" and 1 to 25 "Level1" to "Level25", and the scenes it names, made from
/// the components in src/. Every level has the same layout along x: spikes at -6, the player at 0,
/// a sign at 4 and the finish at 20. "Steam" and "Menu" are made once and kept.
/// </summary>
public static class Level
{
	public static Player Player;
	public static Transform View, Saw;
	public static Image Panel, Sign;
	public static SpriteRenderer Light;
	public static GameObject Title, Steam, Menu;

	public static void Start(int index)
	{
		// Scene.name looks names up in this array by build index, so it must be set before any
		// scene is read; Range(0, 26) makes index 25 the last level.
		Host.Scenes = Enumerable.Range(0, 26).Select(i => i == 0 ? "Menu" : "Level" + i).ToArray();
		// Open builds the scene through this delegate, so it has to be assigned before Open runs.
		Host.Build = Build;
		Host.Open(index);
		// Open empties Host.Objects, so these objects are made after it; made before, they would
		// be dropped with the rest. The tests expect both to remain after later loads.
		Steam = new GameObject("Steam");
		Steam.AddComponent<SteamManager>();
		Steam.AddComponent<SteamController>().ach = new bool[5];
		Steam.AddComponent<DontDes>();
		Menu = new GameObject("Menu");
		Menu.AddComponent<SecondMenu>();
	}

	static void Build(int index)
	{
		// Cleared first so a menu build leaves it null, which Status reads as no level.
		Player = null;
		if (index == 0)
		{
			new GameObject("Clear").AddComponent<ClearPlayer>();
			return;
		}
		// The ground spans x -50 to 50 with its centre at y -0.9; against the 1-high player at y 0
		// the gap of 0.9 is under the half-sum of 1, so the two start out touching.
		Box(new GameObject("Area"), 0f, -0.9f, 100f, 1f);
		Box(new GameObject("Spikes") { tag = "DieCollider" }, -6f, 0f, 1f, 1f);

		GameObject body = new GameObject("Player") { tag = "Player" };
		Box(body, 0f, 0f, 1f, 1f);
		// Host only reports contacts where one side has a Rigidbody2D, and this is the only one
		// Build adds, so every contact in a level involves the player.
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<SpriteRenderer>();
		body.AddComponent<Animation>();
		Player = body.AddComponent<Player>();
		Player.MoveSpeed = 5f;
		Player.JumpForce = 30f;
		Player.PC = true;
		Player.PlayerS = body.AddComponent<AudioSource>();
		Player.jumps = new AudioClip("Jump");
		Player.deaths = new AudioClip("Death");
		Player.canv = new GameObject("canv");
		Player.canv.SetActive(false);
		Player.canv.transform.localScale = new Vector3(0.006586685f, 0.006586685f, 0.006586685f);
		Player.Eye = new GameObject("Eye");
		Player.Eye.AddComponent<SpriteRenderer>();
		Player.boom = new GameObject("boom");
		Player.boom.AddComponent<Animation>();

		GameObject sign = new GameObject("Sign");
		// Overlaps compares against strict half-sums, so with the 1-wide player this trigger is
		// entered while the player's x is between 2.5 and 5.5, for example 4.
		Box(sign, 4f, 0f, 2f, 2f).isTrigger = true;
		GreenBu greenBu = sign.AddComponent<GreenBu>();
		greenBu.InfoBox = Sign = new GameObject("InfoBox").AddComponent<Image>();
		Sign.color = new Color(1f, 1f, 1f, 0f);
		greenBu.Infotext = new GameObject("Infotext").AddComponent<Text>();

		GameObject end = new GameObject("Finish");
		// By the same half-sums, entered while the player's x is between 18.5 and 21.5.
		Box(end, 20f, 0f, 2f, 4f).isTrigger = true;
		Finish finish = end.AddComponent<Finish>();
		finish.PlayerTag = "Player";
		// Level 25 leads back to the menu at index 0; any other level leads to the next one, for
		// example 1 to 2.
		finish.NextLevel = index == 25 ? 0 : index + 1;
		finish.PanelB = new GameObject("PanelB");
		Panel = finish.PanelB.AddComponent<Image>();
		Panel.color = new Color32(18, 26, 49, 255);
		finish.LevelComplete = new AudioClip("LevelComplete");
		finish.Main = end.AddComponent<AudioSource>();

		GameObject view = new GameObject("Camera");
		View = view.transform;
		View.position = new Vector3(0f, 0f, -10f);
		// The view is 2 * 12 = 24 units high and 24 * 16/9, about 42.7 units, wide.
		view.AddComponent<Camera>().orthographicSize = 12f;
		CameraTransform follow = view.AddComponent<CameraTransform>();
		follow.EndPos = new Vector3(15f, 0f, 0f);
		follow.MoveY = true;
		follow.Player = body.transform;

		GameObject light = new GameObject("Light");
		Light = light.AddComponent<SpriteRenderer>();
		light.AddComponent<BackLightAnimator>().Curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

		GameObject saw = new GameObject("Saw");
		saw.AddComponent<RotateT>().Speed = 90f;
		Saw = saw.transform;

		Title = new GameObject("Title");
		// Inactive when built; the tests expect it to be on after the first frame.
		Title.SetActive(false);
		new GameObject("TitleOn").AddComponent<ActivateOnStart>().ActivateObj = Title;
		new GameObject("Screens").AddComponent<Screens>().N = 1;
	}

	static Collider2D Box(GameObject o, float x, float y, float width, float height)
	{
		o.transform.position = new Vector3(x, y, 0f);
		// Centred on the position set just above; Contacts reads only the first Collider2D of each
		// object.
		Collider2D box = o.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	public static string Status()
	{
		string scene = SceneManager.GetActiveScene().name;
		if (Player == null)
		{
			return scene;
		}
		Transform p = Player.transform;
		Vector2 v = Player.GetComponent<Rigidbody2D>().velocity;
		// Host clears the list before OnDrawGizmos each frame, so only the last frame's spheres
		// appear.
		string spheres = string.Join(" ", Gizmos.Spheres.Select(s => $"({s.center.x:0.00}, {s.center.y:0.00}) r{s.radius}"));
		// Facing comes from the sign of localScale.x, and asleep is whether canv is active.
		return $"{scene}: player ({p.position.x:0.00}, {p.position.y:0.00}) facing {(p.localScale.x < 0f ? "left" : "right")} velocity ({v.x:0.00}, {v.y:0.00}) asleep {Player.canv.activeSelf}; camera ({View.position.x:0.00}, {View.position.y:0.00}); panel {Panel.color.a:0.00}; sign {Sign.color.a:0.00}; light {Light.color.a:0.00}; saw {Saw.eulerAngles.z:0.0}; title {Title.activeSelf}; gizmos {spheres}";
	}
}
