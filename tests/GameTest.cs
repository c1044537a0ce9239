using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins clean and drives the example's scenes and commands.
/// </summary>
public abstract class GameTest
{
	static GameTest()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "runner-tests"));
	}

	protected static void Begin(bool vr = false, int levelDone = 0, int money = 0)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("levelDone", levelDone);
		PlayerPrefs.SetInt("money", money);
		OH.rateus = false;
		Host.Start(vr);
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line);
	}

	/// <summary>
	/// What the game logs while the commands run.
	/// </summary>
	protected static string Log(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { Run(lines); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	protected static bool Shown(string path) { return Host.Find(path) != null; }
	protected static string Label(string path) { return Host.Find(path).GetComponent<UILabel>().text; }
	protected static string Sprite(string path) { return Host.Find(path).GetComponent<UISprite>().spriteName; }
	protected static bool Enabled(string path) { return Host.Find(path).GetComponent<UIButton>().isEnabled; }
	protected static float PlayerZ() { return Host.Find("Player").transform.position.z; }

	/// <summary>
	/// Puts the enemy or the obstacle just ahead of the player, who runs into it.
	/// </summary>
	protected static void RunInto(string name)
	{
		Run("move " + name + " 0 0 " + (PlayerZ() + 1.5f), "wait 0.5");
	}

	protected static void PlayLevel(int level)
	{
		OH.oh.playLevel(level);
		Run("wait 0.1");
	}
}
