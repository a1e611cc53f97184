/*
 * Defines the contract between the graphics client and the server. Open, Close and IsOpened are
 * keyed by a client ID string. On/Off pairs put each graphic up or take it down,
 * SponsorFile/ShowSponsor property pairs sit beside many graphics, and game-state properties cover
 * teams, scores, clock and penalties. Program registers XPR as a singleton well-known service, so
 * every client's calls land on one shared instance and share whatever state it holds. Each method
 * call and each property get or set is its own network round trip.
 */
using System.Collections;

namespace HockeyRemote
{
  //-----------------------------------------------------------------
  // The remoting interface that the HockeyBug Client calls and the server's XPR implements
  public interface IHockeyRemote
  {
    /// <summary>
    /// strErrMsg is ref so the server can pass text back to the caller, since remoting copies ref
    /// arguments back when the call returns; nVersion and strClientID are all the client sends to
    /// identify itself.
    /// </summary>
    bool Open(int nVersion, string strClientID, ref string strErrMsg);
    /// <summary>
    /// Close and IsOpened name the client by the same kind of string ID that Open takes, the type
    /// that Globals.LstClientIDs holds.
    /// </summary>
    bool Close(string strClientID);
    bool IsOpened(string strClientID);
    void ClearGoal();
    bool IsScorebarInfoOn();
    bool IsScorebarPPOn();
    bool IsScorebarShootOutOn();
    bool IsScorebarPPorShootOutOn();
    void ChromaKeyOn();
    void ChromaKeyOff();
    /// <summary>
    /// Every On method here except ChromaKeyOn ends with bool bWait, as do the three Refresh calls,
    /// while every Off method takes no arguments.
    /// </summary>
    void BugOn(bool bWait);
    void BugOff();
    void Refresh(bool bWait);
    void BigScoreOn(string strTitle, bool bWait);
    void BigScoreOff();
    void BigScoreRefresh(bool bWait);
    void ShootoutOn(bool bWait);
    void ShootoutOff();
    void ShootoutRefresh(bool bWait);
    /// <summary>
    /// Add and Get name a result by shot number and team, but RemoveShootoutResult takes only a
    /// shot number, and GetShootoutResult returns an int rather than the two flags passed in, so
    /// that int's meaning is set by the implementation.
    /// </summary>
    void AddShootoutResult(int nShotNum, bool bIsHomeTeam, bool bScored, bool bStopped);
    int GetShootoutResult(int nShotNum, bool bIsHomeTeam);
    void RemoveShootoutResult(int nShotNum);
    bool HasShootoutResults();
    void ClearShootoutResults();
    int ShootoutShotsPerRound { get; set; }
    void OpeningTitleOn(string strTitle, string strVRecord, string strHRecord, bool bWait);
    void OpeningTitleOff();
    /// <summary>
    /// Sponsor file names and show flags are properties, not On arguments, so a client sets them
    /// with calls separate from the On call that shows the graphic.
    /// </summary>
    string OpeningTitleSponsorFile { get; set; }
    bool OpeningTitleShowSponsor { get; set; }
    void LocatorOn(bool bWait);
    void LocatorOff();
    void SlateOn(string strTitle, string strBroadcaster, string strDate, string strTime, string strTruck, string strProducer, bool bWait);
    void SlateOff();
    void TeamLogosOn(int nSceneType, bool bWait);
    void TeamLogosOff();
    void ComingUpsOn(string strTitle, bool bWait);
    void ComingUpsOff();
    /// <summary>
    /// ArrayList is untyped, so what the elements of alsOfficials and the other list parameters are
    /// is agreed between client and server without compiler checks; over TCP remoting each element
    /// must also be serializable to cross the wire.
    /// </summary>
    void OfficialsOn(string strTitle, ArrayList alsOfficials, bool bWait);
    void OfficialsOff();
    string OfficialsSponsorFile { get; set; }
    bool OfficialsShowSponsor { get; set; }
    void PlayerOn(string strPlayer, string strTeam, string strNum, string strPos, ArrayList alsStats, bool bWait);
    void PlayerOff();
    void PlayerSBOn(string strPlayer, string strTeam, string strNum, string strPos, ArrayList alsStats, bool bWait);
    void PlayerSBOff();
    string PlayerSponsorFile { get; set; }
    bool PlayerShowSponsor { get; set; }
    void HeroOn(string strTeamCode, string strTitle, string strSubTitle, ArrayList alsHeroes, bool bWait);
    void HeroOff();
    void PenaltyKillingOn(string strTitle, string strTeam, string strStatTitle1, string strStat1, string strStatTitle2, string strStat2, bool bWait);
    void PenaltyKillingOff();
    string PenaltyKillingSponsorFile { get; set; }
    bool PenaltyKillingShowSponsor { get; set; }
    void PowerPlayOn(string strTeam, string strPct, string strRank, string strSuccess, string strAttempts, bool bWait);
    void PowerPlayOff();
    string PowerPlaySponsorFile { get; set; }
    bool PowerPlayShowSponsor { get; set; }
    void NamePlateOn(string strFirstName, string strLastName, bool bWait);
    void NamesOn(string strName1, string strName2, string strName3, bool bWait);
    void NamesOff();
    void PeriodStatsOn(string strTitle, string strVTeamCode, string strVTeamName, string strHTeamCode, string strHTeamName, ArrayList alsStats, bool bWait);
    void PeriodStatsOff();
    void GoalsSummaryOn(string strTitle, int nVGoals, int nHGoals, ArrayList alsGoals, ArrayList alsVisitorStats, ArrayList alsHomeStats, bool bWait);
    void GoalsSummaryOff();
    string PeriodStatsSponsorFile { get; set; }
    bool PeriodStatsShowSponsor { get; set; }
    string GoalsSummarySponsorFile { get; set; }
    bool GoalsSummaryShowSponsor { get; set; }
    void LineupsOn(string strTeamCode, string strLineupType, string strP1, string strP2, string strP3, bool bWait);
    void LineupsOff();
    string LineupsSponsorFile { get; set; }
    bool LineupsShowSponsor { get; set; }
    void Goalies2HeadOn(string strStatsType, ArrayList alsVisitor, ArrayList alsHome, bool bWait);
    void Goalies2HeadOff();
    void Coach2HeadOn(ArrayList alsVisitor, ArrayList alsHome, bool bWait);
    void Coach2HeadOff();
    void CoachOn(string strTeamCode, string strCoach, string strInfo, bool bWait);
    void CoachOff();
    bool Goalies2HeadUseHeadshots { get; set; }
    void ScratchesOn(string strTeamCity, ArrayList alsScratches, bool bWait);
    void ScratchesOff();
    void CreditsOn(string strTitle, string strCredit1, string strCredit2, string strCredit3, bool bWait);
    void CreditsOff();
    string CreditsSponsorFile { get; set; }
    bool CreditsShowSponsor { get; set; }
    void CopyrightOn(string strCopyright, bool bWait);
    void CopyrightOff();
    void ThreeStarsOn(string strTitle, string strSubTitle, string strTeam1, string strStar1, string strTeam2, string strStar2, string strTeam3, string strStar3, bool bWait);
    void ThreeStarsOff();
    string ThreeStarsSponsorFile { get; set; }
    bool ThreeStarsShowSponsor { get; set; }
    void UpcomingGamesOn(ArrayList alsGame, bool bWait);
    void UpcomingGamesOff();
    string UpcomingGamesSponsorFile { get; set; }
    bool UpcomingGamesShowSponsor { get; set; }
    void ContestsOn(string strType, ArrayList alsTopTexts, ArrayList alsBotTexts, bool bWait);
    void ContestsOff();
    void PromosOn(string strType, bool bWait);
    void PromosOff();
    void FullPageListOn(string strType, string strTitle, string strSubTitle, ArrayList alsInfo, bool bWait);
    void FullPageListOff();
    string FullPageListSponsorFile { get; set; }
    bool FullPageListShowSponsor { get; set; }
    void SBInfoOn(ArrayList alsInfo, bool bWait);
    void SBInfoOff();
    /// <summary>
    /// Scores arrive here as strings (strVScore, strHScore), while the vscore and hscore properties
    /// are ints.
    /// </summary>
    void ScoreboardOn(string strTitle, string strTitle2, string strTitle3, string strVTeam, string strVCode, string strHTeam, string strHCode, string strVScore, string strHScore, ArrayList alsVPlayerInfos, ArrayList alsHPlayerInfos, bool bWait);
    void ScoreboardOff();
    string ScoreboardSponsorFile { get; set; }
    bool ScoreboardShowSponsor { get; set; }
    void ClearAll();
    void FreeAllScenes();
    string arena { get; set; }
    string location { get; set; }
    string vteam { get; set; }
    string vteamFull { get; set; }
    string vteamCity { get; set; }
    string vteamName { get; set; }
    string hteam { get; set; }
    string hteamFull { get; set; }
    string hteamCity { get; set; }
    string hteamName { get; set; }
    bool clockCountUp { get; set; }
    bool showvgoal { get; set; }
    bool showhgoal { get; set; }
    int vscore { get; set; }
    int hscore { get; set; }
    /// <summary>
    /// getGoalCount, getPPCount, getPPSuccessCount and getShotCount take a team flag and a period
    /// number, beside the settable totals vscore/hscore, vppcount/hppcount, vppsuccess/hppsuccess
    /// and vshots/hshots.
    /// </summary>
    int getGoalCount(bool bVisitor, int nPeriod);
    bool hgoalieout { get; set; }
    bool vgoalieout { get; set; }
    bool hdelayedpenalty { get; set; }
    bool vdelayedpenalty { get; set; }
    int getPPCount(bool bVisitor, int nPeriod);
    int vppcount { get; set; }
    int hppcount { get; set; }
    int getPPSuccessCount(bool bVisitor, int nPeriod);
    int vppsuccess { get; set; }
    int hppsuccess { get; set; }
    int getShotCount(bool bVisitor, int nPeriod);
    int vshots { get; set; }
    int hshots { get; set; }
    string clock { get; set; }
    string periodType { get; set; }
    int periodNum { get; set; }
    /// <summary>
    /// period is get-only, while periodType and periodNum beside it can be set, so clients cannot
    /// write period directly.
    /// </summary>
    string period { get; }
    string msg { get; set; }
    string sponsor { get; set; }
    /// <summary>
    /// Penalties come as two slots per team, each an int with a matching player name string in
    /// vPen1Player through hPen2Player.
    /// </summary>
    int vPen1 { get; set; }
    int vPen2 { get; set; }
    int hPen1 { get; set; }
    int hPen2 { get; set; }
    string vPen1Player { get; set; }
    string vPen2Player { get; set; }
    string hPen1Player { get; set; }
    string hPen2Player { get; set; }
    string league { get; set; }
    string leagueLogo { get; set; }
    bool playoffs { get; set; }
    /// <summary>
    /// animateOff is a property of its own here, apart from Globals.AnimateOff, which Program reads
    /// from the AnimateOff app setting.
    /// </summary>
    bool animateOff { get; set; }
    /// <summary>
    /// SBPowerPlayOn is get-only; the other SBPowerPlay members are settable options.
    /// </summary>
    bool SBPowerPlayOn { get; }
    bool SBPowerPlayAutoShowSponsor { get; set; }
    bool SBPowerPlayAutoShowStats { get; set; }
    bool SBPowerPlayShowSponsor { get; set; }
    bool SBPowerPlayUseSponsor { get; set; }
    string SBPowerPlaySponsorFile { get; set; }
    bool BigScoreShowTeam { get; set; }
    bool BigScoreShowSponsor { get; set; }
    string BigScoreSponsorFile { get; set; }
    bool ShotsOnGoalShowSponsor { get; set; }
    string ShotsOnGoalSponsorFile { get; set; }
  }
}
