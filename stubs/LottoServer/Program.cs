// Stand-in for the game server: the console entry that starts it on 127.0.0.1 with the port given.
using System;
using System.Collections.Generic;
using System.Threading;

namespace LottoServer
{
	/// <summary>
	/// LottoServer.exe PORT [--min-version X] [--rec-version Y] [--maintenance] [--plain-replies] [--accounts FILE] [--account EMAIL:PASSWORD[:NAME]] [--force-draw CODE] [--draw-matches N]
	/// Runs until Ctrl+C or until the process is ended.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] _args)
		{
			int port;
			if (_args.Length < 1 || !int.TryParse(_args[0], out port))
			{
				Console.Error.WriteLine("usage: LottoServer.exe PORT [--min-version X] [--rec-version Y] [--maintenance] [--plain-replies] [--accounts FILE] [--account EMAIL:PASSWORD[:NAME]] [--force-draw CODE] [--draw-matches N]");
				return 2;
			}

			GameServer server = new GameServer();
			List<string[]> accounts = new List<string[]>();
			for (int i = 1; i < _args.Length; i++)
			{
				switch (_args[i])
				{
					case "--min-version":
						server.MinAppVersion = _args[++i];
						break;
					case "--rec-version":
						server.RecAppVersion = _args[++i];
						break;
					case "--maintenance":
						server.IsMaintenanceMode = true;
						break;
					case "--force-draw":
						server.ForceDraw = _args[++i];
						break;
					case "--draw-matches":
						server.DrawMatches = int.Parse(_args[++i]);
						break;
					case "--plain-replies":
						server.ResponseEncryption = false;
						break;
					case "--accounts":
						server.AccountsFile = _args[++i];
						break;
					case "--account":
						accounts.Add(_args[++i].Split(new[] { ':' }, 3));
						break;
					default:
						Console.Error.WriteLine("unknown option " + _args[i]);
						return 2;
				}
			}

			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (_sender, _e) =>
			{
				_e.Cancel = true;
				stop.Set();
			};

			server.Start(port);
			foreach (string[] account in accounts)
			{
				server.AddAccount(account[0], account.Length > 1 ? account[1] : string.Empty, account.Length > 2 ? account[2] : string.Empty);
			}
			Console.WriteLine("LottoServer listening on " + server.BaseURL);
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
