// The host's part: builds one scene of the game's scripts with blank placeholder art, then runs it
// one second per line of standard input, the line naming the keys held (w s a d space).
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds one scene from the game's scripts and drives it from standard input, one line per
/// simulated second. Main puts components on a player object and on two prefab objects that serve
/// only as sources for copies. It also places a row of trigger zones and markers along +z, using
/// Place and Zone. Each input line sets Input's axes and Jump button, runs up to a second of
/// Scene.Frame calls, and then prints the time, every non-prefab object and the last frame's GUI
/// draws.
/// </summary>
class Program
{
	/// <summary>
	/// 50 frames make each frame 0.02 s, the same step that Rigidbody.AddForce assumes.
	/// </summary>
	const int framesPerSecond = 50;

	static void Main()
	{
		Font font = new Font { name = "font" };
		GameObject player = new GameObject("player") { tag = "Player" };
		player.AddComponent<CharacterController>();
		player.AddComponent<SimpleWalk>();
		Shooting shooting = player.AddComponent<Shooting>();
		RestOfGui rest = player.AddComponent<RestOfGui>();
		rest.myBars = new Texture2D { name = "bars" };
		rest.myDouglasPic = new Texture2D { name = "portrait" };
		rest.myFont = font;
		rest.myText = "Calling Jungle Max";
		Textbox textbox = player.AddComponent<Textbox>();
		textbox.myTextbox = new Texture2D { name = "textbox" };
		textbox.myFont = font;
		textbox.myText = "";
		player.AddComponent<DialogueScript>();
		player.AddComponent<BorderGui>().myBorder = new Texture2D { name = "border" };

		// As a prefab, this object gets no messages or triggers and is left out of Print.
		GameObject projectile = new GameObject("projectile") { prefab = true };
		projectile.AddComponent<Rigidbody>().mass = 0.01f;
		projectile.AddComponent<Collider>();
		projectile.AddComponent<DraculaShot>();
		projectile.AddComponent<autodestroy>();
		shooting.projectile = projectile.transform;

		GameObject dracula = new GameObject("Dracula") { tag = "Dracula", prefab = true };
		dracula.AddComponent<CharacterController>().radius = 1;
		dracula.AddComponent<Renderer>().material.mainTexture = new Texture2D { name = "dracula sheet" };
		dracula.AddComponent<FlyTowardsPlayer>();
		dracula.AddComponent<FaceCamera>();
		dracula.AddComponent<AnimatedTextureUV>();

		Zone<TexboxChange>("caption zone", 40).myNewText = "Strange lights ahead";
		Place("spawn point", 70).AddComponent<SpawnEnemy>().myEnemy = dracula;
		GameObject nest = Place("nest", 110);
		nest.AddComponent<Renderer>();
		EnemySpawnsEnemies spawner = nest.AddComponent<EnemySpawnsEnemies>();
		spawner.myMonster = dracula;
		spawner.mySpawnPos = Place("nest mouth", 105);
		spawner.myEnemyRenderer = nest;
		spawner.myEnemyNormalAnimation = new Texture2D { name = "nest normal" };
		spawner.myEnemyAttackAnimation = new Texture2D { name = "nest attack" };
		// The nest starts with its normal texture, so Print has a texture name for it from the
		// first second.
		nest.renderer.material.mainTexture = spawner.myEnemyNormalAnimation;
		Zone<DescriptionBox>("description zone", 150).myTextBloc = 1;
		Zone<AutoQuit>("ending zone", 400).myNewText = "The end";

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Opposite keys cancel out: the line "w s d" gives Vertical 0 and Horizontal 1.
			Input.axes["Vertical"] = (keys.Contains("w") ? 1 : 0) - (keys.Contains("s") ? 1 : 0);
			Input.axes["Horizontal"] = (keys.Contains("d") ? 1 : 0) - (keys.Contains("a") ? 1 : 0);
			// Buttons are cleared for each line, so Jump is held only through a second whose line
			// names space.
			Input.buttons.Clear();
			if (keys.Contains("space"))
				Input.buttons.Add("Jump");
			// Once the game quits, the remaining frames of that second do not run.
			for (int frame = 0; frame < framesPerSecond && !Application.quitRequested; frame++)
				Scene.Frame(1f / framesPerSecond);
			Print(player);
			if (Application.quitRequested)
			{
				Console.WriteLine("The game quit.");
				return;
			}
		}
	}

	static GameObject Place(string name, float ahead)
	{
		GameObject place = new GameObject(name);
		place.transform.position = new Vector3(0, 0, ahead);
		return place;
	}

	static T Zone<T>(string name, float ahead) where T : MonoBehaviour, new()
	{
		GameObject zone = Place(name, ahead);
		// Scene.Frame sends OnTriggerEnter once when the centres come within the sum of the two
		// radii: with the player's default 0.5, that is 3.5 units.
		zone.AddComponent<Collider>().radius = 3;
		return zone.AddComponent<T>();
	}

	static void Print(GameObject player)
	{
		Console.WriteLine($"t = {Time.time:F1} s");
		foreach (GameObject o in Scene.objects.Where(o => !o.prefab))
		{
			string text = $"  {o.name} [{o.tag}] at {o.transform.position}";
			if (o == player)
				text += $" heading {MathF.Atan2(o.transform.forward.x, o.transform.forward.z) * 180 / MathF.PI:F0} deg";
			if (o.renderer != null)
				text += $", texture {o.renderer.material.mainTexture.name} offset {o.renderer.material.GetTextureOffset("_MainTex")}";
			Console.WriteLine(text);
		}
		// Scene.Frame clears GUI.draws before OnGUI, so only the last frame's draws are listed.
		foreach (GUIDraw draw in GUI.draws)
			Console.WriteLine($"  GUI depth {draw.depth} {draw.rect}: " + (draw.texture != null ? draw.texture.name : $"\"{draw.text}\" in {draw.color}"));
	}
}
