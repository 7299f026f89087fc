/*
 * Drives the whole game through the scene and the stub engine: each test writes a temporary prefs
 * file, loads the scene, runs its first frame, then taps buttons by name or the board by screen
 * point and checks state fields, active objects, labels and sounds. The singletons, _Int.Hack,
 * PlayerPrefs.path and the engine's object list are static and shared, so the tests must run one
 * at a time, as the assembly attribute sets, and each must begin with Start or Scene.Load. Times
 * are frames of 0.05 s.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the scene as the example does and drives it with taps and frames.</summary>
public class GameTests {
	/// <summary>
	/// A saved line under which the tests start past the tutorial: with it the board buttons open
	/// their states, without it they do not.
	/// </summary>
	const string Played = "cc8=1";
	static GamePlay Play => GamePlay.current;

	/// <summary>Starts the game on these saved preferences and runs its first frame.</summary>
	static void Start(params string[] prefs)
	{
		// A fresh temporary file each start, so no saved progress leaks from one test into the
		// next.
		PlayerPrefs.path = Path.GetTempFileName();
		File.WriteAllLines(PlayerPrefs.path, prefs);
		// Static, so a load that set it in an earlier test would otherwise carry over.
		_Int.Hack = false;
		Scene.Load();
		Engine.Frame();
	}

	/// <summary>A saved value with its Ex key.</summary>
	static string Saved(string key, int value) => key + "=" + value + "\n" + key + "Ex=" + (value + _Int.rad);

	static void Tap(string name)
	{
		// Turns the object's world position into screen pixels: IconPause at (2.5, 4.5) gives x =
		// (2.5 + 3) / 6 * 480 = 440 and y = (4.5 + 5) / 10 * 800 = 760.
		Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Scene.Tap(p.x, p.y);
	}

	/// <summary>Moves the enemy to the middle of the board, clear of the buttons, and casts there.</summary>
	static void Hit(GameObject enemy)
	{
		// The screen point 240, 400 maps to world (0, 0), where the enemy now stands.
		enemy.transform.position = new Vector3(0, 0, 0);
		Scene.Tap(240, 400);
	}

	/// <summary>
	/// Only active objects count, so the inactive pool templates never show up.
	/// </summary>
	static List<GameObject> Active(string name) => Engine.objects.Where(g => g.name == name && g.activeInHierarchy).ToList();

	/// <summary>
	/// The texts of the labels drawn in the last frame's OnGUI, in drawing order.
	/// </summary>
	static List<string> Labels => GUI.labels.Select(l => l.text).ToList();

	static void PlayToTheEnd()
	{
		// At most 2000 frames (100 s), so a game that never wins ends the loop instead of hanging.
		for(int i = 0; i < 2000 && Play._state == Play.STATE_GAMEPLAY; i++)
		{
			if(Active("Enemy").Count > 0) Hit(Active("Enemy")[0]);
			else Engine.Frame();
		}
	}

	[Fact]
	public void StartBringsTheFirstWaveDownTheBoard()
	{
		Start();
		Scene.Wait(3);
		List<GameObject> enemies = Active("Enemy");
		// Level 0's first wave has one enemy.
		Assert.Equal(_Define.WaveEnemy[0][0][_Define._NUMBE_ENEMY], enemies.Count);
		// Enemies walk one unit a second from the top, so shortly after spawning they are still
		// between y 4 and 5.
		Assert.All(enemies, e => Assert.InRange(e.transform.position.y, 4f, 5f));
	}

	[Fact]
	public void WavesComeEveryFiveSecondsAndTheBossWaitsEight()
	{
		Start(Played);
		int[] counts = _Define.WaveEnemy[0].Select(w => w[_Define._NUMBE_ENEMY]).ToArray();
		// Level 0's counts are 1, 2, 2, 1. Summing the waits, nothing by 1.9 s, one enemy by 2.3
		// s, three by 7.3 s, five by 12.3 s, and the boss by 20.3 s, 8 s after the third wave.
		// Nothing dies, as enemies stop at the bottom edge.
		foreach(var (seconds, spawned) in new[] { (1.9f, 0), (0.4f, counts[0]), (4.6f, counts[0]), (0.4f, counts[0] + counts[1]), (4.6f, counts[0] + counts[1]), (0.4f, counts.Take(3).Sum()), (7.6f, counts.Take(3).Sum()), (0.4f, counts.Sum()) })
		{
			Scene.Wait(seconds);
			Assert.Equal(spawned, Active("Enemy").Count);
		}
		GameObject boss = Active("Enemy").Single(e => e.transform.position.x == 0);
		// The boss is type 0: Init gives 10 and InitBoss multiplies by 4, giving 40.
		Assert.Equal(40, boss.GetComponent<Enemy>().blood);
	}

	[Fact]
	public void EnemyTypeScalesWithTheLevelPastTheTutorial()
	{
		// Level 1 is a tutorial level and keeps its types; level 3 adds 3 - 2; a level past the
		// table plays a random later layout.
		foreach(var (level, blood) in new[] { (1, 10), (3, 30) })
		{
			// Level 1 wave 0 is type 0, giving 10 + 0 = 10; level 3 wave 0 is type 1, plus 3 - 2
			// makes type 2, giving 10 + 20 = 30.
			Start(Played, Saved("M1", level));
			Scene.Wait(2.1f);
			Assert.All(Active("Enemy"), e => Assert.Equal(blood, e.GetComponent<Enemy>().blood));
		}
		Start(Played, Saved("M1", 9));
		// Bounds are inclusive, and the int Random.Range leaves out its max, so the layout is 2 or
		// 3.
		Assert.InRange(MainGame.current._LevelRandom, _Define._LevelTutorial + 1, _Define.WaveEnemy.Length - 1);
		Scene.Wait(2.1f);
		// Level 9 adds 9 - 2 = 7 to the table's type; layout 2's first wave, type 1, becomes type
		// 8 with blood 90.
		int type = _Define.WaveEnemy[MainGame.current._LevelRandom][0][_Define._TYPE_ENEMY] + 9 - 2;
		Assert.All(Active("Enemy"), e => Assert.Equal(10 + 10 * type, e.GetComponent<Enemy>().blood));
	}

	[Fact]
	public void ElementTapChoosesItsStyleAndOnlyItsMarker()
	{
		Start(Played);
		string[] elements = { "Lua", "Doc", "Loc", "Bang" };
		// Taps in a mixed order; after each exactly one marker is on. The last is Loc, style 2,
		// which the board tap then casts.
		foreach(int style in new[] { 3, 1, 0, 2 })
		{
			Tap(elements[style]);
			Assert.Equal(new[] { 0, 1, 2, 3 }.Select(i => i == style), MainGame.current.ActiveSkillChoose.Select(m => m.activeSelf));
		}
		Scene.Tap(240, 400);
		Assert.Equal(2, Active("Skill")[0].GetComponent<Skill>()._style);
	}

	[Fact]
	public void TapOnTheBoardCastsTheElementAtThatPoint()
	{
		// Level 3, style 1 at skill level 2, and 5 coins.
		Start(Played, Saved("M1", 3), Saved("K1", 2), Saved("C1", 5));
		Tap("Doc");
		Scene.Wait(2.1f);
		GameObject enemy = Active("Enemy")[0];
		Hit(enemy);
		foreach(string name in new[] { "Skill", "Effect" })
		{
			Vector3 p = Active(name).Single().transform.position;
			Assert.Equal((0f, 0f, 0f), (p.x, p.y, p.z));
		}
		Assert.True(Sound.Instance.FXLoop[1].isPlaying);
		Assert.Equal(4, Play._Coin.Get());
		// The level 3 enemy has 30 blood; style 1 at row 2 deals 14, leaving 16. The cast also
		// took the coins from 5 to 4.
		Assert.Equal(30 - _Define.PlayerSkill[1][2][_Define._DameSkill], enemy.GetComponent<Enemy>().blood);
		// Skill hides itself 0.5 s (10 frames) after the cast.
		Scene.Wait(0.5f);
		Assert.Empty(Active("Skill"));
		Sound.Instance.SoundSfx = false;
		Tap("Lua");
		Scene.Tap(240, 400);
		// With effects off, casting style 0 leaves its loop silent.
		Assert.False(Sound.Instance.FXLoop[0].isPlaying);
	}

	[Fact]
	public void KillingTheLastEnemyWinsAndUnlocksTheNextLevel()
	{
		Start(Played);
		PlayToTheEnd();
		Assert.Equal(Play.STATE_WIN, Play._state);
		Assert.Equal(0, MainGame.current._countEnemy);
		// Level 0 has 1 + 2 + 2 + 1 = 6 enemies, one kill each.
		Assert.Equal(_Define.WaveEnemy[0].Sum(w => w[_Define._NUMBE_ENEMY]), Play._CoinKillEnemy.Get());
		Assert.Empty(Active("Enemy"));
		Assert.True(ScreenWin.current._isWin && ScreenWin.current.gameObject.activeSelf);
		Assert.True(Sound.Instance.BG[1].isPlaying);
		// Winning level 0 raises the highest level from 0 to 1, so the reload plays level 1 from
		// the table rather than at random.
		Assert.Equal(1, Play._LevelMax.Get());
		Scene.Load();
		Engine.Frame();
		Assert.Equal(1, Play._Level);
		Assert.Equal(1, MainGame.current._LevelRandom);
	}

	[Fact]
	public void WinningALowerLevelUnlocksNothingAndPlaysNoMusicWhenOff()
	{
		Start(Played, Saved("M1", 2));
		// Plays level 1 while the highest saved level is 2.
		Play._Level = 1;
		Sound.Instance.SoundMusic = false;
		// Zero enemies left makes the next frame a win.
		MainGame.current._countEnemy = 0;
		Engine.Frame();
		Assert.Equal(Play.STATE_WIN, Play._state);
		Assert.Equal(2, Play._LevelMax.Get());
		Assert.Equal(2, PlayerPrefs.GetInt("M1"));
		Assert.False(Sound.Instance.BG[1].isPlaying);
	}

	[Fact]
	public void TutorialFollowsTheGuidedTapsOnTheFirstPlayOnly()
	{
		Start();
		// No prefs is a first play, so the tutorial is running.
		Assert.Equal(1, Play._stepTutorial);
		GameObject hint = Active("Text").Single();
		Assert.Equal("Touch screen\n to create Skill", hint.GetComponent<tk2dTextMesh>().committed);
		// The hand starts at y -1.
		Assert.Equal(-1, Play.BanTay.transform.position.y);
		Scene.Tap(240, 400);
		Assert.Equal((2, "Change Skill\n with 4 element"), (Play._stepTutorial, Active("Text")[1].GetComponent<tk2dTextMesh>().committed));
		Assert.Equal(GameObject.Find("Loc").transform.position, Play.BanTay.transform.position);
		Tap("Lua");
		// Tapping Lua, the wrong element, picks it but leaves the step at 2; only Loc moves on.
		Assert.Equal(2, Play._stepTutorial);
		Assert.True(MainGame.current.ActiveSkillChoose[0].activeSelf);
		Tap("Loc");
		Assert.Equal(3, Play._stepTutorial);
		Scene.Tap(240, 400);
		Assert.Equal(4, Play._stepTutorial);
		Assert.Equal(GameObject.Find("button_on").transform.position, Play.BanTay.transform.position);
		Tap("button_on");
		Assert.Equal((5, Play.STATE_UPDATESKILL), (Play._stepTutorial, Play._state));
		// 0.6 s is 12 frames, after which the hand points at IconDoc on the upgrade panel.
		Scene.Wait(0.6f);
		Assert.Equal(GameObject.Find("IconDoc").transform.position, Play.BanTay.transform.position);
		Scene.Load();
		Engine.Frame();
		// The first start counted as played, so the reload skips the tutorial and shows no hint.
		Assert.Equal(101, Play._stepTutorial);
		Assert.Empty(Active("Text"));
	}

	[Fact]
	public void BoardButtonsOpenTheirStatesOnlyOutsideTheTutorial()
	{
		foreach(string name in new[] { "IconPause", "BG_Coin", "button_on", "IconHelp" })
		{
			Start();
			Tap(name);
			// On a first play, with the tutorial at step 1, none of the four buttons leaves the
			// game state.
			Assert.Equal(Play.STATE_GAMEPLAY, Play._state);
		}
		foreach(var (name, state) in new[] { ("IconPause", Play.STATE_PAUSEGAME), ("BG_Coin", Play.STATE_IAP), ("button_on", Play.STATE_UPDATESKILL), ("IconHelp", Play.STATE_HELP) })
		{
			Start(Played);
			Tap(name);
			Assert.Equal(state, Play._state);
			// Of these states only the upgrade state shows its panel, as ChangeState sets.
			Assert.Equal(state == Play.STATE_UPDATESKILL, ScreenUpdateSkill.current.gameObject.activeSelf);
		}
		// Past tutorial step 3 IconHelp goes through.
		Start();
		Play._stepTutorial = 4;
		Tap("IconHelp");
		Assert.Equal(Play.STATE_HELP, Play._state);
	}

	[Fact]
	public void PauseHoldsTheBoardUntilClosed()
	{
		Start(Played);
		Tap("IconPause");
		Assert.True(ScreenPause.current.PauseGame.activeSelf);
		Scene.Wait(3);
		// Screen point 240, 250 is world (0, -1.875), open board; while paused it casts nothing.
		Scene.Tap(240, 250);
		Assert.Equal(Play.STATE_PAUSEGAME, Play._state);
		Assert.Empty(Active("Enemy"));
		Assert.Empty(Active("Skill"));
		Tap("IconClose");
		Assert.False(ScreenPause.current.PauseGame.activeSelf);
		Assert.Equal(Play.STATE_GAMEPLAY, Play._state);
		// The board was held in pause, so the first wave still needs about 2 s after closing.
		Scene.Wait(2.1f);
		Assert.NotEmpty(Active("Enemy"));
	}

	[Fact]
	public void PauseSwitchesMusicAndEffects()
	{
		Start(Played);
		Tap("IconPause");
		Sound.Instance.PlaySoundBG(0);
		tk2dTextMesh music = ScreenPause.current.TextMusic.GetComponent<tk2dTextMesh>(), sfx = ScreenPause.current.TextSfx.GetComponent<tk2dTextMesh>();
		Tap("IconMusic");
		// Off shows white and grey; on shows yellow and green.
		Assert.Equal(("Music : Off", Color.white, Color.grey), (music.committed, music.color, music.color2));
		Assert.False(Sound.Instance.SoundMusic || Sound.Instance.BG[0].isPlaying);
		Tap("IconSfx");
		Assert.Equal(("Sfx : Off", Color.white, Color.grey), (sfx.committed, sfx.color, sfx.color2));
		Tap("IconMusic");
		Assert.Equal(("Music : On", Color.yellow, Color.green), (music.committed, music.color, music.color2));
		// The stub AudioSource stays playing until stopped, so false here means no tap so far
		// played FX[0].
		Assert.False(Sound.Instance.FX[0].isPlaying);
		Tap("IconSfx");
		Assert.Equal(("Sfx : On", Color.yellow, Color.green), (sfx.committed, sfx.color, sfx.color2));
		Assert.True(Sound.Instance.FX[1].isPlaying);
		Tap("IconMusic");
		Tap("IconMusic");
		Assert.True(Sound.Instance.FX[0].isPlaying);
	}

	[Fact]
	public void PauseLinksAndExits()
	{
		StringWriter output = new StringWriter();
		// Captures console output, where Debug.Log and Application.OpenURL write, to check the
		// leaderboard message and the store link.
		System.Console.SetOut(output);
		foreach(var (name, state) in new[] { ("LD", Play.STATE_PAUSEGAME), ("Rating", Play.STATE_PAUSEGAME), ("Exit", Play.STATE_CONFIRMEXIT), ("FreeDiamon", Play.STATE_MYADS) })
		{
			Start(Played);
			Tap("IconPause");
			Tap(name);
			// LD and Rating stay in pause; Exit and FreeDiamon move to their own states.
			Assert.Equal(state, Play._state);
		}
		Assert.Contains("no player is signed in", output.ToString());
		Assert.Contains("https://play.google.com/store/apps/details?id=com.example.defensegame", output.ToString());
	}

	[Fact]
	public void ARSwapsTheMapForTheCameraAndHidesWithoutOne()
	{
		Start(Played);
		MainGame main = MainGame.current;
		GameObject plane = main.plane;
		Tap("AR");
		Assert.Equal((false, true, 0f, true), (main.map.activeSelf, plane.activeSelf, plane.transform.position.z, main.mCamera.isPlaying));
		Assert.Same(main.mCamera, plane.GetComponent<Renderer>().material.mainTexture);
		Assert.Same(main.SprAR[1], GameObject.Find("AR").GetComponent<SpriteRenderer>().sprite);
		Tap("AR");
		Assert.Equal((true, false, -20f, false), (main.map.activeSelf, plane.activeSelf, plane.transform.position.z, main.mCamera.isPlaying));
		Assert.Same(main.SprAR[0], GameObject.Find("AR").GetComponent<SpriteRenderer>().sprite);
		WebCamDevice[] devices = WebCamTexture.devices;
		// With no camera device, the AR button is not found after the start; the device list is
		// static, so it is restored before asserting.
		WebCamTexture.devices = new WebCamDevice[0];
		Start(Played);
		WebCamTexture.devices = devices;
		Assert.Null(GameObject.Find("AR"));
	}

	[Fact]
	public void CountersShowCoinsAndKillsOnTheirIcons()
	{
		Start(Played, Saved("C1", 5));
		// Three labels: the first two show the 5 saved coins, the third shows 0 kills.
		Assert.Equal(new[] { "5", "5", "0" }, Labels);
		Scene.Wait(2.1f);
		Hit(Active("Enemy")[0]);
		Engine.Frame();
		// A level 0 enemy has 10 blood and style 0 deals 10, so one hit kills it: the kills reach
		// 1 and the cast takes the coins to 4.
		Assert.Equal(new[] { "4", "4", "1" }, Labels);
		foreach(var (label, icon) in GUI.labels.Zip(new[] { "BG_Coin", "BG_Diamon", "BG_Blood" }))
		{
			Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(icon).transform.position);
			// Each label is centred on its icon; BG_Coin at (-2.5, 4.5) is at pixel x 40, y 760,
			// so the GUI y, counted down from the top, is 800 - 760 = 40.
			Assert.Equal(p.x, label.rect.x + label.rect.width / 2, 0.01);
			Assert.Equal(Screen.height - p.y, label.rect.y + label.rect.height / 2, 0.01);
		}
	}

	[Fact]
	public void UpgradeLabelsFollowTheTabsStoredLevel()
	{
		// 7, the last row of a style.
		int last = _Define.PlayerSkill[0].Length - 1;
		Start(Played, Saved("K2", 3), Saved("K0", last));
		Tap("button_on");
		ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill = 2;
		Engine.Frame();
		// Skip(3) drops the counter labels. Style 2 at level 3 deals 19 and its next row 22.
		Assert.Equal(new[] { "damge : 19", "next     : 22", "8%Stun enemy 1s" }, Labels.Skip(3));
		// The second label is lower on screen, as GUI y grows downward.
		Assert.True(GUI.labels[4].rect.y > GUI.labels[3].rect.y);
		ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill = 0;
		Engine.Frame();
		// Style 0 at its last row deals 50 and has no next row.
		Assert.Equal(new[] { "damge : 50", "MAX", "12%x5damge" }, Labels.Skip(3));
	}

	[Fact]
	public void SavedValuesLoadBackAtTheNextStart()
	{
		Start();
		Assert.Equal(1, Play._stepTutorial);
		Assert.False(SaveGame.current.IsFirstPlayGame());
		Play._Coin.Set(12);
		Play._LevelMax.Set(2);
		Play._levelSkill[3].Set(4);
		SaveGame.current.SaveCoin();
		SaveGame.current.SaveMaxLevel();
		SaveGame.current.SaveLevelSkill();
		SaveGame.current.SaveItemInt(7, "item");
		Scene.Load();
		Engine.Frame();
		Assert.Equal((12, 2, 4, 0, 7), (Play._Coin.Get(), Play._LevelMax.Get(), Play._levelSkill[3].Get(), Play._levelSkill[0].Get(), SaveGame.current.LoadItemInt("item")));
		// The count goes up once at each start: two starts, 2.
		Assert.Equal(2, SaveGame.current._count);
		Assert.False(_Int.Hack);
	}

	[Fact]
	public void ValueNotMatchingItsExKeyLoadsAsMinusOneUnlessZeroOrFirstCount()
	{
		// Neither Ex key is the value plus rad: C1 loads as -1 and flags Hack, while K1, being 0,
		// still loads as 0.
		Start(Played, "C1=5", "C1Ex=5", "K1=0", "K1Ex=3");
		Assert.Equal((-1, 0), (Play._Coin.Get(), Play._levelSkill[1].Get()));
		Assert.Equal("-1", Labels[0]);
		Assert.True(_Int.Hack);
		// Without the saved line no check is made, so the mismatched-free C1 loads as 5.
		Start("C1=5");
		Assert.Equal(5, Play._Coin.Get());
		Assert.False(_Int.Hack);
	}

	[Fact]
	public void PoolHandsBackInactiveObjectsAndGrowsWhenAllAreUsed()
	{
		Start(Played);
		PoolPlayer pool = PoolPlayer.current;
		GameObject first = pool.GetPoolObject(2);
		// An inactive object comes back again until someone activates it.
		Assert.Same(first, pool.GetPoolObject(2));
		for(int i = 0; i < 5; i++)
		{
			pool.GetPoolObject(2).SetActive(true);
		}
		GameObject grown = pool.GetPoolObject(2);
		// After five are active a sixth is made, so the enemy pool held five; the new one is
		// inactive and keeps the name Enemy.
		Assert.Equal(("Enemy", false, 6), (grown.name, grown.activeSelf, pool._poolPlayer[2].Count));
		first.SetActive(false);
		Assert.Same(first, pool.GetPoolObject(2));
		pool._ShowText("hello", new Vector3(1, 2, 0), 0, 2, 1);
		GameObject text = Active("Text").Single();
		Assert.Equal(("hello", 1f, 2f), (text.GetComponent<tk2dTextMesh>().committed, text.transform.position.x, text.transform.position.y));
		// The text hides after its 1 s; 1.1 s is 22 frames.
		Scene.Wait(1.1f);
		Assert.Empty(Active("Text"));
	}
}
