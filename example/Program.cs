// The start: does the host's part on the Unity stand-in. It builds the first scene, loads the
// start screen of the saved stage, then runs the commands read from a file or standard input.
//   dotnet run --project example [--data DIR] [--ads-url URL] [FILE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

static class Program
{
	public const string BlockerName = "AllNotActive";

	const string Help = "commands: tap NAME [X Y] | wait SECONDS | pause | resume | stage N | scene NAME | continue | show | quit";

	static int Main(string[] args)
	{
		string adsUrl = null, file = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) Application.persistentDataPath = args[++i];
			else if (args[i] == "--ads-url" && i + 1 < args.Length) adsUrl = args[++i];
			else if (args[i].StartsWith("-")) { Console.WriteLine("usage: example [--data DIR] [--ads-url URL] [FILE]\n" + Help); return 2; }
			else file = args[i];
		}
		TextReader input = (file != null) ? new StreamReader(file) : Console.In;
		bool echo = file != null || Console.IsInputRedirected;

		Scenes.Register(adsUrl);
		Host.LoadScene("First");
		Host.LoadScene("GameStart");

		for (string line; (line = input.ReadLine()) != null;)
		{
			string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			if (echo) Console.WriteLine("> " + line.Trim());
			string arg = (w.Length > 1) ? w[1].Trim() : "";
			string scene = Application.loadedLevelName;
			List<string> before = View();
			switch (w[0])
			{
				case "tap": Tap(arg); break;
				case "wait": Host.Run(Num(arg)); break;
				case "pause": Host.Pause(true); break;
				case "resume": Host.Pause(false); break;
				case "stage":
					int n = int.Parse(arg);
					PPManager.instance.setPP("ChallengeStgNum", n);
					AppManager.instance.iChallengeStgNum = n;
					Host.LoadScene("GameStart");
					break;
				case "scene": Host.LoadScene(arg); break;
				case "continue":
					// as the title screen would: the saved stage, through Load
					AppManager.instance.iChallengeStgNum = PlayerPrefs.GetInt("ChallengeStgNum", 1);
					AppManager.instance.strLoadScene = "Game";
					AppManager.instance.setMoveScene("Load");
					Host.Frame();
					break;
				case "show": Show(); break;
				case "quit": Host.Quit(); return 0;
				default: Console.WriteLine(Help); break;
			}
			// what changed in the same scene: objects gone (-), new or changed objects and texts (+)
			if (w[0] != "show" && scene == Application.loadedLevelName)
			{
				List<string> after = View(), names = after.ConvertAll(l => l.Split(' ')[2]);
				foreach (string l in before) if (!names.Contains(l.Split(' ')[2])) Console.WriteLine("-" + l);
				foreach (string l in after) if (!before.Contains(l) && !l.EndsWith(" \"\"")) Console.WriteLine("+" + l);
			}
		}
		Host.Quit();
		return 0;
	}

	// NGUI sends OnClick to the front-most collider: the input blocker while it is up, or the Mask
	// (GameManager.goMask) while its collider is on and its depth is above the tapped widget's.
	// "NAME X Y" taps at that screen position.
	static void Tap(string arg)
	{
		string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = a.Length == 3 ? a[0] : arg;
		GameObject go = GameObject.Find(name), mask = GameObject.Find("Mask");
		if (GameObject.Find(BlockerName) != null && name != BlockerName)
			Console.WriteLine("tap " + name + ": caught by " + BlockerName);
		else if (go != null && mask != null && go != mask && mask.GetComponent<BoxCollider>().enabled && Depth(mask) > Depth(go))
			Console.WriteLine("tap " + name + ": caught by Mask");
		else if (!(a.Length == 3 ? Host.Tap(name, new Vector2(Num(a[1]), Num(a[2]))) : Host.Tap(name)))
			Console.WriteLine("tap " + name + ": nothing took it");
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static int Depth(GameObject go)
	{
		UIWidget w = go.GetComponent<UIWidget>();
		return w != null ? w.depth : 0;
	}

	// the hierarchy view: the scene, then each active object with its label, sprite and fill
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (string l in View()) Console.WriteLine(l);
	}

	static List<string> View()
	{
		var lines = new List<string>();
		foreach (GameObject go in Host.ActiveObjects())
		{
			string s = "  " + go.name;
			UILabel l = go.GetComponent<UILabel>();
			if (l != null) s += " \"" + l.text.Replace("\n", "\\n") + "\"";
			UISprite sp = go.GetComponent<UISprite>();
			if (sp != null) s += " [" + sp.spriteName + (sp.fillAmount < 1f ? " " + sp.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + "]";
			lines.Add(s);
		}
		return lines;
	}
}
