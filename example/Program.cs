// The host: does the Unity player's part. It loads the scene, runs its first frame, then reads
// `tap X Y` (screen pixels, y up from the bottom) and `wait S` (seconds) and prints the screen.
using System;
using System.Linq;
using UnityEngine;

Scene.Load();
Engine.Frame();
Print();
string line;
while((line = Console.ReadLine()) != null)
{
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if(w.Length == 3 && w[0] == "tap")
	{
		Scene.Tap(float.Parse(w[1]), float.Parse(w[2]));
	}
	else if(w.Length == 2 && w[0] == "wait")
	{
		Scene.Wait(float.Parse(w[1]));
	}
	else
	{
		Console.WriteLine("type: tap X Y | wait S");
		continue;
	}
	Print();
}

static void Print()
{
	GamePlay play = GamePlay.current;
	string state = typeof(GamePlay).GetFields().First(f => f.Name.StartsWith("STATE_") && (int)f.GetValue(play) == play._state).Name;
	Console.WriteLine($"== {state}, tutorial step {play._stepTutorial}, level {play._Level}, enemies left {MainGame.current._countEnemy}");
	foreach(var l in GUI.labels)
	{
		Console.WriteLine($"label \"{l.text.Replace("\n", "\\n")}\" at {l.rect.x:0},{l.rect.y:0} (GUI, y down) {l.style.normal.textColor.name}");
	}
	foreach(GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
	{
		Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
		tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
		Renderer renderer = g.GetComponent<Renderer>();
		if(text != null)
		{
			Console.WriteLine($"text \"{text.committed.Replace("\n", "\\n")}\" at {p.x:0},{p.y:0} {text.color.name}");
		}
		if(renderer != null)
		{
			Console.WriteLine($"sprite {g.name} at {p.x:0},{p.y:0} {(renderer as SpriteRenderer)?.sprite?.name}{renderer.material.mainTexture?.GetType().Name}");
		}
		if(g.GetComponent<AudioSource>()?.isPlaying == true)
		{
			Console.WriteLine($"sound {g.name}");
		}
	}
}
