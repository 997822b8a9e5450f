// Test helper: one run of the game through the host's Session, from a known state, with what it prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun : IDisposable
{
	static Dictionary<FieldInfo, object> constants;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly Session session;

	/// <summary>Starts at the main menu (not yet stepped); the settings are cleared and GameConstants put back.</summary>
	public GameRun()
	{
		Console.SetOut(output);
		session = new Session();
		// GameConstants reads HudCamera on its first use, so it is touched only once a scene is loaded.
		if (constants == null)
			constants = typeof(GameConstants).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));
		foreach (KeyValuePair<FieldInfo, object> c in constants)
			c.Key.SetValue(null, c.Value);
		foreach (string ad in new[] { "bannerView", "interstitial" })
			typeof(AdNetworkScript).GetField(ad, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>Everything printed so far; Take also forgets it.</summary>
	public string Output { get { return output.ToString(); } }

	public string Take()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	public void Run(params string[] commands)
	{
		foreach (string command in commands)
			session.Execute(command);
	}

	/// <summary>Loads a scene directly, as the game does once the level data is set up.</summary>
	public void Load(string scene, int level = 0, int car = 0)
	{
		GameConstants.CurrentLevel = level;
		GameConstants.SelectedCar = car;
		LevelDesignScript.InitializeArray();
		Application.LoadLevel(scene);
	}

	public static T Script<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Single();
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.DoesNotContain("Exception:", Output);
	}
}
