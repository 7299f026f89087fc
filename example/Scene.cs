/*
 * Builds the game's scene in the stub engine and drives it for the host and the tests. Load wires
 * components, pool templates, buttons and panels into the fields the scripts read. Each
 * AddComponent runs Awake at once, so every static current is set before the first Engine.Frame
 * runs the Start methods. Tap presses the mouse and runs one frame; Wait runs the frames that fit
 * in the given seconds.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the scene that Unity would load, by the names the scripts look for, with blank art, and
/// drives it: a tap runs one frame, a wait runs frames for that many seconds.
/// </summary>
public static class Scene {
	public static void Load()
	{
		// Clears the object list, pending invokes and the clock, so a second Load (as the tests
		// do) starts from nothing and the old objects stop getting frames.
		Engine.NewScene();
		GameObject game = new GameObject("Game");
		game.AddComponent<AllGame>();
		game.AddComponent<SaveGame>();
		Sound sound = game.AddComponent<Sound>();
		sound.BG = Sources("music", 2);
		sound.FX = Sources("sfx", 2);
		sound.FXLoop = Sources("loop", 4);

		PoolPlayer pool = game.AddComponent<PoolPlayer>();
		// The slot is the pool id: 0 Skill, 2 Enemy, 6 Effect, 7 Text. Templates start inactive,
		// so frames and the printed screen skip them.
		pool.Pool = new GameObject[8];
		for(int i = 0; i < 8; i++)
		{
			pool.Pool[i] = new GameObject(new[] { "Skill", "Pool1", "Enemy", "Pool3", "Pool4", "Pool5", "Effect", "Text" }[i]);
			pool.Pool[i].SetActive(false);
		}
		pool.Pool[0].AddComponent<SpriteRenderer>();
		pool.Pool[0].AddComponent<Skill>();
		pool.Pool[2].AddComponent<SpriteRenderer>();
		pool.Pool[2].AddComponent<Enemy>();
		pool.Pool[6].AddComponent<SpriteRenderer>();
		pool.Pool[7].AddComponent<tk2dTextMesh>();
		pool.Pool[7].AddComponent<TextNew>();

		MainGame main = game.AddComponent<MainGame>();
		main.map = Add("map", 0, 0, 1);
		new GameObject("Plane").AddComponent<Renderer>();
		main.SprAR = new[] { new Sprite { name = "ar_off" }, new Sprite { name = "ar_on" } };
		Button("AR", -2.5f, -3.5f).GetComponent<SpriteRenderer>().sprite = main.SprAR[0];
		main.ActiveSkillChoose = new GameObject[4];
		string[] elements = { "Lua", "Doc", "Loc", "Bang" };
		for(int i = 0; i < 4; i++)
		{
			// Four element buttons 1.5 units apart: i = 0 gives -2.25 and i = 3 gives 2.25.
			float x = -2.25f + 1.5f * i;
			// Each marker sits under its element button at z -1 and has no collider, so taps still
			// hit the button.
			main.ActiveSkillChoose[i] = Add("ActiveSkillChoose", x, -4.5f, -1, Button(elements[i], x, -4.5f));
		}
		Button("IconPause", 2.5f, 4.5f);
		Button("button_on", 2.5f, -3.5f);
		Button("IconHelp", 1.5f, 4.5f);
		// Only BG_Coin takes taps; the other two counter icons have no collider.
		Button("BG_Coin", -2.5f, 4.5f).AddComponent<IconInGame>();
		Add("BG_Diamon", -1.5f, 4.5f).AddComponent<IconInGame>();
		Add("BG_Blood", -0.5f, 4.5f).AddComponent<IconInGame>();
		GamePlay play = game.AddComponent<GamePlay>();
		// The hand starts at x -100, off screen.
		play.BanTay = Add("hand", -100, 0, -3);

		ScreenPause pause = game.AddComponent<ScreenPause>();
		pause.PauseGame = Add("PauseGame", 0, 0.5f, -1);
		foreach(var (name, x, y) in new[] { ("IconClose", 2, 3.5f), ("LD", -1.5f, 2), ("Rating", 0, 2), ("IconMusic", -1.5f, 0.5f), ("IconSfx", 1.5f, 0.5f), ("Exit", -1.5f, -1), ("FreeDiamon", 1.5f, -1) })
		{
			// Panel buttons are children of PauseGame, so they hide with it, and at z -2 they come
			// first in Physics2D.OverlapPointNonAlloc.
			Button(name, x, y, pause.PauseGame);
		}
		// The labels start as "On" in yellow and green.
		pause.TextMusic = Text("TextMusic", "Music : On", -1.5f, pause.PauseGame);
		pause.TextSfx = Text("TextSfx", "Sfx : On", 1.5f, pause.PauseGame);

		GameObject upgrade = Add("ScreenUpdateSkill", 0, 0.5f, -1);
		upgrade.AddComponent<ScreenUpdateSkill>();
		foreach(var (name, x, y) in new[] { ("Skill0", -2.25f, 3), ("Skill1", -0.75f, 3), ("Skill2", 0.75f, 3), ("Skill3", 2.25f, 3), ("IconDame", -2.5f, 1), ("IconSpec", -2.5f, -0.5f) })
		{
			Add(name, x, y, -2, upgrade).AddComponent<UpdateSkill>();
		}
		Add("IconDoc", 1.5f, -2.5f, -2, upgrade);
		Add("ScreenWin", 0, 0, -1).AddComponent<ScreenWin>();
	}

	public static void Tap(float x, float y)
	{
		Engine.Press(x, y);
		Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		// Rounds so float division cannot drop a frame: 2.1 s at 0.05 s a frame gives 42 frames,
		// 0.5 s gives 10.
		for(int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
		{
			Engine.Frame();
		}
	}

	/// <summary>
	/// Every object gets a SpriteRenderer, so the host prints it as a sprite.
	/// </summary>
	static GameObject Add(string name, float x, float y, float z = 0, GameObject parent = null)
	{
		GameObject a = new GameObject(name);
		a.transform.position = new Vector3(x, y, z);
		a.transform.parent = parent?.transform;
		a.AddComponent<SpriteRenderer>();
		return a;
	}

	/// <summary>
	/// Board buttons sit at z 0, panel buttons at z -2.
	/// </summary>
	static GameObject Button(string name, float x, float y, GameObject parent = null)
	{
		GameObject a = Add(name, x, y, parent == null ? 0 : -2, parent);
		a.AddComponent<Collider2D>();
		return a;
	}

	static GameObject Text(string name, string text, float x, GameObject parent)
	{
		GameObject a = new GameObject(name);
		a.transform.position = new Vector3(x, -0.2f, -2);
		a.transform.parent = parent.transform;
		tk2dTextMesh mesh = a.AddComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.Commit();
		mesh.color = Color.yellow;
		mesh.color2 = Color.green;
		return a;
	}

	/// <summary>
	/// Names run name plus index, as music0, music1.
	/// </summary>
	static AudioSource[] Sources(string name, int count)
	{
		AudioSource[] sources = new AudioSource[count];
		for(int i = 0; i < count; i++)
		{
			sources[i] = new GameObject(name + i).AddComponent<AudioSource>();
		}
		return sources;
	}
}
