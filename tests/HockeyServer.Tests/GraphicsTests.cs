using System.Collections;
using Xunit;

namespace HockeyServer.Tests
{
  //-----------------------------------------------------------------
  // The graphics that the client puts on and takes off air
  public class GraphicsTests : ServerTest
  {
    //-----------------------------------------------------------------
    [Fact]
    public void HeroPageShowsTwoHeroesWithHeadshots()
    {
      ArrayList alsHeroes = List(
        List("Player=John Smith", "Num=12", "TeamCode=LON", "Headshot=Smith", "Stats0=G", "Value0=20", "Stats1=A", "Value1=15", "Stats2=PTS", "Value2=35", "Bullet0=Captain"),
        List("Player=Bob Jones", "Num=7", "TeamCode=KIT", "Headshot=Jones", "Stats0=GP", "Value0=30", "Stats1=W", "Value1=18", "Stats2=GAA", "Value2=2.41", "Bullet0=Rookie"));

      string strLog = LogOf(() => Remote.HeroOn("LON", "HOT HANDS", "Tonight", alsHeroes, false));

      Assert.DoesNotContain("HeroOn failed", strLog);
      Assert.True(Online("27 Double Hero Page"));
      Assert.Equal("HOT HANDS", Text("27 Double Hero Page", "Title"));
      Assert.Equal("Tonight", Text("27 Double Hero Page", "Sub Title"));
      Assert.Equal("G - 20", Text("27 Double Hero Page", "Left Line 1"));
      Assert.Equal("GAA - 2.41", Text("27 Double Hero Page", "Right Line 3"));
      Assert.Equal("Rookie", Text("27 Double Hero Page", "Right Line 4"));

      Remote.HeroOff();
      Assert.False(Online("27 Double Hero Page"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void PenaltyKillingShowsTheTeamsLogo()
    {
      Remote.PenaltyKillingOn("PENALTY KILLING", "London Knights", "PK%", "85.2%", "RANK", "4th", false);

      Assert.True(Online("PenaltyKillScene"));
      Assert.Same(ProjectMaterial("VisitorLogo"), Material("PenaltyKillScene", "TeamLogoImg"));
      Assert.Equal("PENALTY KILLING", Text("PenaltyKillScene", "HeadTitletxt"));
      Assert.Equal("85.2%", Text("PenaltyKillScene", "InfoTxt1"));
      Assert.Equal("4th", Text("PenaltyKillScene", "InfoTxt2"));

      Remote.PenaltyKillingOff();
      Assert.False(Online("PenaltyKillScene"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void PowerPlayGoesOnAirWithItsValuesAndOff()
    {
      string strLog = LogOf(() => Remote.PowerPlayOn("Kitchener Rangers", "21.5%", "3rd", "12", "56", false));

      Assert.DoesNotContain("failed", strLog);
      Assert.True(Online("PowerPlayScene"));
      Assert.Same(ProjectMaterial("HomeLogo"), Material("PowerPlayScene", "TeamLogoImg"));
      Assert.Equal("Kitchener Rangers", Text("PowerPlayScene", "HeadTitletxt"));
      Assert.Equal("21.5%", Text("PowerPlayScene", "InfoTxt1"));
      Assert.Equal("3rd", Text("PowerPlayScene", "InfoTxt2"));
      Assert.Equal("12", Text("PowerPlayScene", "InfoTxt3"));
      Assert.Equal("56", Text("PowerPlayScene", "InfoTxt4"));

      Remote.PowerPlayOff();
      Assert.False(Online("PowerPlayScene"));
    }
  }
}
