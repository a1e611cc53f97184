/*
 * Reads six app settings, keeping the port locally and copying five into Globals. It then
 * registers a TCP remoting channel on that port, serving XPR as one shared instance under the URI
 * HockeyRemote. Finally it logs the address and blocks the main thread forever so the process
 * stays up to answer remote calls.
 */
using System;
using System.Configuration;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using BLSoft;

namespace HockeyServer
{
  //-----------------------------------------------------------------
  public static class Program
  {
    //-----------------------------------------------------------------
    public static void Main(string[] args)
    {
      // A missing or non-numeric Port setting makes int.Parse throw here, so startup stops before
      // any channel opens.
      int nPort = int.Parse(ConfigurationManager.AppSettings["Port"]);
      Globals.ProjectFile = ConfigurationManager.AppSettings["ProjectFile"];
      // Path.Combine returns the second path unchanged when it is rooted, so a LeaguesFolder of
      // C:\Leagues stays C:\Leagues, while Leagues becomes the exe's folder plus Leagues.
      Globals.LeaguesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["LeaguesFolder"]);
      Globals.ChromaKey = ConfigurationManager.AppSettings["ChromaKey"];
      Globals.ShowUIOnConnect = bool.Parse(ConfigurationManager.AppSettings["ShowUIOnConnect"]);
      Globals.AnimateOff = bool.Parse(ConfigurationManager.AppSettings["AnimateOff"]);

      Listen(nPort);
      ErrorLog.Log("HockeyBug Server listening on tcp://localhost:" + nPort.ToString() + "/HockeyRemote");

      // Serve the clients until the process is stopped
      Thread.Sleep(Timeout.Infinite);
    }

    //-----------------------------------------------------------------
    public static void Listen(int nPort)
    {
      ChannelServices.RegisterChannel(new TcpChannel(nPort), false);
      RemotingConfiguration.RegisterWellKnownServiceType(typeof(XPR), "HockeyRemote", WellKnownObjectMode.Singleton);
    }
  }
}
