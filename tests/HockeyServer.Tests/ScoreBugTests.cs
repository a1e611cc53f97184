/*
 * Sets the game state through the Remote properties and checks how the score bar, the big score
 * and the shootout strip show it. The state covered is teams, scores, shots, penalty clocks,
 * period, power-play counts and shootout shots. The penalty clocks decide the strength and the
 * power-play time shown. Counts set in one period are kept apart from those of the next, and the
 * period number becomes ordinal text. Refresh redraws the score bar only while it is on air.
 */
using Xunit;

namespace HockeyServer.Tests
{
  //-----------------------------------------------------------------
  // The game state, the score bug, the big score and the shootout
  public class ScoreBugTests : ServerTest
  {
    //-----------------------------------------------------------------
    [Fact]
    public void BugShowsTheGameUntilItIsTakenOff()
    {
      Remote.vteam = "LON";
      Remote.hteam = "KIT";
      Remote.vscore = 2;
      Remote.hscore = 1;
      Remote.vshots = 14;
      Remote.clockCountUp = true;
      Remote.BugOn(false);

      Assert.True(Online("Score Bar"));
      Assert.Equal("2", Text("Score Bar", "VIS score"));
      Assert.Equal("1", Text("Score Bar", "HOME score"));
      Assert.Equal("14", Text("Score Bar", "VIS num shots"));
      Assert.Equal("LON", Text("Score Bar", "VIS short name"));
      Assert.Equal("KIT", Text("Score Bar", "HOME short name"));
      Assert.Equal("1st", Text("Score Bar", "Period"));
      Assert.Equal("0:00", Text("Score Bar", "Time"));

      Remote.clock = "0:12";
      Remote.hscore = 2;
      Remote.Refresh(false);
      Assert.Equal("0:12", Text("Score Bar", "Time"));
      Assert.Equal("2", Text("Score Bar", "HOME score"));

      // Once the bug is off, Refresh neither brings it back nor writes the new home score of 3, so
      // the scene still holds 2.
      Remote.BugOff();
      Remote.hscore = 3;
      Remote.Refresh(false);
      Assert.False(Online("Score Bar"));
      Assert.Equal("2", Text("Score Bar", "HOME score"));
    }

    //-----------------------------------------------------------------
    [Theory]
    [InlineData(65, 0, 0, 0, "HOME PP Time", "1:05", true)]     // 5 on 4 for the home team
    [InlineData(0, 0, 0, 120, "VIS PP Time", "2:00", true)]     // 5 on 4 for the visitors
    [InlineData(0, 0, 90, 30, "VIS PP Time", "0:30", true)]     // 5 on 3: until the first penalty ends
    [InlineData(100, 0, 50, 0, "Four On Four", "4 ON 4", false)]
    [InlineData(100, 40, 70, 0, "HOME PP Time", "0:40", true)]  // 4 on 3
    [InlineData(30, 40, 50, 60, "Four On Four", "3 ON 3", false)]
    public void BugShowsTheManAdvantageFromThePenaltyClocks(int nVPen1, int nVPen2, int nHPen1, int nHPen2, string strObject, string strText, bool bPP)
    {
      // Each row gives the two visitor and two home penalty clocks in seconds. 65 on the visitor
      // alone gives the home side a 5 on 4 shown as 1:05. 90 and 30 on the home side give a 5 on
      // 3, timed by the shorter clock, 0:30. One penalty a side shows 4 ON 4 and no power play,
      // and two a side shows 3 ON 3.
      Remote.vPen1 = nVPen1;
      Remote.vPen2 = nVPen2;
      Remote.hPen1 = nHPen1;
      Remote.hPen2 = nHPen2;
      Remote.BugOn(false);

      Assert.Equal(strText, Text("Score Bar", strObject));
      Assert.True(Visible("Score Bar", strObject));
      Assert.Equal(bPP, Remote.IsScorebarPPOn());
      Assert.Equal(bPP, Remote.SBPowerPlayOn);
    }

