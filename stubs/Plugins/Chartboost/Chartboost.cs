// Stand-in for the Chartboost plug-in, an ad service: written from its caller; it prints where an
// interstitial would show.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("Chartboost interstitial shown at " + location);
		}
	}
}
