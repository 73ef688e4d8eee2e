// The start command: dotnet run --project player -- [options] [commands file]
using System;
using System.IO;

namespace Player
{
    /// <summary>
    /// Parses the command line into an Options, boots the Host once with console output, then runs
    /// one command per line from the named file, or standard input when none is given, until input
    /// ends or the game quits. An unknown flag or a second file name prints the usage and returns
    /// 2; otherwise it returns 0.
    /// </summary>
    static class Program
    {
        const string Usage = "usage: Player [--save DIR] [--online] [--sponsor] [--ask-permission] [--deny-permission] [--screen WxH] [--device FILE] [--web-server 127.0.0.1:PORT] [commands-file]";

        static int Main(string[] args)
        {
            Options options = new Options();
            string file = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // A flag that takes a value needs a following argument; without one it falls
                    // to the default case and is rejected for starting with "-".
                    case "--save" when i + 1 < args.Length: options.SaveFolder = args[++i]; break;
                    case "--online": options.Online = true; break;
                    case "--sponsor": options.Sponsor = true; break;
                    case "--ask-permission": options.PermissionNeeded = true; break;
                    case "--deny-permission": options.PermissionGranted = false; break;
                    case "--device" when i + 1 < args.Length: options.DeviceFile = args[++i]; break;
                    case "--web-server" when i + 1 < args.Length: options.WebServer = args[++i]; break;
                    case "--screen" when i + 1 < args.Length:
                        // "720x1280" splits on 'x' into width 720 and height 1280.
                        string[] size = args[++i].Split('x');
                        options.ScreenWidth = int.Parse(size[0]);
                        options.ScreenHeight = int.Parse(size[1]);
                        break;
                    default:
                        if (args[i].StartsWith("-") || file != null) { Console.Error.WriteLine(Usage); return 2; }
                        file = args[i];
                        break;
                }
            }
            TextReader input = file == null ? Console.In : new StreamReader(file);
            Host host = Host.Boot(options, Console.Out);
            string line;
            // Quitting is checked before each read, so no line after the quit is run.
            while (!host.QuitRequested && (line = input.ReadLine()) != null)
                host.Run(line);
            if (host.QuitRequested) Console.Out.WriteLine("the game quit");
            return 0;
        }
    }
}
