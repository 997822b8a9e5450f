// Stand-in for the Leadbolt AppTracker plug-in, an ad service: written from its caller. It prints
// what it does; a cached placement is shown and at once closed.
using System;
using System.Collections.Generic;

public static class AppTrackerAndroid
{
	static readonly HashSet<string> cached = new HashSet<string>();

	public static event Action<string> onModuleClosedEvent;

	public static void startSession(string appKey)
	{
		Console.WriteLine("Leadbolt session started: " + appKey);
	}

	public static void loadModuleToCache(string placement)
	{
		cached.Add(placement);
		Console.WriteLine("Leadbolt " + placement + ": cached");
	}

	public static void loadModule(string placement)
	{
		if (!cached.Remove(placement))
		{
			Console.WriteLine("Leadbolt " + placement + ": not cached, nothing shown");
			return;
		}
		Console.WriteLine("Leadbolt " + placement + ": shown");
		Console.WriteLine("Leadbolt " + placement + ": closed");
		if (onModuleClosedEvent != null)
			onModuleClosedEvent(placement);
	}
}
