/*
 * Checks the per-league data folder. Setting the league makes its folder under LeaguesFolder.
 * Files put in its Logos, Sponsors and Headshots subfolders are then picked up for the score bar,
 * the officials and the hero page. A league logo with no file is logged.
 */
using System.IO;
using Xunit;

namespace HockeyServer.Tests
{
  //-----------------------------------------------------------------
  // The league's data folder and the logos, sponsor logos and headshots found in it
  public class LeagueDataTests : ServerTest
  {
    //-----------------------------------------------------------------
    private static void AddFile(string strFolder, string strFile)
    {
      // Empty files are enough, since the checks look only at whether a file is found.
      Directory.CreateDirectory(strFolder);
      File.WriteAllBytes(Path.Combine(strFolder, strFile), new byte[0]);
    }

    //-----------------------------------------------------------------
    [Fact]
    public void LeagueMakesItsFolderAndItsFilesAreShown()
    {
      Remote.league = "OHL";
      string strLeague = Path.Combine(LeaguesFolder, "OHL");
      Assert.True(Directory.Exists(strLeague));

      AddFile(Path.Combine(strLeague, "Logos"), "LON.png");
      AddFile(Path.Combine(strLeague, "Sponsors"), "Tims.png");
      AddFile(Path.Combine(strLeague, "Headshots", "LON"), "Smith.jpg");

      // Setting the visitor code looks up its logo during the assignment and logs the texture
      // given to the VisitorLogo material.
      string strLog = LogOf(() => Remote.vteam = "LON");
      Assert.Contains("Material 'VisitorLogo' texture = ", strLog);
      Assert.Contains("LON.png", strLog);
      Remote.hteam = "KIT";
      Remote.BugOn(false);
      Assert.True(Visible("Score Bar", "VIS logo"));
      // No KIT file was added, so the home logo is hidden.
      Assert.False(Visible("Score Bar", "HOME logo"));

      Remote.OfficialsSponsorFile = "Tims";
      Remote.OfficialsShowSponsor = true;
      Remote.OfficialsOn("OFFICIALS", List(List("Official=Ann Ref")), false);
      Assert.True(Visible("GameOfficials3Line", "SponsorLogoImg"));

      Remote.HeroOn("LON", "HERO", "", List(List("Player=John Smith", "TeamCode=LON", "Headshot=Smith",
        "Stats0=G", "Value0=20", "Stats1=A", "Value1=15", "Stats2=PTS", "Value2=35", "Stats3=PIM", "Value3=8", "Bullet0=Captain", "Bullet1=")), false);
      Assert.True(Online("26 Single Hero Page"));
      Assert.True(Visible("26 Single Hero Page", "Headshot"));
      Assert.True(Visible("26 Single Hero Page", "Logo"));

      strLog = LogOf(() => Remote.leagueLogo = "CHL");
      Assert.Contains("Unable to locate the logo file 'CHL' for 'OHL'", strLog);
      Directory.Delete(LeaguesFolder, true);
    }
  }
}
