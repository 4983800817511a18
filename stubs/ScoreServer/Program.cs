// Stand-in for the score server's host process: ScoreServer --port 8089 --versions versions.xml,
// running until killed.
using System;
using System.IO;
using System.Threading;

public static class Program
{
	public static int Main(string[] args)
	{
		int port = 8089;
		string versions = Path.Combine(AppContext.BaseDirectory, "versions.xml");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port")
				port = int.Parse(args[i + 1]);
			else if (args[i] == "--versions")
				versions = args[i + 1];
			else
			{
				Console.Error.WriteLine("Usage: ScoreServer [--port 8089] [--versions path/to/versions.xml]");
				return 2;
			}
		}
		if (!File.Exists(versions))
			Console.Error.WriteLine("ScoreServer: no versions file " + versions);
		ScoreServer server = new ScoreServer(port, versions);
		server.Start();
		Console.WriteLine("ScoreServer listening on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
