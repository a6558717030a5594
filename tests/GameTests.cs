// One test for each thing the game does, then the rules they rest on, through the scene that
// example/ builds and its commands.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Chartboost;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before each one, clearing the static
	/// engine, prefs and ad flags left by the last.
	/// </summary>
	public GameTests ()
	{
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		// Engine.Reset does not touch the ad binding's statics, so they are cleared here.
		CBBinding.initialised = CBBinding.showing = false;
		Program.Load ();
	}

	/// <summary>
	/// The player must still be in the scene; Find gives null once it is destroyed and GetComponent
	/// then throws.
	/// </summary>
	static PlayerMovimentacao Player => GameObject.Find ("Player").GetComponent<PlayerMovimentacao> ();

	// The state line after the last command, as KEY -> value.
	static Dictionary<string, string> Run (params string[] commands)
	{
		// At least one command is needed: with none, the empty line splits to a pair with no value
		// and the index fails.
		string line = "";
		foreach (string command in commands)
			line = Program.Run (command);
		// A rejected command returns the command list, whose words hold no '=', so the lookup of
		// pair [1] throws and the test fails there.
		return line.Split (' ').Select (pair => pair.Split ('=')).ToDictionary (pair => pair [0], pair => pair [1]);
	}

	/// <summary>
	/// State lists only kinds that are live, so a missing kind counts as none.
	/// </summary>
	static int Count (Dictionary<string, string> state, string kind) => state.TryGetValue (kind, out string n) ? int.Parse (n) : 0;

	static float X (Dictionary<string, string> state) => float.Parse (state ["x"], CultureInfo.InvariantCulture);

	[Fact]
	public void AnAdShowsAtLaunchEscapeClosesItAndLevelOneShowsAnother ()
	{
		// The first frame runs Awake and Start of every behaviour.
		Assert.Equal ("True", Run ("frames 1") ["ad"]);
		Dictionary<string, string> state = Run ("key Escape");
		Assert.Equal ("False", state ["ad"]);
		Assert.Equal ("False", state ["quit"]);
		Assert.Equal ("True", Run ("level 1") ["ad"]);
	}

	[Fact]
	public void OtherLevelsShowNoAdAndEscapeWithNoAdQuits ()
	{
		Assert.Equal ("False", Run ("frames 1", "key Escape", "level 2") ["ad"]);
		Assert.Equal ("True", Run ("key Escape") ["quit"]);
	}

	[Fact]
	public void TheRecordLabelShowsTheHighScore ()
	{
		// The pref is set before the first frame, so the value is already stored when the Record
		// behaviour first runs.
		Assert.Equal ("7", Run ("pref HighInimigosMortos 7", "frames 1") ["record"]);
	}

	[Fact]
	public void EitherArrowWalksWithinTenAndReleaseStops ()
	{
		Dictionary<string, string> state = Run ("hold Right 40");
		Assert.True (X (state) > 0);
		// moveSpeed is 5 units a second; the first two frames only find the destination.
		Assert.Equal ("3.70", state ["x"]);
		Assert.Equal ("andarcomarma_Left", state ["anim"]);
		string stopped = Run ("frames 2") ["x"];
		state = Run ("frames 5");
		Assert.Equal (stopped, state ["x"]);
		Assert.Equal ("parado", state ["anim"]);
		state = Run ("hold Left 400");
		// 400 frames are 8 s, at 5 units a second long enough to cover 40 units, so -10 shows a
		// limit on the walk.
		Assert.Equal (-10, X (state));
		Assert.Equal ("andarcomarma_Right", state ["anim"]);
	}

	[Fact]
	public void AimFiresAfterTheWindUpAFlashABulletAlongForwardTheSoundAndASpinningCasing ()
	{
		// tap plus 10 frames is 11 frames with no bullet; the 10 frames after that give the first
		// shot.
		Assert.Equal (0, Count (Run ("tap Aim", "frames 10"), "Bullet(Clone)"));
		Dictionary<string, string> state = Run ("frames 10");
		Assert.Equal (1, Count (state, "Flash(Clone)"));
		Assert.Equal (1, Count (state, "Bullet(Clone)"));
		Assert.Equal (1, Count (state, "Casing(Clone)"));
		Vector3 push = GameObject.Find ("Bullet(Clone)").rigidbody.velocity;
		Assert.True (push.x == 0 && push.y == 0 && push.z > 0);
		Assert.True (Player.TiroSound.isPlaying);
		// The stub keeps rotation as Euler degrees, so the casing's spin reads directly as -120 on
		// x.
		Assert.Equal (-120, GameObject.Find ("Casing(Clone)").transform.rotation.x);
	}

	[Fact]
	public void NoSecondShotUntilTheCooldownIsOver ()
	{
		// The second tap comes 6 frames (0.12 s) after the first, within the 1 s cooldown. The
		// later tap, about 1.3 s after the first, is past it.
		Assert.Equal (1, Count (Run ("tap Aim", "frames 5", "tap Aim", "frames 40"), "Bullet(Clone)"));
		Assert.Equal (2, Count (Run ("frames 20", "tap Aim", "frames 20"), "Bullet(Clone)"));
	}

	[Fact]
	public void TouchingABoxDestroysItAndGivesAShieldOrACannonOnTheLabels ()
	{
		Dictionary<string, string> state = Run ("frames 1", "hit CaixaDeItem");
		Assert.Equal (0, Count (state, "CaixaDeItem"));
		Assert.Equal (1, int.Parse (state ["escudos"]) + int.Parse (state ["canhoes"]));
		// One more frame lets Update copy the counts onto the labels.
		Run ("frames 1");
		Assert.Equal (state ["escudos"], GameObject.Find ("QuantidadesDeEscudos").guiText.text);
		Assert.Equal (state ["canhoes"], GameObject.Find ("QuantidadesDeCanhoes").guiText.text);
	}

	[Fact]
	public void StockStaysAtThreeAndAnEmptyStockPlacesNothing ()
	{
		Dictionary<string, string> state = Run ("tap Escudo", "tap Canhao");
		Assert.Equal (0, Count (state, "Shield(Clone)") + Count (state, "Cannon(Clone)"));
		PlayerMovimentacao player = Player;
		player.EscudoQuant = player.CanhaoQuant = 3;
		state = Run ("hit CaixaDeItem");
		Assert.Equal ("3", state ["escudos"]);
		Assert.Equal ("3", state ["canhoes"]);
	}

	[Fact]
	public void AShieldGoesNearerThanTargetAndACannonFartherFromStock ()
	{
		PlayerMovimentacao player = Player;
		player.EscudoQuant = player.CanhaoQuant = 1;
		Dictionary<string, string> state = Run ("tap Escudo", "tap Canhao");
		Assert.Equal ("0", state ["escudos"]);
		Assert.Equal ("0", state ["canhoes"]);
		// Target sits at z 5, so the shield lands 1 unit nearer and the cannon 2 units farther.
		Assert.Equal (4, GameObject.Find ("Shield(Clone)").transform.position.z);
		Assert.Equal (7, GameObject.Find ("Cannon(Clone)").transform.position.z);
	}

	[Fact]
	public void ABulletCostsALifeEverywhereAndTheHitClipEndsAfterOneSecond ()
	{
		Dictionary<string, string> state = Run ("frames 1", "hit Bala");
		Assert.Equal ("2", state ["vida"]);
		Assert.Equal ("2", state ["hud"]);
		Assert.Equal (2, PlayerPrefs.GetInt ("VIDA"));
		Assert.Equal (2, PlayerPrefs.GetInt ("QuantidadeDeVIDA"));
		// 45 frames are 0.9 s after the hit, and the 10 more reach 1.1 s, which brackets the one
		// second.
		Assert.Equal ("tomartiro_001", Run ("frames 45") ["anim"]);
		Assert.Equal ("parado", Run ("frames 10") ["anim"]);
	}

	[Fact]
	public void AtNoLivesTheDeathClipPlaysTheMenuShowsAndThePlayerGoesOneSecondLater ()
	{
		Dictionary<string, string> state = Run ("hit Bala", "hit Bala", "hit Bala", "frames 5");
		Assert.Equal ("0", state ["hud"]);
		Assert.Equal ("True", state ["gameover"]);
		Assert.Equal ("tomartiro", state ["anim"]);
		// The hits and the 5 frames plus these 40 span 48 frames, 0.96 s, before the one second is
		// up. The next 10 pass it.
		Assert.Equal (1, Count (Run ("frames 40"), "Player"));
		Assert.Equal (0, Count (Run ("frames 10"), "Player"));
	}

	[Fact]
	public void TwoHitsInOneFrameAtOneLifeEndTheGame ()
	{
		// Two single hits take the 3 lives down to 1; the frame below then sends two hits within
		// one frame.
		Run ("hit Bala", "hit Bala");
		GameObject player = Player.gameObject, bala = GameObject.Find ("Bala");
		Engine.Frame (() => {
			player.SendMessage ("OnCollisionEnter", new Collision (bala));
			player.SendMessage ("OnCollisionEnter", new Collision (bala));
		});
		Assert.Equal ("True", Run ("frames 1") ["gameover"]);
	}

	[Fact]
	public void AWaveOfSpacedBoxesComesOnceTheSeenBoxesAreGone ()
	{
		// amountEnemies is 3 with 0.1 to 0.3 s between spawns, so the 100 frames (2 s) hold a full
		// wave.
		Assert.Equal (1, Count (Run ("frames 1", "kill CaixaDeItem", "frames 1"), "CaixaDeItem"));
		Assert.Equal (3, Count (Run ("frames 100"), "CaixaDeItem"));
		// Boxes all gone while a wave still runs start no second wave.
		Assert.Equal (2, Count (Run ("kill CaixaDeItem", "frames 1", "kill CaixaDeItem", "frames 100"), "CaixaDeItem"));
	}

	[Theory]
	[InlineData ("Enemy")]
	[InlineData ("EnemyDuasArmas")]
	[InlineData ("EnemyMissel")]
	public void AWaveAndOneExtraEnemyComeOnceTheSeenGroupIsGone (string tag)
	{
		// Four is the wave of 3 plus one extra.
		Assert.Equal (4, Count (Run ("frames 1", "kill " + tag, "frames 100"), tag));
		// All gone while a wave still runs: only the extra one, no second wave.
		Assert.Equal (3, Count (Run ("kill " + tag, "frames 1", "kill " + tag, "frames 100"), tag));
	}

	[Fact]
	public void NoWaveComesBeforeAGroupWasSeen ()
	{
		string[] tags = { "Enemy", "EnemyDuasArmas", "EnemyMissel", "CaixaDeItem" };
		foreach (string tag in tags)
			GameObject.Find (tag).SetActive (false);
		Dictionary<string, string> state = Run ("frames 100");
		Assert.All (tags, tag => Assert.Equal (0, Count (state, tag)));
	}

	[Fact]
	public void TheLaterSpawnersReadTheModeAndKillsAndPublishTheWaveSize ()
	{
		// The prefs are set before the first frame, so the values are stored before the spawners
		// first run.
		Run ("pref ModoDeJogo 2", "pref inimigosmortos 5", "frames 1");
		foreach (dynamic spawner in new[] { GameObject.Find ("SpawnMaster1").GetComponent (typeof (SpawnMaster1)), GameObject.Find ("SpawnMaster2").GetComponent (typeof (SpawnMaster2)) }) {
			Assert.Equal (2, spawner.GameMode);
			Assert.Equal (5, spawner.inimigosmortos);
		}
		// 3 is the amountEnemies that Program.Load gives each spawner.
		Assert.Equal (3, PlayerPrefs.GetInt ("QuantEnemies"));
	}
}
