// The engine's part for the game's scripts: builds the scene in code, then runs frames, feeding them
// input from commands read on standard input, one a line, and prints the state after each.
using System;
using System.Globalization;
using System.Linq;
using Chartboost;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Run returns this list for any line it does not accept. NAME is looked up with
	/// GameObject.Find, so it must be a live object, and only objects with a GUITexture (the five
	/// buttons) can be tapped or held.
	/// </summary>
	public const string Commands = "commands: frames N | tap NAME | hold NAME N | key Escape | hit TAG | kill TAG | level N | pref KEY N"
		+ " (buttons: Left Right Aim Escudo Canhao; tags: Bala CaixaDeItem Enemy EnemyDuasArmas EnemyMissel)";

	public static void Main ()
	{
		Load ();
		Console.WriteLine (Commands);
		string line;
		// The loop ends on end of input (ReadLine gives null) or once a frame has called
		// Application.Quit, which sets quitting.
		while (!Application.quitting && (line = Console.ReadLine ()) != null)
			Console.WriteLine (Run (line));
	}

	// The scene, with the names and inspector values that the scripts look for; no frame has run.
	public static void Load ()
	{
		Label ("Vida").gameObject.AddComponent<Vida> ().vida = 3;
		Label ("QuantidadesDeEscudos");
		Label ("QuantidadesDeCanhoes");
		GUIText menu = Label ("MenuGameOver");
		// Starting disabled keeps gameover=False in the state line until something turns the label
		// on.
		menu.enabled = false;
		menu.gameObject.AddComponent<GameOver> ();
		GUIText record = Label ("Record");
		// The Record behaviour is handed the GUIText on its own object, so the state line's record
		// field reads that label.
		record.gameObject.AddComponent<Record> ().Maxcontinimigosmortos = record;
		new GameObject ("AATeste").AddComponent<AATeste> ();

		// The "Player" tag makes State count the body as Player=1, which is how tests see it
		// removed.
		GameObject body = Place ("Player", Vector3.zero, "Player");
		body.AddComponent<Rigidbody> ();
		body.AddComponent<Animation> ();
		PlayerMovimentacao player = body.AddComponent<PlayerMovimentacao> ();
		player.vida = 3;
		player.moveSpeed = 5;
		player.ArmaCooldown = 1;
		player.tirovelocidade = 1000;
		player.tirovelocidade1 = 200;
		player.player = player.myTransform = body.transform;
		// Each button is a 100 x 100 pixel inset from the given corner; Press clicks its centre,
		// e.g. Right at (700, 250) gives the mouse (750, 300).
		player.Left = Button ("Left", 0, 250);
		player.Right = Button ("Right", 700, 250);
		player.Aim = Button ("Aim", 700, 500);
		player.Escudo = Button ("Escudo", 0, 500);
		player.Canhao = Button ("Canhao", 120, 500);
		player.Target = Place ("Target", new Vector3 (0, 0, 5));
		player.ArmaTarget = Place ("ArmaTarget", new Vector3 (0.3f, 1, 1));
		player.ArmaTarget1 = Place ("ArmaTarget1", new Vector3 (0.3f, 1, 0.5f));
		// Prefabs are inactive, so Find, Live and Frame skip them; only their active "(Clone)"
		// copies run and are counted.
		player.tirofogoefeito = Prefab ("Flash");
		// A Rigidbody on the prefab is copied into each clone, so Frame moves the clone by its
		// velocity and a test can read that velocity.
		player.tiro = Prefab ("Bullet", body: true);
		player.tirocapsula = Prefab ("Casing", body: true);
		player.EscudoObj = Prefab ("Shield");
		player.CanhaoObj = Prefab ("Cannon");
		player.TiroSound = body.AddComponent<AudioSource> ();

		Transform mira = Place ("Mira", new Vector3 (0, 0, 20)).transform;
		Transform[] points = { Place ("SpawnPoint", new Vector3 (-5, 0, 20)).transform, Place ("SpawnPoint", new Vector3 (5, 0, 20)).transform };
		Spawner (typeof (SpawnMaster), "Enemy", points, mira);
		Spawner (typeof (SpawnMaster1), "EnemyDuasArmas", points, mira);
		Spawner (typeof (SpawnMaster2), "EnemyMissel", points, mira);
		Spawner (typeof (SpawnItem), "CaixaDeItem", points, mira);
	}

	// A spawner with a small wave, and one live object of its tag for it to see.
	static void Spawner (Type type, string tag, Transform[] points, Transform mira)
	{
		// dynamic lets the same field assignments reach four different spawner types by name; a
		// type lacking one of these fields throws at run time.
		dynamic spawner = new GameObject (type.Name).AddComponent (type);
		spawner.spawnPoints = points;
		// The prefab carries the tag, and Instantiate copies it, so clones count under the same
		// tag as the live object placed below.
		spawner.enemyPrefabs = new[] { Prefab (tag, tag) };
		spawner.amountEnemies = 3;
		spawner.yieldTimeMin = 0.1f;
		spawner.yieldTimeMax = 0.3f;
		spawner.Mira = mira;
		// This live object at z 10 is what "hit" and "kill" find for the tag; the tests expect a
		// wave only after it is gone.
		Place (tag, new Vector3 (0, 0, 10), tag);
	}

	static GameObject Place (string name, Vector3 position, string tag = "Untagged")
	{
		GameObject placed = new GameObject (name) { tag = tag };
		placed.transform.position = position;
		return placed;
	}

	static GameObject Prefab (string name, string tag = "Untagged", bool body = false)
	{
		GameObject prefab = Place (name, Vector3.zero, tag);
		if (body)
			prefab.AddComponent<Rigidbody> ();
		prefab.SetActive (false);
		return prefab;
	}

	static GUIText Label (string name) => new GameObject (name).AddComponent<GUIText> ();

	static GUITexture Button (string name, float x, float y)
	{
		GUITexture button = new GameObject (name).AddComponent<GUITexture> ();
		button.pixelInset = new Rect (x, y, 100, 100);
		return button;
	}

	// One command; returns the state line, or the list of commands when the line is none of them.
	public static string Run (string line)
	{
		// Empty entries are dropped, so extra spaces do not shift the words, and an empty line has
		// zero words.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string name = words.Length > 1 ? words [1] : "";
		// The number is the third word when there are three words, else the second: "frames 10"
		// gives 10, "hold Right 40" and "pref KEY 40" give 40.
		bool number = int.TryParse (words.Length == 3 ? words [2] : name, out int n);
		GUITexture button = GameObject.Find (name)?.GetComponent<GUITexture> ();
		// The key joins the word count and the first word, e.g. "hold Right 40" gives "3hold". A
		// case whose guard fails falls to default, so bad arguments return the command list.
		switch (words.Length + (words.Length > 0 ? words [0] : "")) {
		case "2frames" when number:
			Frames (n);
			break;
		case "2tap" when button != null:
			Press (button, 1);
			break;
		case "3hold" when button != null && number:
			Press (button, n);
			break;
		case "2key" when Enum.TryParse (name, out KeyCode key):
			// keyUp lasts one frame, since Frame clears it at the end.
			Input.keyUp = key;
			Engine.Frame ();
			break;
		case "2hit":
			// With no live object of the tag, a new one is placed at the origin, named and tagged
			// as the tag, and stays in the scene.
			GameObject other = GameObject.FindGameObjectsWithTag (name).FirstOrDefault () ?? Place (name, Vector3.zero, name);
			// The collision goes in Frame's events slot, after Awake, Start and movement but
			// before Update; with the player gone, nothing is sent.
			Engine.Frame (() => GameObject.Find ("Player")?.SendMessage ("OnCollisionEnter", new Collision (other)));
			break;
		case "2kill":
			foreach (GameObject killed in GameObject.FindGameObjectsWithTag (name))
				UnityEngine.Object.Destroy (killed);
			Engine.Frame ();
			break;
		case "2level" when number:
			Engine.Frame (() => Engine.Live ().ForEach (g => g.SendMessage ("OnLevelWasLoaded", n)));
			break;
		case "3pref" when number:
			// Setting a pref runs no frame, so t and every other field stay as they were.
			PlayerPrefs.SetInt (name, n);
			break;
		default:
			return Commands;
		}
		return State ();
	}

	static void Frames (int n)
	{
		// Zero or a negative count runs no frame.
		for (int i = 0; i < n; i++)
			Engine.Frame ();
	}

	// The mouse goes down on the button's centre and stays down for n frames.
	static void Press (GUITexture button, int n)
	{
		Rect inset = button.pixelInset;
		Input.mousePosition = new Vector3 (inset.x + inset.width / 2, inset.y + inset.height / 2, 0);
		// mouseDown is cleared by the first frame, so a press gives one frame of "down" but n
		// frames of "held".
		Input.mouseDown = Input.mouseHeld = true;
		Frames (n);
		Input.mouseHeld = false;
	}

	/// <summary>
	/// The named label must be live; Find gives null otherwise and .guiText then throws.
	/// </summary>
	static GUIText Text (string name) => GameObject.Find (name).guiText;

	// The state line, then NAME=count for each live kind of object, by tag or by clone name.
	public static string State ()
	{
		// Once the player is destroyed p is null, and each p? field prints as empty, e.g. "vida=".
		PlayerMovimentacao p = GameObject.Find ("Player")?.GetComponent<PlayerMovimentacao> ();
		// Tagged objects count by tag and untagged clones by name; other untagged objects are left
		// out. The kinds come in order of first appearance in the scene.
		var kinds = Engine.Live ().Select (g => g.tag != "Untagged" ? g.tag : g.name.EndsWith ("(Clone)") ? g.name : null)
			.Where (kind => kind != null).GroupBy (kind => kind).Select (kind => kind.Key + "=" + kind.Count ());
		// The invariant culture keeps the decimal point a dot for the tests' parsing. t is frames
		// x 0.02, e.g. 50 frames give t=1.00.
		return string.Create (CultureInfo.InvariantCulture, $"t={Time.time:0.00} x={p?.transform.position.x:0.00} vida={p?.vida} hud={Text ("Vida").text}"
			+ $" escudos={p?.EscudoQuant} canhoes={p?.CanhaoQuant} anim={p?.animation.clip} gameover={Text ("MenuGameOver").enabled}"
			+ $" record={Text ("Record").text} ad={CBBinding.showing} quit={Application.quitting} {string.Join (" ", kinds)}");
	}
}
