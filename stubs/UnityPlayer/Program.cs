// Stand-in of the Unity player: command line of the host.
using System;
using System.IO;
using System.Linq;
using UnityPlayer;

var o = new HostOptions();
for (int i = 0; i < args.Length; i++)
{
	string v = i + 1 < args.Length ? args[i + 1] : "";
	switch (args[i])
	{
		case "--scene": o.Scene = v; break;
		case "--frames": o.Frames = int.Parse(v); break;
		case "--input": o.Input = File.ReadAllText(v); break;
		case "--keys": o.Input = v; break;
		case "--gui": o.GuiFrames = v.Split(',').Select(int.Parse).ToArray(); break;
		case "--prefs": o.PrefsPath = v; break;
		case "--seed": o.Seed = int.Parse(v); break;
		case "--screen": var wh = v.Split('x'); o.ScreenW = int.Parse(wh[0]); o.ScreenH = int.Parse(wh[1]); break;
		default: Console.Error.WriteLine("usage: UnityPlayer [--scene S] [--frames N] [--input FILE | --keys \"30 key Return; 90 click 640 300\"] [--gui F,...] [--prefs FILE] [--seed N] [--screen WxH]"); return 2;
	}
	i++;
}
return Host.Run(o).ExitCode;
