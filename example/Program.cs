using System;
using System.Linq;
using UnityEngine;

// The host's part: starts in the build index given (1 by default), then reads lines of
// `[frames] Key Key…` with KeyCode names, runs that many frames with those keys held, and prints
// one status line after each.
Level.Start(args.Length > 0 ? int.Parse(args[0]) : 1);
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	bool counted = int.TryParse(words.FirstOrDefault(), out int frames);
	string[] names = words.Skip(counted ? 1 : 0).ToArray();
	string unknown = names.FirstOrDefault(name => !Enum.GetNames<KeyCode>().Contains(name));
	if (unknown != null)
	{
		Console.WriteLine("Unknown key " + unknown + ": line skipped");
		continue;
	}
	KeyCode[] keys = names.Select(Enum.Parse<KeyCode>).ToArray();
	for (int i = 0; i < (counted ? frames : 1); i++)
	{
		Host.Frame(keys);
	}
	Console.WriteLine(Level.Status());
}
