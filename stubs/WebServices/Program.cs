// Stand-in of the game's web services: events, global high scores and message of the day, on 127.0.0.1.
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		int port = 8765;
		string data = null;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--data") data = args[++i];
		}
		using (WebServicesServer.Start(port, data))
		{
			Console.WriteLine("WebServices on http://127.0.0.1:" + port + "/ data " + WebServicesServer.DataDir);
			var quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			quit.WaitOne();
		}
	}
}
