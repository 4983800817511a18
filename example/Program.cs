// The example host: plays Unity's part for the game code. Commands come one a line from a file
// given as the argument, or from standard input; "help" lists them.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		TextReader reader = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			if (line == "quit")
				break;
			Host.Execute(line);
		}
	}
}
