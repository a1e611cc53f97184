/*
 * Base for tests that drive the hockey server through its remoting interface and then inspect the
 * graphics engine. The static constructor sets the server globals, starts the server on a free
 * loopback port and creates one shared proxy. Each test instance opens a client session and resets
 * the game, and Dispose closes that session. The static helpers look up scenes, text objects,
 * materials and animation controllers by name, so tests can check what the server drew. LogOf
 * captures console output, and List builds the argument lists that the client sends.
 */
using System;
using System.Collections;
using System.Diagnostics;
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
    /// <summary>
    /// Naming the folder after the process id keeps concurrent test runs apart, and the trailing
    /// separator lets a file name be appended to it directly.
    /// </summary>
    protected static readonly string LeaguesFolder = Path.Combine(Path.GetTempPath(), "HockeyServer.Tests." + Process.GetCurrentProcess().Id.ToString()) + Path.DirectorySeparatorChar;
    protected static readonly IHockeyRemote Remote;

    static ServerTest()
    {
      // Both globals are set before Program.Listen so the server sees them from its first call.
      Globals.ProjectFile = "HockeyBug.xpf";
      Globals.LeaguesFolder = LeaguesFolder;

      // Port 0 has the OS pick a free port; the listener is stopped again so that Program.Listen
      // can bind the same port.
      TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();

      Program.Listen(nPort);
      // The proxy is built from the port chosen above and is shared by every test through the
      // static field.
      Remote = (IHockeyRemote)Activator.GetObject(typeof(IHockeyRemote), "tcp://localhost:" + nPort.ToString() + "/HockeyRemote");
    }

    protected ServerTest()
    {
      // Reset before each Open, so a key colour left by an earlier test does not carry over.
      Globals.ChromaKey = "Green";
      string strErrMsg = string.Empty;
      // The server fills strErrMsg on failure, and the assertion reports it as the message.
      Assert.True(Remote.Open(4, CLIENT_ID, ref strErrMsg), strErrMsg);
      NewGame();
    }

    public void Dispose()
    {
      Remote.Close(CLIENT_ID);
    }

    //-----------------------------------------------------------------
    // The one XPR keeps the game between clients: each test starts a game of its own
    private static void NewGame()
    {
      Remote.animateOff = false;
      Remote.playoffs = false;
      Remote.periodType = string.Empty;
      Remote.showvgoal = Remote.showhgoal = false;
      // Counting down from 5 to 1 zeroes the stats of every period and leaves periodNum at 1 when
      // the loop ends.
      for (int nPeriod = 5; nPeriod > 0; nPeriod--)
      {
        Remote.periodNum = nPeriod;
        Remote.vscore = Remote.hscore = Remote.vshots = Remote.hshots = 0;
        Remote.vppcount = Remote.hppcount = Remote.vppsuccess = Remote.hppsuccess = 0;
      }

      Remote.vPen1 = Remote.vPen2 = Remote.hPen1 = Remote.hPen2 = 0;
      Remote.vgoalieout = Remote.hgoalieout = Remote.vdelayedpenalty = Remote.hdelayedpenalty = false;
      Remote.SBPowerPlayAutoShowStats = false;
      Remote.OfficialsShowSponsor = false;
      Remote.ShootoutShotsPerRound = 5;
      Remote.ClearShootoutResults();
      Remote.vteamFull = "London Knights";
      Remote.hteamFull = "Kitchener Rangers";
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
      // The cast throws InvalidCastException if the named object exists but is not a text object.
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
    protected static xpMaterial Material(string strScene, string strObject)
    {
      xpMaterial objMaterial;
      Obj(strScene, strObject).GetMaterial(0, out objMaterial);
      return objMaterial;
    }

    //-----------------------------------------------------------------
    protected static xpMaterial ProjectMaterial(string strName)
    {
      xpMaterial objMaterial = null;
      new xpEngineClass().GetMaterialByName(strName, ref objMaterial);
      return objMaterial;
    }

    //-----------------------------------------------------------------
    protected static xpAnimController Anim(string strScene, string strAnim)
    {
      xpAnimController anmCtrlr = null;
      Scene(strScene).GetAnimControllerByName(strAnim, ref anmCtrlr);
      return anmCtrlr;
    }

    //-----------------------------------------------------------------
    // What the server logs while the action runs
    protected static string LogOf(Action action)
    {
      // Only output written through Console.Out is captured; Console.Error is not redirected.
      TextWriter console = Console.Out;
      StringWriter log = new StringWriter();
      Console.SetOut(log);
      try
      {
        action();
      }
      finally
      {
        // Restoring in finally puts the real console back even when the action throws, so later
        // tests still write to it.
        Console.SetOut(console);
      }

      return log.ToString();
    }

    //-----------------------------------------------------------------
    // The "Key=Value" lists that the client sends
    protected static ArrayList List(params object[] arrItems)
    {
      // The items keep their order, e.g. List("a=1", "b=2") gives a two-element list.
      return new ArrayList(arrItems);
    }
  }
}
