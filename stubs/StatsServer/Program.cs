// Stand-in for the portal's stats API (stats-api.example): starts the stand-in on the port given on the command line.
using System;
using System.Threading;

namespace StatsServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], out port) || port < 0 || port > 65535)
			{
				Console.Error.WriteLine("usage: StatsServer PORT");
				return 1;
			}
			StatsApi.Start(port, Console.Out);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