    //-----------------------------------------------------------------
    [Fact]
    public void BugShowsAnEmptyNetThenADelayedPenalty()
    {
      // Refresh hides the empty-net marker once its flag is cleared and shows the delayed-penalty
      // one.
      Remote.vgoalieout = true;
      Remote.BugOn(false);
      Assert.True(Visible("Score Bar", "Empty Net"));
      Assert.False(Visible("Score Bar", "Del Penalty"));

      Remote.vgoalieout = false;
      Remote.hdelayedpenalty = true;
      Remote.Refresh(false);
      Assert.False(Visible("Score Bar", "Empty Net"));
      Assert.True(Visible("Score Bar", "Del Penalty"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void BugShowsTheTeamThatScoredUntilClearGoal()
    {
      // showvgoal plays the visitor's red animation to 10 while the home one stays at 0, and
      // ClearGoal rewinds it.
      Remote.showvgoal = true;
      Remote.vscore = 1;
      Remote.hscore = 1;
      Remote.BugOn(false);
      Assert.Equal(10, Anim("Score Bar", "AnimVISRed").Position);
      Assert.Equal(0, Anim("Score Bar", "AnimHOMERed").Position);

      Remote.ClearGoal();
      Assert.Equal(0, Anim("Score Bar", "AnimVISRed").Position);
    }

    //-----------------------------------------------------------------
    [Fact]
    public void BugShowsThePowerPlayStatsOfTheGame()
    {
      // Counts are per period: 3 chances in period 1 and 1 in period 2 give the home team 4 in all
      // with 1 success, shown as 1/4. vPen1 puts the home side on the power play, and
      // SBPowerPlayAutoShowStats sends the line to Custom Text.
      Remote.hteam = "KIT";
      Remote.SBPowerPlayAutoShowStats = true;
      Remote.hppcount = 3;
      Remote.hppsuccess = 1;
      Remote.periodNum = 2;
      Remote.hppcount = 1;
      Remote.vPen1 = 65;
      Remote.BugOn(false);

      Assert.Equal("KIT 1/4 on PP", Text("Score Bar", "Custom Text"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void PeriodTextFollowsThePeriodAndTheSeason()
    {
      // Period 4 shows OT. In the playoffs, period 5 is 2 OT and the big score spells it 2nd
      // OVERTIME. Period 14 is 14 - 3 = 11, written 11th, not 11st.
      Remote.periodNum = 2;
      Assert.Equal("2nd", Remote.period);
      Remote.periodNum = 3;
      Assert.Equal("3rd", Remote.period);
      Remote.periodNum = 4;
      Assert.Equal("OT", Remote.period);

      Remote.playoffs = true;
      Remote.periodNum = 5;
      Assert.Equal("2 OT", Remote.period);
      Remote.BigScoreOn("SCORE", false);
      Assert.Equal("2nd OVERTIME", Text("Big Score", "Duration"));

      Remote.periodNum = 14;
      Remote.BigScoreRefresh(false);
      Assert.Equal("11th OVERTIME", Text("Big Score", "Duration"));

      // An Intermission period type keeps the period's ordinal, 2nd, with INTERMISSION where
      // PERIOD would be.
      Remote.periodType = "Intermission";
      Remote.periodNum = 2;
      Remote.BigScoreRefresh(false);
      Assert.Equal("2nd INTERMISSION", Text("Big Score", "Duration"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void CountsAreKeptByPeriod()
    {
      // The first values fall in period 1, the rest in period 2. Period 0 asks for the whole game:
      // shots 10 + 8 = 18, chances 3 + 2 = 5, successes 1 + 2 = 3.
      Remote.vscore = 2;
      Remote.vshots = 10;
      Remote.vppcount = 3;
      Remote.vppsuccess = 1;
      Remote.periodNum = 2;
      Remote.vscore = 3;
      Remote.vshots = 8;
      Remote.vppcount = 2;
      Remote.vppsuccess = 2;
      Remote.hshots = 5;

      Assert.Equal(2, Remote.getGoalCount(true, 1));
      Assert.Equal(3, Remote.getGoalCount(true, 2));
      Assert.Equal(3, Remote.getGoalCount(true, 0));
      Assert.Equal(10, Remote.getShotCount(true, 1));
      Assert.Equal(18, Remote.getShotCount(true, 0));
      Assert.Equal(5, Remote.getShotCount(false, 0));
      Assert.Equal(2, Remote.getPPCount(true, 2));
      Assert.Equal(5, Remote.getPPCount(true, 0));
      Assert.Equal(1, Remote.getPPSuccessCount(true, 1));
      Assert.Equal(3, Remote.getPPSuccessCount(true, 0));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void BigScoreShowsTheScoreUntilItIsTakenOff()
    {
      // The title is passed in, the team names and scores come from the game state, and the
      // duration joins the period ordinal with PERIOD.
      Remote.vscore = 3;
      Remote.hscore = 2;
      Remote.BigScoreOn("FINAL", false);

      Assert.True(Online("Big Score"));
      Assert.Equal("FINAL", Text("Big Score", "Title"));
      Assert.Equal("London Knights", Text("Big Score", "VIS city team name"));
      Assert.Equal("Kitchener Rangers", Text("Big Score", "HOME city team name"));
      Assert.Equal("3", Text("Big Score", "VIS score"));
      Assert.Equal("1st PERIOD", Text("Big Score", "Duration"));

      Remote.hscore = 3;
      Remote.BigScoreRefresh(false);
      Assert.Equal("3", Text("Big Score", "Home score"));

      Remote.BigScoreOff();
      Assert.False(Online("Big Score"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ShootoutShowsEachShot()
    {
      // The arguments give the shot number, whether the shooter is home, and whether it scored or
      // missed. GetShootoutResult returns 1 for a goal, -1 for a miss and 0 for a shot not taken.
      Remote.AddShootoutResult(1, false, true, false);
      Remote.AddShootoutResult(1, true, false, true);
      Assert.Equal(1, Remote.GetShootoutResult(1, false));
      Assert.Equal(-1, Remote.GetShootoutResult(1, true));
      Assert.Equal(0, Remote.GetShootoutResult(2, false));
      Assert.True(Remote.HasShootoutResults());

      Remote.BugOn(false);
      Anim("Score Bar", "AnimShootOut").Duration = 10;
      Remote.ShootoutOn(false);
      // Shot 1 fills slot 1 of the V5 and H5 rows: the visitor's YES and the home side's NO show,
      // and slot 2 stays hidden.
      Assert.True(Visible("Score Bar", "V5 YES1"));
      Assert.False(Visible("Score Bar", "V5 NO1"));
      Assert.True(Visible("Score Bar", "H5 NO1"));
      Assert.False(Visible("Score Bar", "H5 YES1"));
      Assert.False(Visible("Score Bar", "V5 YES2"));
      Assert.True(Remote.IsScorebarShootOutOn());
      Assert.True(Remote.IsScorebarPPorShootOutOn());

      // ShootoutOff hides the strip but leaves the score bar on air.
      Remote.ShootoutOff();
      Assert.False(Remote.IsScorebarShootOutOn());
      Assert.True(Online("Score Bar"));

      Remote.ClearShootoutResults();
      Assert.False(Remote.HasShootoutResults());
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ShootoutMovesToTheRoundOfTheLastShot()
    {
      // With 3 shots per round, shot 4 starts round 2, so slot 1 of the V3 row shows its miss and
      // the custom text names SHOOTER 4. Removing shot 4 takes the strip back to round 1. There,
      // slot 1 holds the visitor's goal in shot 1, slot 2 holds the home goal in shot 2, and the
      // shooter text is hidden.
      Remote.ShootoutShotsPerRound = 3;
      Remote.AddShootoutResult(1, false, true, false);
      Remote.AddShootoutResult(2, true, true, false);
      Remote.AddShootoutResult(4, false, false, true);
      Remote.BugOn(false);
      Remote.ShootoutOn(false);

      Assert.True(Visible("Score Bar", "V3 NO1"));
      Assert.False(Visible("Score Bar", "V3 YES1"));
      Assert.Equal("SHOOTER 4", Text("Score Bar", "Custom Text"));
      Assert.True(Visible("Score Bar", "Custom Text"));

      Remote.RemoveShootoutResult(4);
      Remote.ShootoutRefresh(false);
      Assert.Equal(0, Remote.GetShootoutResult(4, false));
      Assert.True(Visible("Score Bar", "V3 YES1"));
      Assert.True(Visible("Score Bar", "H3 YES2"));
      Assert.False(Visible("Score Bar", "Custom Text"));
    }
  }
}
