/*
 * Checks the client's session with the graphics engine. The connection opened by the shared test
 * setup has the chroma key on air with the green key material. Closing it takes the key and the
 * score bar off air and leaves the engine with no project file. An open with a mismatched version
 * is refused and logged.
 */
using XPression;
using Xunit;

namespace HockeyServer.Tests
{
  //-----------------------------------------------------------------
  public class ConnectTests : ServerTest
  {
    //-----------------------------------------------------------------
    [Fact]
    public void OpenConnectsWithTheKeyOnAndCloseDisconnects()
    {
      Assert.True(Remote.IsOpened(CLIENT_ID));
      Assert.True(Online("ChromaKey"));
      Assert.Same(ProjectMaterial("GreenKey"), Material("ChromaKey", "Key"));

      // The score bar goes on first so the close is seen taking a second scene off, not only the
      // key.
      Remote.BugOn(false);
      xpScene objKeyScene = Scene("ChromaKey"), objBugScene = Scene("Score Bar");
      Assert.True(Remote.Close(CLIENT_ID));
      Assert.False(Remote.IsOpened(CLIENT_ID));
      Assert.False(objKeyScene.IsOnline);
      Assert.False(objBugScene.IsOnline);
      Assert.Equal(string.Empty, new xpEngineClass().ProjectFileName);
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ChromaKeyFollowsTheSetting()
    {
      Remote.ChromaKeyOff();
      Assert.False(Online("ChromaKey"));

      Globals.ChromaKey = "Blue";
      Remote.ChromaKeyOn();
      Assert.True(Online("ChromaKey"));
      Assert.Same(ProjectMaterial("BlueKey"), Material("ChromaKey", "Key"));
      Assert.True(Visible("ChromaKey", "Key"));

      // A setting of None hides the key object instead of choosing a material.
      Globals.ChromaKey = "None";
      Remote.ChromaKeyOn();
      Assert.False(Visible("ChromaKey", "Key"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void OpenWithAnotherVersionIsRefused()
    {
      string strErrMsg = string.Empty;
      string strLog = LogOf(() => Assert.False(Remote.Open(3, "OldClient", ref strErrMsg)));

      Assert.Contains("mismatched", strErrMsg);
      Assert.Contains("ERROR: Connection attempt rejected", strLog);
      Assert.False(Remote.IsOpened("OldClient"));
    }
  }
}
