// The start: runs the game from MainMenuScene on commands read from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Session session = new Session(args.Contains("--editor"));
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				if (!session.Execute(line))
					break;
			}
		}
	}
}
