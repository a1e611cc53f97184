/*
 * Drives the on-air graphics through the Remote methods and checks the scenes the engine then
 * shows. It checks which scene is picked from the arguments, the text and visibility of its
 * objects, and the animation or director position it ends at. It also checks that the matching Off
 * call takes the scene off air. Several methods pick among scenes by a type string or a count, and
 * a type they don't know is logged with nothing put on air. ClearAll, FreeAllScenes and animateOff
 * change what later On and Off calls do.
 */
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
      // Each hero is a list of key=value strings. StatsN and ValueN pair up by index into one line
      // written stat - value, and BulletN adds a plain line after the stats. Two heroes pick the
      // double page, the first on the left and the second on the right.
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

      // A hero with fewer stats than the page has lines, and no bullet
      strLog = LogOf(() => Remote.HeroOn("LON", "HERO", "", List(List("Player=John Smith", "Stats0=G", "Value0=20")), false));
      Assert.DoesNotContain("HeroOn failed", strLog);
      Assert.True(Online("26 Single Hero Page"));
      Assert.Equal("G - 20", Text("26 Single Hero Page", "Custom Line 1"));
      Assert.False(Visible("26 Single Hero Page", "Custom Line 2"));
      Assert.False(Visible("26 Single Hero Page", "Custom Line 5"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void PenaltyKillingShowsTheTeamsLogo()
    {
      // The team argument is the visitor's full name here, so the visitor logo goes on the scene;
      // the power-play test passes the home name and gets the home logo.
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
      // The four values fill InfoTxt1 to InfoTxt4 in order, and the log must hold no failure.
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

    //-----------------------------------------------------------------
    [Fact]
    public void OpeningTitleShowsTheTeamsAndRecords()
    {
      // The venue line joins arena and location with ' - '. The visitor record gains brackets,
      // while the home record, passed already bracketed, is left as given rather than bracketed
      // twice.
      Remote.arena = "Budweiser Gardens";
      Remote.location = "London, ON";
      Remote.vteamCity = "London";
      Remote.hteamName = "Rangers";
      Remote.OpeningTitleOn("TONIGHT", "10-5-1", "(8-7-2)", false);

      Assert.True(Online("02 Title Card"));
      Assert.Equal("TONIGHT", Text("02 Title Card", "Title"));
      Assert.Equal("Budweiser Gardens - London, ON", Text("02 Title Card", "Venue and City"));
      Assert.Equal("London", Text("02 Title Card", "VIS city name"));
      Assert.Equal("Rangers", Text("02 Title Card", "HOME team name"));
      Assert.Equal("(10-5-1)", Text("02 Title Card", "VIS record"));
      Assert.Equal("(8-7-2)", Text("02 Title Card", "HOME record"));

      Remote.OpeningTitleOff();
      Assert.False(Online("02 Title Card"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void LocatorShowsTheArena()
    {
      // The locator text comes from the arena property, not from an argument.
      Remote.arena = "Budweiser Gardens";
      Remote.LocatorOn(false);
      Assert.True(Online("10 Locator"));
      Assert.Equal("Budweiser Gardens", Text("10 Locator", "Locator Text"));

      Remote.LocatorOff();
      Assert.False(Online("10 Locator"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void SlateShowsTheBroadcast()
    {
      // The second argument fills the broadcaster object, while the visitor name comes from the
      // game state rather than from the arguments.
      Remote.SlateOn("GAME 12", "TVCogeco", "Dec 10", "7:00 PM", "Truck 3", "Jane Doe", false);
      Assert.True(Online("00 Slate"));
      Assert.Equal("TVCogeco", Text("00 Slate", "Rogers TV"));
      Assert.Equal("London Knights", Text("00 Slate", "VIS team"));
      Assert.Equal("7:00 PM", Text("00 Slate", "Time"));
      Assert.Equal("Jane Doe", Text("00 Slate", "Producer"));

      Remote.SlateOff();
      Assert.False(Online("00 Slate"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void TeamLogosGoOnAirInTheSceneOfTheirType()
    {
      // Type n goes on in the Logo vs Logo scene numbered n + 1, so type 2 uses scene 3 and scene
      // 1 stays off.
      Remote.TeamLogosOn(2, false);
      Assert.True(Online("14 Logo vs Logo 3"));
      Assert.False(Online("12 Logo vs Logo 1"));

      Remote.TeamLogosOff();
      Assert.False(Online("14 Logo vs Logo 3"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void UnknownTypesAreLoggedAndNothingGoesOnAir()
    {
      // The three calls share one log capture. TeamsLogoOn reports type 7 as Unknown Scene Type 8,
      // that is 7 + 1. The two type strings match no scene. The log must hold no text online,
      // which is how the test sees that nothing went on air.
      string strLog = LogOf(() =>
      {
        Remote.TeamLogosOn(7, false);
        Remote.ContestsOn("NHL Trivia", List("Q"), List("A"), false);
        Remote.PromosOn("Stanley Cup", false);
      });

      Assert.Contains("TeamsLogoOn failed. Reason: Unknown Scene Type 8.", strLog);
      Assert.Contains("ContestOn failed. Reason: Unknown type 'NHL Trivia'", strLog);
      Assert.Contains("PromosOn failed. Reason: Unknown type 'Stanley Cup'", strLog);
      Assert.DoesNotContain("online", strLog);
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ComingUpShowsItsTitle()
    {
      Remote.ComingUpsOn("NEXT: THE SECOND PERIOD", false);
      Assert.True(Online("09 Coming Up"));
      Assert.Equal("NEXT: THE SECOND PERIOD", Text("09 Coming Up", "Custom Text"));

      Remote.ComingUpsOff();
      Assert.False(Online("09 Coming Up"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void OfficialsFillThreeOrFourLines()
    {
      // Four officials pick the four-line scene: names fill InfoTxt1 to InfoTxt4 and their types
      // InfoTxt5 to InfoTxt8. An official with no Type, the third here, is shown as Linesman, and
      // the sponsor logo stays hidden unless it is asked for.
      Remote.OfficialsOn("OFFICIALS", List(List("Official=Ann Ref", "Type=Referee"), List("Official=Bo Ref", "Type=Referee"),
        List("Official=Cy Line"), List("Official=Di Line")), false);
      Assert.True(Online("GameOfficials4Line"));
      Assert.Equal("OFFICIALS", Text("GameOfficials4Line", "HeadTitletxt"));
      Assert.Equal("Ann Ref", Text("GameOfficials4Line", "InfoTxt1"));
      Assert.Equal("Referee", Text("GameOfficials4Line", "InfoTxt5"));
      Assert.Equal("Linesman", Text("GameOfficials4Line", "InfoTxt7"));
      Assert.Equal("Di Line", Text("GameOfficials4Line", "InfoTxt4"));
      Assert.False(Visible("GameOfficials4Line", "SponsorLogoImg"));

      Remote.OfficialsOff();
      // Two officials pick the three-line scene. The second official's missing type becomes
      // Linesman in InfoTxt6, and the unused third row and the fourth type object are hidden.
      Remote.OfficialsOn("OFFICIALS", List(List("Official=Ann Ref", "Type=Referee"), List("Official=Cy Line")), false);
      Assert.False(Online("GameOfficials4Line"));
      Assert.True(Online("GameOfficials3Line"));
      Assert.Equal("Linesman", Text("GameOfficials3Line", "InfoTxt6"));
      Assert.False(Visible("GameOfficials3Line", "InfoTxt3"));
      Assert.False(Visible("GameOfficials3Line", "InfoTxt7"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void PlayerNameKeyShowsEachKindOfStats()
    {
      // The Type entry picks the stats group: Goal Scored turns Info 3 into the ordinal 3rd GOAL,
      // Player Stats shows the skater group, Goalie Stats the goalie group and Profile the custom
      // text with Info. Each later call hides the group the previous type showed.
      Remote.PlayerOn("John Smith", "LON", "12", "C", List("Info=3", "Type=Goal Scored"), false);
      Assert.True(Online("06 Player Name Key"));
      Assert.Equal("John Smith", Text("06 Player Name Key", "Player Name"));
      Assert.Equal("3rd GOAL", Text("06 Player Name Key", "Goal Scored text"));
      Assert.True(Visible("06 Player Name Key", "Goal Scored"));
      Assert.False(Visible("06 Player Name Key", "Custom Text"));

      Remote.PlayerOn("John Smith", "LON", "12", "C", List("GP=20", "G=10", "A=5", "PTS=15", "PIM=8", "Type=Player Stats"), false);
      Assert.False(Visible("06 Player Name Key", "Goal Scored"));
      Assert.True(Visible("06 Player Name Key", "Stats 1 Skater"));
      Assert.Equal("10", Text("06 Player Name Key", "Skater Goals"));
      Assert.Equal("PIM", Text("06 Player Name Key", "PIM"));

      Remote.PlayerOn("Tom Goalie", "LON", "30", "G", List("GP=30", "GAA=2.41", "SV%=.915", "Type=Goalie Stats"), false);
      Assert.False(Visible("06 Player Name Key", "Stats 1 Skater"));
      Assert.True(Visible("06 Player Name Key", "Stats 2 Goalie"));
      Assert.Equal(".915", Text("06 Player Name Key", "Goalie SV%"));

      Remote.PlayerOn("John Smith", "LON", "12", "C", List("Info=Team captain", "Type=Profile"), false);
      Assert.True(Visible("06 Player Name Key", "Custom Text"));
      Assert.Equal("Team captain", Text("06 Player Name Key", "Player Custom 1"));

      Remote.PlayerOff();
      Assert.False(Online("06 Player Name Key"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void PlayerOnTheScoreBarShowsAGoalOrAPenalty()
    {
      // For a goal, the line is the team code, the scorer's last name with the goal count in
      // brackets, the assists' last names upper-cased and joined with AND, then the time; AnimInfo
      // ends at 50. A penalty line upper-cases the infraction and hides the goal line.
      Remote.PlayerSBOn("John Smith", "LON", "12", "C",
        List("Info=3", "Time=12:34", "Assist=Bob Jones", "Assist=Tim Brown", "Type=Goal Scored"), false);
      Assert.True(Online("Score Bar"));
      Assert.Equal("LON GOAL - Smith (3) FROM JONES AND BROWN AT 12:34", Text("Score Bar", "Goal Info"));
      Assert.Equal(50, Anim("Score Bar", "AnimInfo").Position);

      Remote.PlayerSBOn("John Smith", "LON", "12", "C", List("Info=Hooking", "Time=5:00", "Type=Penalty"), false);
      Assert.Equal("LON PENALTY - Smith FOR HOOKING AT 5:00", Text("Score Bar", "Penalty Info"));
      Assert.False(Visible("Score Bar", "Goal Info"));

      // The score bar, brought on by PlayerSBOn alone, goes off again with PlayerSBOff.
      Remote.PlayerSBOff();
      Assert.False(Visible("Score Bar", "Penalty Info"));
      Assert.False(Online("Score Bar"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void NamesFillTheKeyForTheirCount()
    {
      // The count of non-empty names picks the single, double or triple host key, and with three
      // names the second fills the centre. NamesOff takes off the name plate and all three keys.
      Remote.NamePlateOn("Wayne", "Gretzky", false);
      Assert.Equal("Gretzky", Text("16 Name Plate Effect", "Last Name"));
      Remote.NamesOn("Ann", "", "", false);
      Assert.Equal("Ann", Text("03 Single Host Key", "Name"));
      Remote.NamesOn("Ann", "Bob", "", false);
      Assert.Equal("Bob", Text("04 Double Host Key", "Right Name"));
      Remote.NamesOn("Ann", "Bob", "Cy", false);
      Assert.Equal("Bob", Text("05 Triple Host Key", "Centre Name"));
      Assert.True(Online("16 Name Plate Effect") && Online("03 Single Host Key") && Online("05 Triple Host Key"));

      Remote.NamesOff();
      Assert.False(Online("16 Name Plate Effect") || Online("03 Single Host Key") || Online("04 Double Host Key") || Online("05 Triple Host Key"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void PeriodStatsFillALineEach()
    {
      Remote.PeriodStatsOn("AFTER 1", "LON", "London", "KIT", "Kitchener",
        List(List("Stats=SHOTS", "Visitor=10", "Home=12"), List("Stats=PP", "Visitor=1/3", "Home=0/2")), false);
      Assert.True(Online("23 Period Summary"));
      Assert.Equal("AFTER 1", Text("23 Period Summary", "Title2"));
      Assert.Equal("SHOTS", Text("23 Period Summary", "Stat Line 1"));
      Assert.Equal("1/3", Text("23 Period Summary", "Stat Line 8"));
      Assert.Equal("0/2", Text("23 Period Summary", "Stat Line 14"));
      Assert.Equal("Kitchener", Text("23 Period Summary", "HOME Team Name"));

      Remote.PeriodStatsOff();
      Assert.False(Online("23 Period Summary"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void GoalsSummaryUsesTheSceneForTheGoalCount()
    {
      // Two visitor goals and none at home pick the 2G scene, while 0 and 0 pick the NO scene. A
      // goal with a Type shows scorer - type, and the home code set in hteam fills Sub Title3. The
      // visitor line joins vteamName, shots and PP with tabs.
      Remote.hteam = "KIT";
      Remote.vteamName = "Knights";
      Remote.GoalsSummaryOn("GOALS", 2, 0, List(
        List("Team=LON", "Time=5:12", "Type=PP", "Scorer=John Smith", "Assists=Jones, Brown"),
        List("Team=LON", "Time=15:40", "Scorer=Tim Brown")), List("Shots=25", "PP=1/3"), List("Shots=20"), false);

      Assert.True(Online("20 Scoring Summary 2G"));
      Assert.Equal("John Smith - PP", Text("20 Scoring Summary 2G", "Goalscorer 1"));
      Assert.Equal("Jones, Brown", Text("20 Scoring Summary 2G", "Assists 1"));
      Assert.Equal("15:40", Text("20 Scoring Summary 2G", "Goal time 2"));
      Assert.Equal("KIT", Text("20 Scoring Summary 2G", "Sub Title3"));
      Assert.Equal("Knights\t25\t1/3", Text("20 Scoring Summary 2G", "Away Shots PP"));

      Remote.GoalsSummaryOff();
      Remote.GoalsSummaryOn("GOALS", 0, 0, List(), List(), List(), false);
      Assert.False(Online("20 Scoring Summary 2G"));
      Assert.True(Online("18 Scoring Summary NO"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void LineupsShowOnTheScoreBar()
    {
      // The team code and title lead, then the three names, each gap four spaces. The info
      // animation ends at 10, and LineupsOff rewinds it to 0 and takes the bar off.
      Remote.LineupsOn("LON", "FORWARDS", "Smith", "Jones", "Brown", false);
      Assert.True(Online("Score Bar"));
      Assert.Equal("LON FORWARDS    Smith    Jones    Brown", Text("Score Bar", "Custom Static"));
      Assert.Equal(10, Anim("Score Bar", "AnimInfo").Position);

      Remote.LineupsOff();
      Assert.Equal(0, Anim("Score Bar", "AnimInfo").Position);
      Assert.False(Online("Score Bar"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void StartingGoaliesShowTheChosenStats()
    {
      // The stats string picks the group. GP, GAA, SV% shows Stats 1 from the lists' entries. W,
      // L, OT shows Stats 2 and splits each Record on its dashes, so 20-10-3 gives W 20 and
      // 15-12-1 gives OT 1.
      ArrayList alsVisitor = List("Team=LON", "Name=Tom Goalie", "Num=30", "Record=20-10-3", "Avg=2.50", "SV%=.910", "GP=33");
      ArrayList alsHome = List("Team=KIT", "Name=Sam Keeper", "Num=1", "Record=15-12-1", "Avg=3.01", "SV%=.899", "GP=28");

      Remote.Goalies2HeadOn("GP, GAA, SV%", alsVisitor, alsHome, false);
      Assert.True(Online("17 Starting Goalies Split"));
      Assert.Equal("Tom Goalie", Text("17 Starting Goalies Split", "VIS goalie full name"));
      Assert.Equal("33", Text("17 Starting Goalies Split", "VIS goalie GP"));
      Assert.Equal(".899", Text("17 Starting Goalies Split", "HOME goalie SV%"));
      Assert.False(Visible("17 Starting Goalies Split", "Stats 2"));

      Remote.Goalies2HeadOn("W, L, OT", alsVisitor, alsHome, false);
      Assert.Equal("20", Text("17 Starting Goalies Split", "VIS goalie W"));
      Assert.Equal("1", Text("17 Starting Goalies Split", "HOME goalie OT"));
      Assert.True(Visible("17 Starting Goalies Split", "Stats 2"));
      Assert.False(Visible("17 Starting Goalies Split", "Stats 1"));

      Remote.Goalies2HeadOff();
      Assert.False(Online("17 Starting Goalies Split"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void CoachesGoOnAirAndOff()
    {
      // The split scene's director ends at 60 once on air, even with a home list that holds only a
      // name.
      Remote.Coach2HeadOn(List("Team=LON", "Name=Dale Hunter", "Info=Head Coach"), List("Name=Jay McKee"), false);
      Assert.True(Online("08 Coach Name Split"));
      Assert.Equal(60, Scene("08 Coach Name Split").SceneDirector.Position);

      Remote.CoachOn("LON", "Dale Hunter", "Head Coach", false);
      Assert.Equal("Dale Hunter", Text("07 Coach Name Key", "Coach Full Name"));
      Assert.Equal("Head Coach", Text("07 Coach Name Key", "Custom Text"));

      Remote.Coach2HeadOff();
      Remote.CoachOff();
      Assert.False(Online("08 Coach Name Split") || Online("07 Coach Name Key"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ScratchesListThePlayersAndHighlightSome()
    {
      // Each entry is name|number with an optional third field, and true there shows the highlight
      // of that row, here row 2. Row 3 has no entry and is hidden, and the director ends at 90.
      Remote.ScratchesOn("LONDON", List("John Smith|12", "Bob Jones|7|true"), false);
      Assert.True(Online("ScratchesScene"));
      Assert.Equal("John Smith", Text("ScratchesScene", "PlayerNameTxt1"));
      Assert.Equal("7", Text("ScratchesScene", "PlayerNumberTxt2"));
      Assert.False(Visible("ScratchesScene", "ScratchesLinesGrp3"));
      Assert.False(Visible("ScratchesScene", "HighlightcarrierBImg1"));
      Assert.True(Visible("ScratchesScene", "HighlightcarrierBImg2"));
      Assert.Equal(90, Scene("ScratchesScene").SceneDirector.Position);

      Remote.ScratchesOff();
      Assert.False(Online("ScratchesScene"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void CreditsShowTheirLines()
    {
      Remote.CreditsOn("CREDITS", "Producer: Jane", "Director: Bob", "Graphics: Cy", false);
      Assert.True(Online("33 Credits"));
      Assert.Equal("CREDITS", Text("33 Credits", "Box Title"));
      Assert.Equal("Graphics: Cy", Text("33 Credits", "Custom Line 3"));

      Remote.CreditsOff();
      Assert.False(Online("33 Credits"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void CopyrightShowsItsText()
    {
      Remote.CopyrightOn("(c) 2026 TVCogeco", false);
      Assert.Equal("(c) 2026 TVCogeco", Text("CopyRightScene", "Text1"));
      Assert.True(Online("CopyRightScene"));

      Remote.CopyrightOff();
      Assert.False(Online("CopyRightScene"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ThreeStarsAreRevealedFromTheThird()
    {
      // Empty first and second stars leave only the third to reveal, and the director stops at 90;
      // with all three filled it runs on to 190.
      Remote.ThreeStarsOn("3 STARS", "Tonight", "", "", "", "", "LON", "Tom Goalie", false);
      Assert.Equal("Tom Goalie", Text("24 3 Stars", "Goalscorer 3"));
      Assert.Equal(90, Scene("24 3 Stars").SceneDirector.Position);

      Remote.ThreeStarsOn("3 STARS", "Tonight", "LON", "John Smith", "KIT", "Bob Jones", "LON", "Tom Goalie", false);
      Assert.Equal("John Smith", Text("24 3 Stars", "Goalscorer 1"));
      Assert.Equal("Bob Jones", Text("24 3 Stars", "Goalscorer 2"));
      Assert.Equal(190, Scene("24 3 Stars").SceneDirector.Position);

      Remote.ThreeStarsOff();
      Assert.False(Online("24 3 Stars"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void UpcomingGameShowsTheNextTelecast()
    {
      // The keys map to objects: VisitorTeam to the visitor's city team name, SubTitle to Next
      // Telecast, GameDate to Date and Coverage to Type.
      Remote.UpcomingGamesOn(List("VisitorTeam=Sarnia Sting", "VisitorCode=SAR", "HomeTeam=London Knights", "HomeCode=LON",
        "Title=NEXT GAME", "SubTitle=On TVCogeco", "GameDate=Dec 12", "GameTime=7:00 PM", "Coverage=LIVE"), false);
      Assert.True(Online("25 Upcoming Telecasts"));
      Assert.Equal("Sarnia Sting", Text("25 Upcoming Telecasts", "VIS city team name"));
      Assert.Equal("On TVCogeco", Text("25 Upcoming Telecasts", "Next Telecast"));
      Assert.Equal("Dec 12", Text("25 Upcoming Telecasts", "Date"));
      Assert.Equal("LIVE", Text("25 Upcoming Telecasts", "Type"));

      Remote.UpcomingGamesOff();
      Assert.False(Online("25 Upcoming Telecasts"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ContestsShowAQuestionOrAWinner()
    {
      // OHL Trivia puts the question lines, joined by line breaks, in the question scene. With no
      // answer lines, the question heading shows and the answer heading is hidden. OHL Winner uses
      // the generic scene with the answer in its lower field.
      Remote.ContestsOn("OHL Trivia", List("Who scored", "the most?"), List(), false);
      Assert.True(Online("1_OHL_Trivia_question_PG"));
      Assert.Equal("Who scored\nthe most?", Text("1_OHL_Trivia_question_PG", "QuestionFieldtxt"));
      Assert.True(Visible("1_OHL_Trivia_question_PG", "QuestionHeadtxt"));
      Assert.False(Visible("1_OHL_Trivia_question_PG", "AnswerHeadtxt"));

      Remote.ContestsOn("OHL Winner", List("Our winner"), List("Jane Fan"), false);
      Assert.Equal("Jane Fan", Text("2_OHL_Trivia_generic_PG", "lowertxtfield"));

      Remote.ContestsOff();
      Assert.False(Online("1_OHL_Trivia_question_PG") || Online("2_OHL_Trivia_generic_PG"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void PromoGoesOnAirAndOff()
    {
      // The promo name picks the scene: Memorial Cup L3 goes on in MemCupContestL3rd.
      Remote.PromosOn("Memorial Cup L3", false);
      Assert.True(Online("MemCupContestL3rd"));

      Remote.PromosOff();
      Assert.False(Online("MemCupContestL3rd"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void FullPageListFillsTheLinesOfItsSize()
    {
      // Full picks the full-page scene and Triple the lower box; in each, row n's Line entry fills
      // line n.
      Remote.FullPageListOn("Full", "LEADERS", "Goals", List(List("Line=Smith 20"), List("Line=Jones 18"), List("Line=Brown 15")), false);
      Assert.True(Online("32 Full Page Data"));
      Assert.Equal("Goals", Text("32 Full Page Data", "Sub Title"));
      Assert.Equal("Brown 15", Text("32 Full Page Data", "Custom Text Line 3"));

      Remote.FullPageListOn("Triple", "NOTES", "", List(List("Line=A"), List("Line=B")), false);
      Assert.Equal("NOTES", Text("31 Triple Lower Box", "Box Title"));
      Assert.Equal("B", Text("31 Triple Lower Box", "Custom Line 2"));

      Remote.FullPageListOff();
      Assert.False(Online("32 Full Page Data") || Online("31 Triple Lower Box"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ScoreBarInfoShowsAndHides()
    {
      // SBInfoOff takes the info down while the score bar stays on air.
      Remote.BugOn(false);
      Remote.SBInfoOn(List("Next game Friday"), false);
      Assert.Equal("Next game Friday", Text("Score Bar", "Custom Static"));
      Assert.True(Remote.IsScorebarInfoOn());

      Remote.SBInfoOff();
      Assert.False(Remote.IsScorebarInfoOn());
      Assert.True(Online("Score Bar"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ScoreboardListsThePlayersOfBothTeams()
    {
      // The score arguments fill the left and right scores. Visitor players start at TeameNameTxt1
      // and home players at TeameNameTxt11. Two visitor rows show line group 2 and hide group 3,
      // and the home side, passed with an empty seventh argument, shows no right logo.
      Remote.ScoreboardOn("FINAL", "Game 12", "Dec 10", "London", "LON", "Kitchener", "", "4", "2",
        List(List("Name=John Smith", "G=2", "A=1"), List("Name=Tim Brown", "G=1")), List(List("Name=Bob Jones", "G=1", "A=0")), false);
      Assert.True(Online("ScoreboardScene"));
      Assert.Equal("4", Text("ScoreboardScene", "LeftScoreTxt"));
      Assert.Equal("John Smith", Text("ScoreboardScene", "TeameNameTxt1"));
      Assert.Equal("1", Text("ScoreboardScene", "GPScoreTxt2"));
      Assert.Equal("Bob Jones", Text("ScoreboardScene", "TeameNameTxt11"));
      Assert.True(Visible("ScoreboardScene", "StandingLineGrp2"));
      Assert.False(Visible("ScoreboardScene", "StandingLineGrp3"));
      Assert.False(Visible("ScoreboardScene", "RightTeamLogo"));

      Remote.ScoreboardOff();
      Assert.False(Online("ScoreboardScene"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void ClearAllTakesOffTheScenesItHolds()
    {
      // ClearAll takes off the scenes the server holds, and a Refresh after it does not bring the
      // bug back. Once FreeAllScenes has dropped them, ClearAll no longer reaches the locator,
      // which stays on air.
      Remote.BugOn(false);
      Remote.LocatorOn(false);
      Remote.ClearAll();
      Remote.Refresh(false);
      Assert.False(Online("Score Bar") || Online("10 Locator"));

      Remote.LocatorOn(false);
      Remote.FreeAllScenes();
      Remote.ClearAll();
      Assert.True(Online("10 Locator"));

      // The strips on the score bar bring it back on air after a ClearAll
      Remote.LineupsOn("LON", "FORWARDS", "Smith", "", "", false);
      Remote.ClearAll();
      Remote.LineupsOn("LON", "DEFENCE", "Jones", "", "", false);
      Assert.True(Online("Score Bar"));

      // SBInfoOn likewise brings the bar back after a ClearAll.
      Remote.SBInfoOn(List("Next game Friday"), false);
      Remote.ClearAll();
      Remote.SBInfoOn(List("Next game Friday"), false);
      Assert.True(Online("Score Bar"));
    }

    //-----------------------------------------------------------------
    [Fact]
    public void AnimateOffPlaysTheSceneOut()
    {
      // By default LocatorOff leaves the director at 20. With animateOff set, the Off call plays
      // the scene out to 0 and takes it off air.
      Remote.LocatorOn(false);
      Remote.LocatorOff();
      Assert.Equal(20, Scene("10 Locator").SceneDirector.Position);

      Remote.animateOff = true;
      Remote.LocatorOn(false);
      Remote.LocatorOff();
      Assert.False(Online("10 Locator"));
      Assert.Equal(0, Scene("10 Locator").SceneDirector.Position);
    }
  }
}
