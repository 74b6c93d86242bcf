/*
 * Drives each game script through frames of a small scene and checks what it leaves behind:
 * positions, clones, removals, GUI draws, dialogue text and quit requests. Each test builds
 * objects with Make, Player or Zone, sets Input where a script reads it, advances time with Run,
 * then reads results through Named, Near or component fields. Frame lengths are chosen so that
 * each timer runs out in a known frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each script, each running frames of a small scene through the engine stand-in,
// then the rules those scripts rest on.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new GameTests for every test, so this empties the shared Scene before each
	/// one and no object leaks between tests.
	/// </summary>
	public GameTests() => Scene.Clear();

	/// <summary>
	/// Every frame gets the same length, so elapsed time is seconds × frames; for example,
	/// Run(0.02f, 50) covers one second.
	/// </summary>
	static void Run(float seconds, int frames = 1)
	{
		for (int i = 0; i < frames; i++)
			Scene.Frame(seconds);
	}

	/// <summary>
	/// Objects flagged as prefab serve as templates; their copies show up in Scene under the name
	/// with "(Clone)" appended, which is what Named looks for.
	/// </summary>
	static GameObject Make(string name, float z, string tag = "Untagged", bool prefab = false)
	{
		GameObject made = new GameObject(name) { tag = tag, prefab = prefab };
		made.transform.position = new Vector3(0, 0, z);
		return made;
	}

	// The player as the triggers and the dialogue expect it.
	static GameObject Player(float z = 0)
	{
		// The "Player" tag is what the trigger zones test for; "start" is the caption that
		// TriggersIgnoreAnObjectNotTaggedPlayer expects to survive.
		GameObject player = Make("player", z, "Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<RestOfGui>().myText = "start";
		player.AddComponent<Textbox>();
		player.AddComponent<DialogueScript>();
		return player;
	}

	static T Zone<T>(float z) where T : MonoBehaviour, new()
	{
		GameObject zone = Make("zone", z);
		// A radius of 3 around z 0 puts a player at z 1 inside the zone and one at z 10 or 50
		// outside it.
		zone.AddComponent<Collider>().radius = 3;
		return zone.AddComponent<T>();
	}

	static List<GameObject> Named(string name) => Scene.objects.Where(o => o.name == name).ToList();

	/// <summary>
	/// Allows 0.01 of float error and reports the actual vector when the check fails.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString());

	[Fact]
	public void WalkMovesAlongTheFacingAndTurnsAboutTheVertical()
	{
		GameObject player = Make("player", 0);
		// Starting at height 3 and ending at height 0 shows that the walk also settles the player
		// onto the ground.
		player.transform.position = new Vector3(0, 3, 0);
		player.AddComponent<CharacterController>();
		player.AddComponent<SimpleWalk>();
		Input.axes["Vertical"] = 1;
		Run(0.02f, 50);
		// One second of full forward input ends 25 units along z, so this point carries both the
		// walk speed and the fall.
		Near(new Vector3(0, 0, 25), player.transform.position);
		Input.axes["Vertical"] = 0;
		Input.axes["Horizontal"] = 1;
		Run(0.02f, 50);
		// Turning alone leaves the position where it was; one second of full Horizontal turns the
		// facing by 40 degrees about y.
		Near(new Vector3(0, 0, 25), player.transform.position);
		Near(new Vector3(System.MathF.Sin(40 * System.MathF.PI / 180), 0, System.MathF.Cos(40 * System.MathF.PI / 180)), player.transform.forward);
	}

	[Fact]
	public void ShootingCopiesTheProjectileAtTheShooterAndPushesItForward()
	{
		GameObject projectile = Make("shot", 0, prefab: true);
		projectile.AddComponent<Rigidbody>().mass = 0.5f;
		GameObject shooter = Make("shooter", 2);
		// Turning 90 degrees about y makes the shooter face +x, so the copy's forward and velocity
		// should point along x.
		shooter.transform.Rotate(0, 90, 0);
		shooter.AddComponent<Shooting>().projectile = projectile.transform;
		Input.buttons.Add("Jump");
		Run(0.02f);
		GameObject shot = Assert.Single(Named("shot(Clone)"));
		Near(new Vector3(0, 0, 2), shot.transform.position);
		Near(new Vector3(1, 0, 0), shot.transform.forward);
		// A push of 20 over one 0.02 s frame on a mass of 0.5 gives 20 × 0.02 / 0.5 = 0.8 along x.
		Near(new Vector3(20 * 0.02f / 0.5f, 0, 0), shot.transform.rigidbody.velocity);
	}

	[Fact]
	public void ShootingWaitsItsPeriodBetweenShots()
	{
		GameObject projectile = Make("shot", 0, prefab: true);
		projectile.AddComponent<Rigidbody>();
		Make("shooter", 0).AddComponent<Shooting>().projectile = projectile.transform;
		Input.buttons.Add("Jump");
		// Frames of 0.125 s: the wait of 0.3 s is over in the third, so shots fall in frames 1, 4 and 7.
		Run(0.125f, 8);
		Assert.Equal(3, Named("shot(Clone)").Count);
	}

	[Fact]
	public void ProjectileRemovesADraculaItTouchesAndLeavesAnythingElse()
	{
		GameObject dracula = Make("dracula", 0, "Dracula");
		dracula.AddComponent<Collider>();
		GameObject hit = Make("shot", 0);
		hit.AddComponent<Collider>();
		hit.AddComponent<DraculaShot>();
		// The rock sits with the second shot at z 10; it has no "Dracula" tag, so that shot must
		// leave both alone.
		GameObject rock = Make("rock", 10);
		rock.AddComponent<Collider>();
		GameObject miss = Make("shot", 10);
		miss.AddComponent<Collider>();
		miss.AddComponent<DraculaShot>();
		Run(0.02f);
		// Comparing a GameObject with null is how the test sees that it has been removed.
		Assert.True(dracula == null && hit == null);
		Assert.False(rock == null || miss == null);
	}

	[Fact]
	public void ProjectileIsRemovedHalfASecondAfterItAppeared()
	{
		GameObject shot = Make("shot", 0);
		shot.AddComponent<autodestroy>();
		// After 0.25 s the shot is still there; after the second 0.25 s, 0.5 s in total, it is
		// gone.
		Run(0.25f);
		Assert.False(shot == null);
		Run(0.25f);
		Assert.True(shot == null);
	}

	[Fact]
	public void SpawnPointBecomesOneEnemyWhenThePlayerComesNear()
	{
		GameObject player = Player();
		// At z 41 the point is out of reach of a player at 0; at z 1 the distance is 40, which is
		// within reach.
		GameObject point = Make("point", 41);
		point.AddComponent<SpawnEnemy>().myEnemy = Make("enemy", 0, prefab: true);
		Run(0.02f);
		Assert.Empty(Named("enemy(Clone)"));
		player.transform.position = new Vector3(0, 0, 1);
		Run(0.02f, 3);
		Near(new Vector3(0, 0, 41), Assert.Single(Named("enemy(Clone)")).transform.position);
		// The spawn point removes itself, so it cannot produce a second enemy.
		Assert.True(point == null);
	}

	static EnemySpawnsEnemies Nest()
	{
		Player();
		GameObject nest = Make("nest", 30);
		nest.AddComponent<Renderer>();
		EnemySpawnsEnemies spawner = nest.AddComponent<EnemySpawnsEnemies>();
		spawner.myMonster = Make("monster", 0, prefab: true);
		// The monster should appear at the mouth (z 25), not at the nest (z 30); the player at 0
		// is 30 away.
		spawner.mySpawnPos = Make("mouth", 25);
		spawner.myEnemyRenderer = nest;
		spawner.myEnemyAttackAnimation = new Texture2D { name = "attack" };
		spawner.myEnemyNormalAnimation = new Texture2D { name = "normal" };
		return spawner;
	}

	[Fact]
	public void NestShowsItsAttackAndSpawnsAMonsterWhenThePlayerIsInRange()
	{
		EnemySpawnsEnemies spawner = Nest();
		// Frames of 0.625 s: the wait of one second, counted at 0.8, is over every second frame.
		Run(0.625f);
		// In the first frame the wait is not yet over, and the nest shows its attack texture.
		Assert.Equal("attack", spawner.renderer.material.mainTexture.name);
		Run(0.625f);
		Near(new Vector3(0, 0, 25), Assert.Single(Named("monster(Clone)")).transform.position);
		// In the second frame the monster appears, and the texture goes back to normal.
		Assert.Equal("normal", spawner.renderer.material.mainTexture.name);
	}

	[Fact]
	public void NestSpawnsAgainOnlyOnceItsMonsterIsGone()
	{
		EnemySpawnsEnemies spawner = Nest();
		// Six frames give three chances to spawn, yet only one monster exists while it lives.
		Run(0.625f, 6);
		GameObject monster = Assert.Single(Named("monster(Clone)"));
		Object.Destroy(monster);
		Run(0.625f, 4);
		// NotSame shows that this is a new copy, not the destroyed monster counted again.
		Assert.NotSame(monster, Assert.Single(Named("monster(Clone)")));
	}

	[Fact]
	public void DraculaChasesThePlayerWithinRangeAlongItsFacing()
	{
		Player();
		GameObject near = Make("near", 0);
		// Twenty units from the player is within chasing range; 31 units away at z 31 is not.
		near.transform.position = new Vector3(20, 0, 0);
		GameObject far = Make("far", 31);
		foreach (GameObject dracula in new[] { near, far })
		{
			dracula.AddComponent<CharacterController>();
			dracula.AddComponent<FlyTowardsPlayer>();
		}
		Run(0.02f, 50);
		// One second of chasing brings it from x 20 to x 15, which is 5 units per second, turned
		// to face -x toward the player.
		Near(new Vector3(15, 0, 0), near.transform.position);
		Near(new Vector3(-1, 0, 0), near.transform.forward);
		Near(new Vector3(0, 0, 31), far.transform.position);
	}

	[Fact]
	public void BillboardTurnsAboutTheVerticalToFaceThePlayer()
	{
		GameObject player = Player();
		player.transform.position = new Vector3(10, 5, 10);
		GameObject billboard = Make("billboard", 0);
		billboard.AddComponent<FaceCamera>();
		Run(0.02f);
		// The direction to (10, 5, 10) with its height dropped is (10, 0, 10); normalised, that is
		// about (0.7071, 0, 0.7071).
		Near(new Vector3(0.7071f, 0, 0.7071f), billboard.transform.forward);
		// Up stays (0, 1, 0), so the billboard only turns about y and never tilts toward the
		// player's height of 5.
		Near(new Vector3(0, 1, 0), billboard.transform.TransformDirection(new Vector3(0, 1, 0)));
	}

	[Fact]
	public void SpriteSheetStepsFourFramesAtFivePerSecond()
	{
		GameObject sprite = Make("sprite", 0);
		Material material = sprite.AddComponent<Renderer>().material;
		sprite.AddComponent<AnimatedTextureUV>();
		// After 0.5 s at five frames per second, 2.5 frames have passed, so frame 2 shows and its
		// offset is 2 × 0.25 = 0.5.
		Run(0.25f, 2);
		Assert.Equal(new Vector2(0.5f, 0), material.GetTextureOffset("_MainTex"));
		// A scale of 0.25 by 1 shows one of four columns in a single row.
		Assert.Equal(new Vector2(0.25f, 1), material.GetTextureScale("_MainTex"));
		// After 1 s, 5 frames have passed; 5 mod 4 = 1, so the offset is 0.25.
		Run(0.25f, 2);
		Assert.Equal(new Vector2(0.25f, 0), material.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void BorderCoversTheScreenBehindTheOtherLayers()
	{
		Texture2D border = new Texture2D();
		Make("player", 0).AddComponent<BorderGui>().myBorder = border;
		Run(0.02f);
		// A depth of -1 is the highest used here; the portrait draws at -2 and the dialogue box at
		// -4, so the border lies behind both.
		Assert.Equal(new GUIDraw(-1, new Rect(0, 0, 800, 600), border, null, default, default), Assert.Single(GUI.draws));
	}

	[Fact]
	public void PortraitSitsBottomLeftWithTheCaptionInYellow()
	{
		Texture2D portrait = new Texture2D();
		RestOfGui gui = Make("player", 0).AddComponent<RestOfGui>();
		gui.myDouglasPic = portrait;
		gui.myText = "caption";
		Run(0.02f);
		Assert.Equal(new[] {
			new GUIDraw(-2, new Rect(40, 450, 160, 120), portrait, null, default, default),
			new GUIDraw(-2, new Rect(280, 435, 500, 120), null, "caption", Color.yellow, TextAnchor.MiddleCenter) }, GUI.draws);
	}

	[Fact]
	public void DialogueBoxSpansTheBottomWithItsTextInBlackInFront()
	{
		Texture2D box = new Texture2D();
		Textbox textbox = Make("player", 0).AddComponent<Textbox>();
		textbox.myTextbox = box;
		textbox.myText = "line";
		Run(0.02f);
		Assert.Equal(new[] {
			new GUIDraw(-4, new Rect(0, 465, 800, 165), box, null, default, default),
			new GUIDraw(-4, new Rect(0, 465, 760, 150), null, "line", Color.black, TextAnchor.MiddleCenter) }, GUI.draws);
	}

	[Fact]
	public void RadioShowsEveryLineOfBlocZeroOnlyEveryFiveSeconds()
	{
		GameObject player = Player();
		Textbox textbox = (Textbox)player.GetComponent(typeof(Textbox));
		// At 4.9 s no line has been set yet; the first line comes only once 5 s have passed.
		Run(4.9f);
		Assert.Null(textbox.myText);
		HashSet<string> shown = new HashSet<string>();
		// Four hundred five-second turns give each of the 21 lines a chance to appear, and
		// SetEquals also proves that no line from outside the array is shown.
		for (int turn = 0; turn < 400; turn++)
		{
			Run(5);
			shown.Add(textbox.myText);
		}
		DialogueScript dialogue = (DialogueScript)player.GetComponent(typeof(DialogueScript));
		Assert.Equal(21, dialogue.myStringArray2.Distinct().Count());
		Assert.True(shown.SetEquals(dialogue.myStringArray2));
	}

	[Fact]
	public void RadioPlaysTheNativeLinesInOrderThenQuitsTwoSecondsAfterTheLast()
	{
		GameObject player = Player();
		Textbox textbox = (Textbox)player.GetComponent(typeof(Textbox));
		((DialogueScript)player.GetComponent(typeof(DialogueScript))).myDialogueBloc = 1;
		List<string> shown = new List<string>();
		for (int turn = 0; turn < 8; turn++)
		{
			Run(5);
			shown.Add(textbox.myText);
			Assert.False(Application.quitRequested);
		}
		// The lines are compared exactly as stored, and their order must match.
		Assert.Equal(new[] { "look around", "look at diamond creatures", "look creatures", "talk to natives", "ask natives for gems",
			"lget gems from diamond thing", "make gesture of gems to natives", "quit max" }, shown);
		Run(1.5f);
		Assert.False(Application.quitRequested);
		// The quit comes 2 s after "quit max": not at 1.5 s, but at 2 s.
		Run(0.5f);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void CaptionZoneChangesThePlayersCaptionOnce()
	{
		GameObject player = Player(10);
		TexboxChange zone = Zone<TexboxChange>(0);
		zone.myNewText = "new caption";
		Run(0.02f);
		player.transform.position = new Vector3(0, 0, 1);
		// The first frame, with the player at z 10, is outside the zone; only the step to z 1
		// triggers it.
		Run(0.02f);
		Assert.Equal("new caption", ((RestOfGui)player.GetComponent(typeof(RestOfGui))).myText);
		// The zone removes itself after firing, so it changes the caption only once.
		Assert.True(zone == null);
	}

	[Fact]
	public void DescriptionZoneSwitchesTheBlocAndRestartsTheWaitOnFirstEntryOnly()
	{
		GameObject player = Player(10);
		DialogueScript dialogue = (DialogueScript)player.GetComponent(typeof(DialogueScript));
		Zone<DescriptionBox>(0).myTextBloc = 1;
		Run(4);
		player.transform.position = new Vector3(0, 0, 1);
		Run(0.5f);
		Assert.Equal(1, dialogue.myDialogueBloc);
		// The 4 s counted before entry are dropped; the timer restarts and holds only the entry
		// frame's 0.5.
		Assert.Equal(0.5f, dialogue.myTimer);
		player.transform.position = new Vector3(0, 0, 10);
		Run(0.5f);
		// Setting the bloc back by hand shows whether a second entry would switch it again.
		dialogue.myDialogueBloc = 0;
		player.transform.position = new Vector3(0, 0, 1);
		Run(0.5f);
		Assert.Equal(0, dialogue.myDialogueBloc);
		// Neither happens: the bloc stays 0, and the timer keeps counting, 0.5 + 0.5 + 0.5 = 1.5.
		Assert.Equal(1.5f, dialogue.myTimer);
	}

	[Fact]
	public void EndingZoneSetsTheCaptionAndQuitsThreeSecondsLater()
	{
		GameObject player = Player(10);
		Zone<AutoQuit>(0).myNewText = "the end";
		Run(1);
		player.transform.position = new Vector3(0, 0, 1);
		// The entry frame's 2.5 s counts toward the quit, so one more 0.5 s frame reaches the 3 s.
		Run(2.5f);
		Assert.Equal("the end", ((RestOfGui)player.GetComponent(typeof(RestOfGui))).myText);
		Assert.False(Application.quitRequested);
		Run(0.5f);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void TriggersIgnoreAnObjectNotTaggedPlayer()
	{
		GameObject player = Player(50);
		TexboxChange caption = Zone<TexboxChange>(0);
		caption.myNewText = "changed";
		Zone<DescriptionBox>(0).myTextBloc = 1;
		Zone<AutoQuit>(0).myNewText = "changed";
		// The untagged rock overlaps all three zones for 8 s while the player stays at z 50,
		// outside every zone.
		Make("rock", 0).AddComponent<Collider>();
		Run(4, 2);
		Assert.Equal("start", ((RestOfGui)player.GetComponent(typeof(RestOfGui))).myText);
		Assert.Equal(0, ((DialogueScript)player.GetComponent(typeof(DialogueScript))).myDialogueBloc);
		Assert.False(caption == null || Application.quitRequested);
	}
}
