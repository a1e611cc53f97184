using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using HockeyRemote;
using HockeyServer;
using XPression;
using Xunit;

// One server serves every test, as it serves one client at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HockeyServer.Tests
{
  //-----------------------------------------------------------------
  // The server started as Program starts it, a client connected to it over TCP for each test,
  // and what the XPression stand-in holds afterwards
  public abstract class ServerTest : IDisposable
  {
    protected const string CLIENT_ID = "TestClient";
    protected static readonly string LeaguesFolder = Path.Combine(Path.GetTempPath(), "HockeyServer.Tests", "Leagues") + Path.DirectorySeparatorChar;
    protected static readonly IHockeyRemote Remote;

    static ServerTest()
    {
      Globals.ProjectFile = "HockeyBug.xpf";
      Globals.LeaguesFolder = LeaguesFolder;
      Globals.ChromaKey = "Green";

      TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();

      Program.Listen(nPort);
      Remote = (IHockeyRemote)Activator.GetObject(typeof(IHockeyRemote), "tcp://localhost:" + nPort.ToString() + "/HockeyRemote");
    }

    protected ServerTest()
    {
      string strErrMsg = string.Empty;
      Assert.True(Remote.Open(4, CLIENT_ID, ref strErrMsg), strErrMsg);
    }

    public void Dispose()
    {
      Remote.Close(CLIENT_ID);
    }

    //-----------------------------------------------------------------
    protected static xpScene Scene(string strScene)
    {
      xpScene objScene = null;
      new xpEngineClass().GetSceneByName(strScene, ref objScene, true);
      return objScene;
    }

    //-----------------------------------------------------------------
    protected static xpTextObject Obj(string strScene, string strObject)
    {
      xpBaseObject objBase;
      Scene(strScene).GetObjectByName(strObject, out objBase);
      return (xpTextObject)objBase;
    }

    //-----------------------------------------------------------------
    protected static string Text(string strScene, string strObject)
    {
      return Obj(strScene, strObject).Text;
    }

    //-----------------------------------------------------------------
    protected static bool Visible(string strScene, string strObject)
    {
      return Obj(strScene, strObject).Visible;
    }

    //-----------------------------------------------------------------
    protected static bool Online(string strScene)
    {
      return Scene(strScene).IsOnline;
    }

    //-----------------------------------------------------------------
    // What the server logs while the action runs
    protected static string LogOf(Action action)
    {
      TextWriter console = Console.Out;
      StringWriter log = new StringWriter();
      Console.SetOut(log);
      try
      {
        action();
      }
      finally
      {
        Console.SetOut(console);
      }

      return log.ToString();
    }

    //-----------------------------------------------------------------
    // The "Key=Value" lists that the client sends
    protected static ArrayList List(params object[] arrItems)
    {
      return new ArrayList(arrItems);
    }
  }
}
