using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using XPression;
using BLSoft;
using Microsoft.Win32;
using HockeyRemote;

namespace HockeyServer
{
  //-----------------------------------------------------------------
  public class XPR : MarshalByRefObject, IHockeyRemote
  {
    #region Support Classes
    //-----------------------------------------------------------------
    private class SceneObj
    {
      /// <summary>
      /// Scene handle held in the scene cache. It stays null when the name-based constructor could
      /// not load the scene, so code reading it has to allow for null.
      /// </summary>
      public xpScene Scene;

      /// <summary>
      /// Wraps a scene that getScene has already fetched and found to be non-null; this is the
      /// constructor the cache uses.
      /// </summary>
      public SceneObj(xpScene objScene)
      {
        this.Scene = objScene;
      }

      /// <summary>
      /// Looks the scene up by name in the loaded project. A false return or an exception is logged
      /// and leaves Scene null, so this constructor never throws to its caller.
      /// </summary>
      public SceneObj(string name, xpEngine engine)
      {
        try
        {
          if (!engine.GetSceneByName(name, ref this.Scene, true))
          {
            ErrorLog.Log(ErrorLogType._ERROR, "Unable to load Scene '" + name + "' from the Xpf project");
            this.Scene = null;
          }
        }
        catch (Exception er)
        {
          ErrorLog.Log(ErrorLogType._ERROR, "Unable to load Scene '" + name + "' from the Xpf project. Reason: " + er.Message);
          this.Scene = null;
        }
      }
    }

    //-----------------------------------------------------------------
    private enum ManAdvantage
    {
      /// <summary>
      /// Skater strength states worked out by CalcPenClock from the four penalty clocks and
      /// switched on in BugOn. MA_5on5 is the default and also the result when no penalty is
      /// running.
      /// </summary>
      MA_5on5 = 0,
      MA_5on4 = 1,
      MA_5on3 = 2,
      MA_4on4 = 3,
      MA_4on3 = 4,
      MA_3on3 = 5,
    }
    #endregion

    #region member variables
    //-----------------------------------------------------------------
    private const int INTF_VERSION = 4;

    /// <summary>
    /// Set while the shootout tally is shown in the score bar. While set, BugOn skips the penalty
    /// clock calculation and the whole power-play display logic, and ShootoutOff clears it before
    /// redrawing the bar.
    /// </summary>
    private bool m_bShootoutOn = false;
    /// <summary>
    /// One-based round of shootout shots shown in the tally, where 0 means no results are recorded.
    /// AddShootoutResult and RemoveShootoutResult recompute it from a shot number. For example,
    /// shot 7 with five shots per round gives (7 - 1) / 5 + 1 = 2.
    /// </summary>
    private int m_nSOShotNumGrp = 0;
    private bool m_bOpeningTitleShowSponsor = false;
    private bool m_bOfficialsShowSponsor = false;
    private bool m_bPlayerSBOn = false;
    private bool m_bPlayerShowSponsor = false;
    private bool m_bHeroOn = false;
    private bool m_bPenaltyKillingOn = false;
    private bool m_bPenaltyKillingShowSponsor = false;
    /// <summary>
    /// Goalie-out and delayed-penalty flags for each side, set by the client through properties.
    /// Any of them being set makes BugOn skip CalcPenClock and show the Empty Net or Del Penalty
    /// tag in place of a man-advantage display.
    /// </summary>
    private bool m_bHGoalieOut = false;
    private bool m_bVGoalieOut = false;
    private bool m_bHDelayedPenalty = false;
    private bool m_bVDelayedPenalty = false;
    private bool m_bPowerPlayShowSponsor = false;
    private bool m_bPeriodStatsOn = false;
    private bool m_bPeriodStatsShowSponsor = false;
    private bool m_bGoalsSummaryOn = false;
    private bool m_bGoalsSummaryShowSponsor = false;
    private bool m_bLineupsOn = false;
    private bool m_bScratchesOn = false;
    private bool m_bGoalies2HeadOn = false;
    private bool m_bGoalies2HeadUseHeadshots = false;
    private bool m_bCoach2HeadOn = false;
    private bool m_bCoachOn = false;
    private bool m_bLineupsShowSponsor = false;
    private bool m_bCreditsOn = false;
    private bool m_bCopyrightOn = false;
    private bool m_bCreditsShowSponsor = false;
    private bool m_bThreeStarsOn = false;
    private bool m_bThreeStarsShowSponsor = false;
    private bool m_bUpcomingGameOn = false;
    private bool m_bUpcomingGamesShowSponsor = false;
    private bool m_bContestOn = false;
    private bool m_bPromosOn = false;
    private bool m_bFullPageListOn = false;
    private bool m_bFullPageListShowSponsor = false;
    private bool m_bSBInfoOn = false;
    private bool m_bScoreboardOn = false;
    private bool m_bScoreboardShowSponsor = false;
    /// <summary>
    /// Set through clockCountUp, whose setter also resets m_clock to 0:00 or 20:00 to match the
    /// direction.
    /// </summary>
    private bool m_bClockCountUp = false;
    /// <summary>
    /// Goal highlight flags. The ShowScored pair turns highlighting on and is set by showvgoal and
    /// showhgoal. The Scored pair is raised by the score setters when a score goes up. The
    /// ScoredShown pair records that BugOn has already handled the goal. ClearGoal, BugOff and
    /// ClearAll reset the last two pairs.
    /// </summary>
    private bool m_bGoalShowScoredVisitor = false;
    private bool m_bGoalShowScoredHome = false;
    private bool m_bGoalScoredVisitor = false;
    private bool m_bGoalScoredHome = false;
    private bool m_bGoalScoredShownVisitor = false;
    private bool m_bGoalScoredShownHome = false;
    private bool m_bNamesOn = false;
    private bool m_bPlayerOn = false;
    /// <summary>
    /// True once BugOn has started a power-play or even-handed man-advantage display. It stops that
    /// display from being set up again on each refresh. It is cleared when the advantage ends,
    /// during a shootout or promo, and in BugOff and ClearAll.
    /// </summary>
    private bool m_bPPShowing = false;
    /// <summary>
    /// m_bScoreBugOn records that the score bar was turned on through BugOn. Overlay methods that
    /// force the bar up put it back to false afterwards, so their Off methods can tell whether to
    /// take the bar down or redraw it.
    /// </summary>
    private bool m_bBigScoreBugOn = false;
    private bool m_bScoreBugOn = false;
    /// <summary>
    /// Power-play options for the bar. AutoShowStats puts a success-per-chance line into Custom
    /// Text. The sponsor flags decide when BugOn places the power-play sponsor file on the
    /// Broadcaster Logo object.
    /// </summary>
    private bool m_bSBPowerPlayAutoShowSponsor = false;
    private bool m_bSBPowerPlayAutoShowStats = false;
    private bool m_bSBPowerPlayShowSponsor = false;
    private bool m_bSBPowerPlayUseSponsor = false;
    private bool m_bBigScoreShowTeam = false;
    private bool m_bBigScoreShowSponsor = false;
    private bool m_bShotsOnGoalShowSponsor = false;

    /// <summary>
    /// Cache of scenes keyed by scene name and filled lazily by getScene. Open replaces it when it
    /// loads the project and FreeAllScenes empties it. Only scenes that were found are stored, so a
    /// missing scene is looked up again, and logged, on every call.
    /// </summary>
    private Dictionary<string, SceneObj> m_dctScenes;
    /// <summary>
    /// Engine instance. It is null until Open creates it and set back to null when the last client
    /// closes. Most methods use it without a null check, so they depend on Open having succeeded.
    /// </summary>
    private xpEngine m_xpEngine;
    /// <summary>
    /// True when Open found no running engine process before creating the engine. Close then closes
    /// the project on the final disconnect; a GUI that was already running keeps its project open.
    /// </summary>
    private bool m_bLaunchedGUI = false;
    /// <summary>
    /// Score bar scene as last fetched by BugOn. ShootoutOn, ShootoutOff and BugOff return early
    /// while it is null, and the clock setter writes to it only when it is set and online.
    /// </summary>
    private xpScene m_sceneBug;
    /// <summary>
    /// Project materials VisitorLogo and HomeLogo, fetched in Open. The vteam and hteam setters
    /// point their Texture2D shader at the team's logo file. PenaltyKillingOn and PowerPlayOn
    /// assign them to a logo object after matching a team's full name.
    /// </summary>
    private xpMaterial m_xpMatHomeLogo;
    private xpMaterial m_xpMatVisitorLogo;
    /// <summary>
    /// Fades fetched in Open. m_xpTransFade, with duration 10, is used when setSceneOffline and
    /// ClearAll take scenes off without an out animation. m_xpTransFadeMain, with duration 3,
    /// brings the hero, contest and promo scenes on.
    /// </summary>
    private xpTransition m_xpTransFade;
    private xpTransition m_xpTransFadeMain;

    /// <summary>
    /// Sponsor file base names for each graphic, stored by the matching property setters. When a
    /// scene places a sponsor logo, the name is resolved against the league Sponsors folder with
    /// any extension.
    /// </summary>
    private string m_strOpeningTitleSponsorFile = string.Empty;
    private string m_strOfficialsSponsorFile = string.Empty;
    private string m_strPlayerSponsorFile = string.Empty;
    private string m_strPenaltyKillingSponsorFile = string.Empty;
    private string m_strPowerPlaySponsorFile = string.Empty;
    private string m_strPeriodStatsSponsorFile = string.Empty;
    private string m_strGoalsSummarySponsorFile = string.Empty;
    private string m_strLineupsSponsorFile = string.Empty;
    private string m_strCreditsSponsorFile = string.Empty;
    private string m_strThreeStarsSponsorFile = string.Empty;
    private string m_strUpcomingGamesSponsorFile = string.Empty;
    /// <summary>
    /// Scene name of the promo currently on air. PromosOn chooses it and PromosOff uses it, so the
    /// Off call does not need the type again; ClearAll empties it.
    /// </summary>
    private string m_strPromos = string.Empty;
    private string m_strFullPageListSponsorFile = string.Empty;
    private string m_strScoreboardSponsorFile = string.Empty;
    /// <summary>
    /// Game identity strings set by the client. The short codes m_vteam and m_hteam serve both as
    /// score bar text and as logo file base names. The Full names appear on the big score and slate
    /// pages and are matched in PenaltyKillingOn and PowerPlayOn. City and Name split the title
    /// card text.
    /// </summary>
    private string m_arena = string.Empty;
    private string m_location = string.Empty;
    private string m_vteam = string.Empty;
    private string m_vteamFull = string.Empty;
    private string m_vteamCity = string.Empty;
    private string m_vteamName = string.Empty;
    private string m_hteam = string.Empty;
    private string m_hteamFull = string.Empty;
    private string m_hteamCity = string.Empty;
    private string m_hteamName = string.Empty;
    /// <summary>
    /// Game clock text as sent by the client. The clock setter writes it straight into the bar's
    /// Time object while the bar is online; BugOn writes it only when it first brings the bar
    /// online.
    /// </summary>
    private string m_clock = string.Empty;
    #endregion

    /// <summary>
    /// Returning null gives the remoted instance an unlimited lifetime.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      return null;
    }

    #region public interface implementation
    //-----------------------------------------------------------------
    private int m_nSOShotsPerRound = 5;
    /// <summary>
    /// One shootout attempt, keyed by shot number and side; AddShootoutResult keeps at most one
    /// entry per key. When both flags are set, Scored wins wherever they are read. An entry with
    /// neither flag set reads as not yet decided.
    /// </summary>
    private class ShootOutResult
    {
      public int ShotNum;
      public bool IsHomeTeam;
      public bool Scored;
      public bool Stopped;

      public ShootOutResult(int nShotNum, bool bIsHomeTeam, bool bScored, bool bStopped)
      {
        this.ShotNum = nShotNum;
        this.IsHomeTeam = bIsHomeTeam;
        this.Scored = bScored;
        this.Stopped = bStopped;
      }
    }

    /// <summary>
    /// All recorded shootout attempts in insertion order, searched linearly by shot number and
    /// side. ClearShootoutResults empties it, and the list is not reset by ClearAll or Close.
    /// </summary>
    private List<ShootOutResult> m_lstShootOuts = new List<ShootOutResult>();
    //-----------------------------------------------------------------

    public bool Open(int nVersion, string strClientID, ref string strErrMsg)
    {
      // Rejects a client built against a different interface version before any state changes, so
      // a mismatched client never registers its ID.
      if (nVersion != INTF_VERSION)
      {
        strErrMsg = "The versions of HockeyBug Client and Server are mismatched. Please check the installation instructions.";
        ErrorLog.Log(ErrorLogType._ERROR, "Connection attempt rejected. The HockeyBug Server and Client versions are mismatched");
        return false;
      }

      // Fills the message when a different client ID is already registered. The method does not
      // return here, so the new ID is still added below and the rest of Open runs.
      if (Globals.LstClientIDs.Count > 0 && Globals.LstClientIDs.IndexOf(strClientID) < 0)
      {
        strErrMsg = "Another HockeyBug Client is already connected";
      }

      // Adds the ID only once, so a repeated Open from the same client does not leave a second
      // entry that Close would need to remove.
      if (Globals.LstClientIDs.IndexOf(strClientID) < 0)
      {
        Globals.LstClientIDs.Add(strClientID);
        Globals.IsConnected = true;
        ErrorLog.Log("Client [" + strClientID + "] connected");
      }
      
      // Records whether this call created the engine. A new engine forces the project load below
      // even when ProjectFileName already matches Globals.ProjectFile.
      bool bNewXPEngine = false;
      try
      {
        if (m_xpEngine == null)
        {
          bNewXPEngine = true;

          // Launch the GUI or just connect to the existing XPression GUI instance
          bool bLaunchedGUI = false;
          // Looks for a running engine GUI by process name: either an exact, case-insensitive
          // match or a name beginning with Xpress~. The first match stops the scan.
          Process[] procs = Process.GetProcesses();    
          if (procs.Length > 0)
          {
            for (int i = 0; i < procs.Length; i++)
            {
              if (procs[i].ProcessName.Length > 0)
              {
                string pName = procs[i].ProcessName;               
                if (string.Compare(pName, "XPression", true) == 0)
                {                  
                  bLaunchedGUI = true;                  
                  break;
                }

                if (pName.StartsWith("Xpress~", StringComparison.CurrentCultureIgnoreCase))
                {
                  bLaunchedGUI = true;                  
                  break;
                }
              }
            }

            // The engine object is created here whether or not a running instance was found; the
            // scan only decides m_bLaunchedGUI.
            m_xpEngine = new xpEngineClass();

            // No running XPression instance was found
            if (bLaunchedGUI == false) m_bLaunchedGUI = true;
          }
        }
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "Unable to create XpEngine. Reason: " + er.Message);
        strErrMsg = "Unable to create XpEngine. Reason: " + er.Message;
        return false;
      }

      try
      {
        // Make the application GUI visible?
        m_xpEngine.ShowGUI(Globals.ShowUIOnConnect);

        // Open project
        if (bNewXPEngine || m_xpEngine.ProjectFileName != Globals.ProjectFile)
        {
          // The project is loaded only for a new engine or a changed project path. The
          // transitions, logo materials and scene cache below are refreshed with it, so handles
          // from an earlier project are not reused.
          m_xpEngine.LoadProject(Globals.ProjectFile);
          xpTransitionFactory objTransFactory;
          // Transition 0 of factory 0 is fetched for both fades and each is given its own
          // duration: 10 for m_xpTransFade, which setSceneOffline and ClearAll use, and 3 for
          // m_xpTransFadeMain, which HeroOn, ContestsOn and PromosOn use.
          m_xpEngine.GetTransitionFactory(0, out objTransFactory);
          objTransFactory.GetTransition(0, out m_xpTransFade);
          m_xpTransFade.Duration = 10;

          objTransFactory.GetTransition(0, out m_xpTransFadeMain);
          m_xpTransFadeMain.Duration = 3;

          // The return values of these lookups are not checked; the vteam and hteam setters test
          // the material fields for null before using them.
          m_xpEngine.GetMaterialByName("VisitorLogo", ref m_xpMatVisitorLogo);
          m_xpEngine.GetMaterialByName("HomeLogo", ref m_xpMatHomeLogo);

          // A fresh dictionary drops every cached handle, so getScene fetches each scene again
          // from the reloaded project.
          m_dctScenes = new Dictionary<string, SceneObj>();
        }
        
        // Make the ChromaKey scene visible (without transition)
        ChromaKeyOn();

        // Published globally only after the engine and project are ready; Close clears it.
        Globals.XPr = this;

        return true;
      }
      catch (Exception er)
      {
        // Reached when showing the GUI, loading the project or fetching the transitions fails. The
        // client ID added above stays in the list, so IsOpened still reports true for it.
        ErrorLog.Log(ErrorLogType._ERROR, "Unable to load XPression Project File. Reason: " + er.Message);
      }

      return false;
    }

    //--------------------------------------------
    public bool Close(string strClientID)
    {        
      try
      {
        // An unknown ID returns false without touching engine state, so a stray Close does not end
        // another client's session.
        int ndx = Globals.LstClientIDs.IndexOf(strClientID);
        if (ndx < 0) return false;

        ErrorLog.Log("Client [" + strClientID + "] disconnected");

        Globals.LstClientIDs.RemoveAt(ndx);

        // When the last ID has gone, the chroma key scene is taken off and ClearAll fades out
        // every cached scene and resets the display flags. ClearAll walks m_dctScenes, so it has
        // to run before FreeAllScenes empties the cache below.
        if (Globals.LstClientIDs.Count < 1)
        {
          this.ChromaKeyOff();

          // Reset
          Globals.IsConnected = false;
          this.ClearAll();
          System.Threading.Thread.Sleep(1000);
        }
        
        // Releases the scene cache and the engine only when no IDs remain. The project is closed
        // only if Open started the engine without finding a running instance.
        if (Globals.LstClientIDs.Count == 0)
        {
          this.FreeAllScenes();

          // Release resources
          if (m_bLaunchedGUI) m_xpEngine.CloseProject();
          m_xpEngine = null;
        }

        // Cleared on every successful Close, including when other client IDs are still registered.
        Globals.XPr = null; // Free up instance
        System.Threading.Thread.Sleep(1000);

        return true;
      }
      catch(Exception er)
      {
        ErrorLog.Log(er.Message);
      }

      return false;
    }

    //-----------------------------------------------------------------
    public bool IsOpened(string strClientID)
    {
      // True only for IDs that Open registered and Close has not yet removed.
      return (Globals.LstClientIDs.IndexOf(strClientID) >= 0);
    }

    /// <summary>
    /// Drops any pending goal highlight for both sides and redraws the bar. Refresh does nothing
    /// while the bar is off, in which case only the flags change.
    /// </summary>
    public void ClearGoal()
    {
      m_bGoalScoredVisitor = m_bGoalScoredShownVisitor = false;
      m_bGoalScoredHome = m_bGoalScoredShownHome = false;
      Refresh(false);
    }

    //-----------------------------------------------------------------
    public bool IsScorebarInfoOn()
    {
      // Returns false without querying the engine unless the bar was turned on through BugOn.
      // Otherwise the info strip counts as on only when AnimInfo is exactly at frame 10, so a goal
      // or penalty strip at frame 50 reads as off.
      if (m_bScoreBugOn == false)
        return false;

      xpScene objScene = getScene("Score Bar", "IsScorebarInfoOn");
      if (objScene == null) return false;

      xpAnimController objAnimController = getSceneAnimController(objScene, "AnimInfo");
      return getAnimControllerState(objAnimController, 10);
    }

    //-----------------------------------------------------------------
    public bool IsScorebarPPOn()
    {
      if (m_bScoreBugOn == false)
        return false;

      xpScene objScene = getScene("Score Bar", "IsScorebarPPOn");
      if (objScene == null) return false;

      xpAnimController animHOMEPP, animVISPP;

      // The visitor power-play controller is checked first and returns at once when it is at frame
      // 10; the home controller is checked only after that.
      animVISPP = getSceneAnimController(objScene, "AnimVISPP");
      if (getAnimControllerState(animVISPP, 10) == true) return true;
      
      animHOMEPP = getSceneAnimController(objScene, "AnimHomePP");
      return getAnimControllerState(animHOMEPP, 10);
    }

    //-----------------------------------------------------------------
    public bool IsScorebarShootOutOn()
    {
      if (m_bScoreBugOn == false)
        return false;

      xpScene objScene = getScene("Score Bar", "IsScorebarShootOutOn");
      if (objScene == null) return false;

      xpAnimController animShootOut = getSceneAnimController(objScene, "AnimShootOut");
      // With three shots per round the shootout strip counts as on at frame 70, otherwise at frame
      // 10. The default of five shots checks frame 10.
      int nPos = (m_nSOShotsPerRound == 3 ? 70 : 10);
      return getAnimControllerState(animShootOut, nPos);
    }

    //-----------------------------------------------------------------
    public bool IsScorebarPPorShootOutOn()
    {
      if (m_bScoreBugOn == false)
        return false;
      
      // Combines the two checks above in the order visitor PP, home PP, shootout, returning on the
      // first controller found at its on frame.
      xpScene objScene = getScene("Score Bar", "IsScorebarPPOn");
      if (objScene == null) return false;

      xpAnimController animHOMEPP, animVISPP, animShootOut;

      animVISPP = getSceneAnimController(objScene, "AnimVISPP");
      if (getAnimControllerState(animVISPP, 10) == true) return true;

      animHOMEPP = getSceneAnimController(objScene, "AnimHomePP");
      if (getAnimControllerState(animHOMEPP, 10) == true) return true;

      animShootOut = getSceneAnimController(objScene, "AnimShootOut");
      int nPos = (m_nSOShotsPerRound == 3 ? 70 : 10);
      return getAnimControllerState(animShootOut, nPos);
    }

    //-----------------------------------------------------------------
    private void setChromaKey(xpScene objScene, string strAction)
    {
      // Picks the key material from Globals.ChromaKey: Green, Blue and Black map to the GreenKey,
      // BlueKey and BlackKey materials. Any other value, including an empty one, hides the Key
      // object and counts as success, so nothing is logged.
      bool bVisible = true;
      bool bRet = false;
      xpMaterial objMatChromaKey = null;
      if(Globals.ChromaKey == "Green")
        bRet = m_xpEngine.GetMaterialByName("GreenKey", ref objMatChromaKey);
      else if (Globals.ChromaKey == "Blue")
        bRet = m_xpEngine.GetMaterialByName("BlueKey", ref objMatChromaKey);
      else if (Globals.ChromaKey == "Black")
        bRet = m_xpEngine.GetMaterialByName("BlackKey", ref objMatChromaKey);
      else
      {
        bVisible = false;
        bRet = true;
      }

      if (bRet == true)
      {
        // The material goes onto the Key object before its visibility is set, and only when a
        // colour was chosen.
        if (bVisible == true)
          setSceneMatValue(objScene, "Key", objMatChromaKey);
        
        setSceneObjectVisible(objScene, "Key", bVisible);

        return;
      }

      // Reached only when the named key material was not found; the Key object is then left as it
      // was.
      ErrorLog.Log(ErrorLogType._ERROR, strAction + " - Unable to get the '" + Globals.ChromaKey + "' Chroma Key material.");
    }

    //-----------------------------------------------------------------------
    public void ChromaKeyOn()
    {
			// Called by Open once the project is loaded; without an engine it returns quietly
			// instead of failing.
			if (m_xpEngine == null) return;

      try
      {
				xpScene objScene = getScene("ChromaKey", "ChromaKeyOn");
				if (objScene == null) return;
	
				setChromaKey(objScene, "ChromaKeyOn");
				// Only an offline key scene is put online, on its default framebuffer and layer,
				// so repeated calls do not restart it.
				if (objScene.IsOnline == false) objScene.SetOnline(objScene.DefaultFramebufferID, objScene.DefaultFramebufferLayer, -1);
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ChromaKeyOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------------
    public void ChromaKeyOff()
    {      
			if (m_xpEngine == null) return;

      try
      {
        xpScene objScene = getScene("ChromaKey", "ChromaKeyOff");
        if (objScene == null) return;

				// Takes the key scene straight offline, with no out range or fade, unlike the
				// setSceneOffline path used by other graphics.
				if (objScene.IsOnline == true)
					objScene.SetOffline();
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ChromaKeyOff failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void BugOn(bool bWait)
    {
			// Always grab it to make sure it is the correct one for Xpressionist
			xpScene objScene = null;
      // The test always passes, so the bar comes from getScene on every call. After the first call
      // that is a lookup in m_dctScenes, and m_sceneBug is refreshed each time for the other score
      // bar methods.
      if (objScene == null) 
			{
				objScene = getScene("Score Bar", "BugOn");
        if (objScene == null) return;
      
				m_sceneBug = objScene;
			}

      // Snapshot of the pending goal flags raised by the score setters. These decide further down
      // whether a team logo animation takes the place of the man-advantage display.
      bool bIsHomeTeam = m_bGoalScoredHome;
      bool bIsVisitorTeam = m_bGoalScoredVisitor;
      // Target states for the side animations: the logo flags drive the AnimHOMERed and AnimVISRed
      // controllers and the title flags the PP controllers. At the end they are compared with the
      // current controller positions, so only the parts that change are played.
      bool bShowVisLogo = false;
      bool bShowVisTitle = false;
      bool bShowHomLogo = false;
      bool bShowHomTitle = false;
      
      try
      {
        //v1.0.5 Start
        string strManAdv = string.Empty;
        // Defaults describe even strength, and that is what stays in effect when CalcPenClock is
        // skipped for a goalie out, a delayed penalty, a shootout or a promo.
        ManAdvantage ma = ManAdvantage.MA_5on5;
        bool ppForHome = false;

        // gotMA marks a 4 on 4 or 3 on 3 state, which is shown in the extra strip rather than as a
        // power play for one side.
        bool gotMA = false;

        // Target state of AnimExtra, the strip that carries the 4 on 4 caption, the empty net and
        // delayed penalty tags, and the power-play stats text.
        bool bShowExtra = false;

        string strPenClock = string.Empty;
        string strVPen1Clock = string.Empty;
        string strVPen2Clock = string.Empty;
        string strHPen1Clock = string.Empty;
        string strHPen2Clock = string.Empty;

        string strVPen1Num = string.Empty;
        string strVPen2Num = string.Empty;
        string strHPen1Num = string.Empty;
        string strHPen2Num = string.Empty;

        //v1.0.20 Start
        if (m_bVGoalieOut == false && m_bHGoalieOut == false &&
          m_bVDelayedPenalty == false && m_bHDelayedPenalty == false &&
          m_bShootoutOn == false && m_bPromosOn == false)
        {
          // Penalty clocks are computed only when none of the special flags is set. Otherwise
          // every clock and jersey string stays empty, and the penalty slots below are blanked.
          CalcPenClock(out ma, out ppForHome,
            out strPenClock, out strVPen1Clock, out strVPen2Clock, out strHPen1Clock, out strHPen2Clock,
            out strVPen1Num, out strVPen2Num, out strHPen1Num, out strHPen2Num);
        }
        //v1.0.20 End
        //v1.0.5 End
              
        switch (ma)
        {
          // Even-handed states use the Four On Four text object, with a 4 ON 4 or 3 ON 3 caption,
          // and hide the Empty Net, Del Penalty and Custom Text objects. No side gets a power-play
          // title.
          case ManAdvantage.MA_4on4:
            {
              //v1.0.5 Start
              setSceneTextValue(objScene, "Four On Four", "4 ON 4");
              setSceneObjectVisible(objScene, "Four On Four", true);
              setSceneObjectVisible(objScene, "Empty Net", false);
              setSceneObjectVisible(objScene, "Del Penalty", false);
              setSceneObjectVisible(objScene, "Custom Text", false);

              gotMA = true; //v1.0.20
              break;
              //v1.0.5 Start
            }
          case ManAdvantage.MA_3on3:
            {
              //v1.0.5 Start
              setSceneTextValue(objScene, "Four On Four", "3 ON 3");
              setSceneObjectVisible(objScene, "Four On Four", true);
              setSceneObjectVisible(objScene, "Empty Net", false);
              setSceneObjectVisible(objScene, "Del Penalty", false);
              setSceneObjectVisible(objScene, "Custom Text", false);

              gotMA = true; //v1.0.20
              break;
              //v1.0.5 End
            }
          // One-man advantages, 5 on 4 and 4 on 3, share this branch. ppForHome picks which side's
          // PP Time object shows the clock from CalcPenClock, and that side's PP group shows its
          // PP variant while the 2 MAN variant is hidden.
          case ManAdvantage.MA_5on4:
          case ManAdvantage.MA_4on3:
            {
              // A non-empty strManAdv means a power play is to be displayed. The goal and
              // goalie-out branches below may clear or replace it.
              strManAdv = "PP";  

              if (ppForHome)
              {
                setSceneTextValue(objScene, "HOME PP Time", strPenClock); //v1.0.5
                setSceneObjectVisible(objScene, "HOME PP Time", true);
                setSceneObjectVisible(objScene, "TOR PP|PP", true);
                setSceneObjectVisible(objScene, "TOR PP|2 MAN", false);
                setSceneObjectVisible(objScene, "Home PP|PP", true);
                setSceneObjectVisible(objScene, "Home PP|2 MAN", false);
              }
              else
              {
                setSceneTextValue(objScene, "VIS PP Time", strPenClock); //v1.0.5
                setSceneObjectVisible(objScene, "VIS PP Time", true);
                setSceneObjectVisible(objScene, "VIS PP|PP", true);
                setSceneObjectVisible(objScene, "VIS PP|2 MAN", false);
              }
               
              break;
            }
          // A two-man advantage fills the same time object but shows the 2 MAN variant and hides
          // the PP variant.
          case ManAdvantage.MA_5on3:
            {
              strManAdv = "2MAN ADV";                

              //v1.0.5 Start
              if (ppForHome)
              {
                setSceneTextValue(objScene, "HOME PP Time", strPenClock); //v1.0.5
                setSceneObjectVisible(objScene, "HOME PP Time", true);
                setSceneObjectVisible(objScene, "TOR PP|2 MAN", true);
                setSceneObjectVisible(objScene, "TOR PP|PP", false);
                setSceneObjectVisible(objScene, "Home PP|2 MAN", true);
                setSceneObjectVisible(objScene, "Home PP|PP", false);
              }
              else
              {
                setSceneTextValue(objScene, "VIS PP Time", strPenClock); //v1.0.5
                setSceneObjectVisible(objScene, "VIS PP Time", true);
                setSceneObjectVisible(objScene, "VIS PP|2 MAN", true);
                setSceneObjectVisible(objScene, "VIS PP|PP", false);
              }
              //v1.0.5 End
            
              break;
            }
        }

        //v1.0.5 Start
        setSceneTextValue(objScene, "HOME pen clock1", strHPen1Clock);
        // Penalty clocks are written on every call, so a slot with no running penalty is blanked
        // instead of keeping an old time.
        setSceneTextValue(objScene, "HOME pen clock2", strHPen2Clock);

        setSceneTextValue(objScene, "VIS pen clock1", strVPen1Clock);
        setSceneTextValue(objScene, "VIS pen clock2", strVPen2Clock);

        // A jersey number is shown only in a slot that has a clock, so a player left in a penalty
        // player field from an earlier penalty does not appear once that slot's clock is empty.
        setSceneTextValue(objScene, "HOME pen jersey1", string.IsNullOrEmpty(strHPen1Clock) ? string.Empty : strHPen1Num);
        setSceneTextValue(objScene, "HOME pen jersey2", string.IsNullOrEmpty(strHPen2Clock) ? string.Empty : strHPen2Num);

        setSceneTextValue(objScene, "VIS pen jersey1", string.IsNullOrEmpty(strVPen1Clock) ? string.Empty : strVPen1Num);
        setSceneTextValue(objScene, "VIS pen jersey2" , string.IsNullOrEmpty(strVPen2Clock) ? string.Empty : strVPen2Num);

        // Shot counts come from the current period's column only, because vshots and hshots index
        // by m_periodNum, so the bar shows shots for this period rather than the game total.
        setSceneTextValue(objScene, "VIS num shots", vshots.ToString());
        setSceneTextValue(objScene, "HOME num shots", hshots.ToString());
        //v1.0.5 End

        if (m_bPromosOn == false && m_bShootoutOn == false)
        {
          // Goal pending for the home side: on the first pass the home logo animation is selected
          // and ScoredShown is recorded, and the caption is cleared so no power play is drawn
          // while the goal stands. The goal override further down keeps the logo selected for as
          // long as the Scored flag stays set.
          if (bIsHomeTeam == true)
          {
            if (m_bGoalScoredShownHome == false)
            {
              bShowVisLogo = false;
              bShowHomLogo = true;
              m_bGoalScoredShownHome = true;
            }
            strManAdv = "";
          }
          else if (bIsVisitorTeam == true)
          {
            if (m_bGoalScoredShownVisitor == false)
            {
              bShowVisLogo = true;
              bShowHomLogo = false;
              m_bGoalScoredShownVisitor = true;
            }
            strManAdv = "";
          }
          else if (m_bHGoalieOut == true || m_bVGoalieOut == true ||
              m_bVDelayedPenalty == true || m_bHDelayedPenalty == true)
          {
            // With a goalie pulled or a delayed penalty pending, ppForHome is reused to mark the
            // home side when its goalie is out or its delayed-penalty flag is set. Empty Net takes
            // precedence over Del. Penalty as the caption when both kinds of flag are set.
            ppForHome = m_bHGoalieOut == true || m_bHDelayedPenalty == true;
            
            if (m_bHGoalieOut == true || m_bVGoalieOut == true)
              strManAdv = "Empty Net";
            else
              strManAdv = "Del. Penalty";

            //v1.0.5
            if (m_bPPShowing == true && gotMA == true)
              gotMA = false;
            else
            {
              // Shows the tag that matches the flags and hides the 4 on 4 and custom text objects,
              // so only one tag is visible in the extra strip.
              setSceneObjectVisible(objScene, "Empty Net", m_bHGoalieOut == true || m_bVGoalieOut == true);
              setSceneObjectVisible(objScene, "Four On Four", false);
              setSceneObjectVisible(objScene, "Del Penalty", m_bHDelayedPenalty == true || m_bVDelayedPenalty == true);
              setSceneObjectVisible(objScene, "Custom Text", false);
            }
          }
          else if (strManAdv.Length > 0)
          {
            // Plain power play: the clock is appended straight after the caption, so PP with a
            // clock of 1:45 becomes PP1:45. The logo of the side with the advantage is selected.
            strManAdv += strPenClock; //v1.0.5

            if (ppForHome == true)
            {
              bShowVisLogo = false;
              bShowHomLogo = true;
            }
            else
            {
              bShowVisLogo = true;
              bShowHomLogo = false;
            }
          }
        }

        // Scores are written on every call. Team names and logos are written only while the bar is
        // offline, so they are set once each time the bar appears.
        setSceneTextValue(objScene, "VIS score", vscore.ToString());
        setSceneTextValue(objScene, "HOME score", hscore.ToString());
        
        if (objScene.IsOnline == false)
        {
          setSceneTextValue(objScene, "VIS short name", m_vteam);
          setSceneTextValue(objScene, "VIS short name back", m_vteam);
          setSceneTeamLogo(objScene, "VIS logo", m_vteam, true, "BugOn");
          setSceneTeamLogo(objScene, "VIS logo front", m_vteam, true, "BugOn");
          setSceneTeamLogo(objScene, "VIS logo back", m_vteam, true, "BugOn");

          setSceneTextValue(objScene, "HOME short name", m_hteam);
          setSceneTextValue(objScene, "HOME short name rear", m_hteam);
          setSceneTeamLogo(objScene, "HOME logo", m_hteam, true, "BugOn");
          setSceneTeamLogo(objScene, "HOME logo rear", m_hteam, true, "BugOn");
        }

        //v1.0.5 Start
        string strPeriod = this.period;
        string strPeriodNum = string.Empty;
        string strTh = string.Empty;

        // With the score bar flag set, getCurPeriodTextValue returns right after copying period
        // and leaves strPeriodNum empty, so the short period text such as 2nd or OT is what gets
        // shown.
        getCurPeriodTextValue(ref strPeriod, ref strPeriodNum, ref strTh, true);
        if (strPeriodNum.Length > 0)
          setSceneTextValue(objScene, "Period", strPeriodNum + strTh);
        else
          setSceneTextValue(objScene, "Period", strPeriod);
        //v1.0.5 End

        if (objScene.IsOnline == false)
        {
          // The clock is written here only when the bar first appears; while the bar is online the
          // clock setter writes Time directly.
          setSceneTextValue(objScene, "Time", m_clock);
        }

        //v1.0.5 Start
        if (m_bShootoutOn == true || m_bPromosOn == true)
        {
          // A shootout or promo suppresses all advantage display logic. The PP state is reset so
          // the display is set up again once they end.
          if (m_bPPShowing == true)
            m_bPPShowing = false;
        }
        else
        {
          string strSponsor = string.Empty;
          if (m_bSBPowerPlayAutoShowStats == true)
          {
            // !ppForHome turns the home flag into the visitor flag these getters take, so the
            // advantaged side's totals are read, and period 0 sums all period columns. For
            // example, the home side with 1 success in 3 chances gives its code followed by 1/3 on
            // PP.
            int ppSuccessCount = getPPSuccessCount(!ppForHome, 0);
            int ppCount = getPPCount(!ppForHome, 0);
            strSponsor = (ppForHome ? m_hteam : m_vteam) + " " +
              ppSuccessCount.ToString() + "/" + ppCount.ToString() + " on PP";
          }

          // The branches below depend on the caption and gotMA. With neither set, the PP state is
          // cleared and both titles hidden; gotMA alone asks for the extra strip; a caption
          // without gotMA handles empty net, delayed penalty and power play; a caption together
          // with gotMA changes nothing here.
          if (strManAdv.Length < 1 && gotMA == false)
          {
            m_bPPShowing = false;
            if (m_bVGoalieOut == false && m_bHGoalieOut == false &&
              m_bVDelayedPenalty == false && m_bHDelayedPenalty == false)
              bShowExtra = false;

            bShowVisTitle = false;
            bShowHomTitle = false;
          }
          else if (strManAdv.Length < 1)
          {
            bShowVisTitle = false;
            bShowHomTitle = false;

            if (gotMA == true)
              bShowExtra = true;
          }
          else if (gotMA == false)
          {
            // With no special flag set and no stats to show, the extra strip is not wanted for a
            // plain power play.
            if (m_bVGoalieOut == false && m_bHGoalieOut == false &&
              m_bVDelayedPenalty == false && m_bHDelayedPenalty == false && m_bSBPowerPlayAutoShowStats == false)
              bShowExtra = false;
            
            // Empty net and delayed penalty show the extra strip and the logo of each side whose
            // flag is set, and never a side title.
            if (m_bVGoalieOut == true || m_bHGoalieOut == true || 
              m_bVDelayedPenalty == true || m_bHDelayedPenalty == true)
            {
              bShowVisTitle = false;
              bShowHomTitle = false;
              bShowExtra = true;
              bShowVisLogo = m_bVGoalieOut == true || m_bVDelayedPenalty == true;
              bShowHomLogo = m_bHGoalieOut == true || m_bHDelayedPenalty == true;
            }
            else
            {
              // A plain power play selects the title and the logo of the side with the advantage
              // and deselects the other side's.
              if (ppForHome == true)
              {
                bShowVisTitle = false;
                bShowVisLogo = false;
                bShowHomTitle = true;
                bShowHomLogo = true;
              }
              else
              {
                bShowVisTitle = true;
                bShowVisLogo = true;
                bShowHomTitle = false;
                bShowHomLogo = false;
              }

              //v1.0.6 Start
              if (m_bSBPowerPlayAutoShowStats == true)
              {
                // With stats enabled, the power-play line goes into Custom Text and the extra
                // strip carries it.
                setSceneTextValue(objScene, "Custom Text", strSponsor);
                bShowExtra = true;
              }
              //v1.0.6 End
            }
          }

          // A pending goal overrides the logo choices above: each side with a pending goal has its
          // logo selected and the other side's is deselected.
          if (bIsHomeTeam == true || bIsVisitorTeam == true)
          {
            bShowVisLogo = bIsVisitorTeam;
            bShowHomLogo = bIsHomeTeam;
          }
          else if (strManAdv.Length > 0 || gotMA == true)
          {
            // A new advantage is set up only once. After m_bPPShowing is set, later refreshes skip
            // this block and keep whatever the earlier branches selected.
            if (m_bPPShowing == false)
            {
              m_bPPShowing = true;
              // 4 on 4 and 3 on 3 show neither side's logo, only the extra strip with the caption.
              if (gotMA == true)
              {
                bShowVisLogo = false;
                bShowHomLogo = false;
                bShowExtra = true;
              }
              else
              {
                // The advantaged side's logo is selected; for empty net and delayed penalty that
                // is the side marked by the reused ppForHome.
                bShowVisLogo = !ppForHome;
                bShowHomLogo = ppForHome;

                // Side titles are shown only for a real power play, not for empty net or delayed
                // penalty.
                if (m_bHGoalieOut == false && m_bVGoalieOut == false &&
                  m_bVDelayedPenalty == false && m_bHDelayedPenalty == false)
                {
                  bShowHomTitle = ppForHome;
                  bShowVisTitle = !ppForHome;
                }

                // The extra strip comes in when it has something to carry: the stats line or one
                // of the special tags.
                if (m_bSBPowerPlayAutoShowStats == true ||
                  m_bHGoalieOut == true || m_bVGoalieOut == true ||
                  m_bVDelayedPenalty == true || m_bHDelayedPenalty == true)
                {
                  //v1.0.6 Start
                  if (m_bSBPowerPlayAutoShowStats == true)
                  {
                    setSceneTextValue(objScene, "Custom Text", strSponsor);
                  }
                  //v1.0.6 End

                  bShowExtra = true;
                }
              }
            }
          }
        }

        // Exposed to the client through SBPowerPlayOn. It is true only while a one-side advantage
        // is being displayed, not for an even-handed state.
        m_bSBPowerPlayOn = m_bPPShowing == true && gotMA == false;

        // The sponsor is placed on the Broadcaster Logo object when sponsors are in use and the
        // sponsor is either forced on or auto-shown during a power play, but never during an empty
        // net or delayed penalty. A blank file name leaves the object unchanged.
        if (m_bSBPowerPlayUseSponsor == true)
        {
          if (m_bSBPowerPlayShowSponsor == true || (m_bSBPowerPlayOn == true && m_bSBPowerPlayAutoShowSponsor == true))
          {
            if (m_bHGoalieOut == false && m_bVGoalieOut == false &&
              m_bVDelayedPenalty == false && m_bHDelayedPenalty == false)
            {
              string strSponsor = m_strSBPowerPlaySponsorFile.Trim();
              if (strSponsor.Length > 0)
                setSceneSponsorLogo(objScene, "Broadcaster Logo", strSponsor, "BugOn PowerPlay");
            }
          }
        }
        //v1.0.5 End

        xpAnimController animExtra = getSceneAnimController(objScene, "AnimExtra");
        xpAnimController animHOMEPP = getSceneAnimController(objScene, "AnimHOMEPP");
        xpAnimController animVISPP = getSceneAnimController(objScene, "AnimVISPP");
        xpAnimController animHOMERed = getSceneAnimController(objScene, "AnimHOMERed");
        xpAnimController animVISRed = getSceneAnimController(objScene, "AnimVISRed");
        xpAnimController animInfo = getSceneAnimController(objScene, "AnimInfo");
        // Each controller's current state is read once here: the PP and Red controllers count as
        // on at frame 10 and the extra strip at frame 20. The target flags are compared with these
        // below to decide what to play.
        bool bVISPPOn = getAnimControllerState(animVISPP, 10);
        bool bHOMEPPOn = getAnimControllerState(animHOMEPP, 10);
        bool bVISRedOn = getAnimControllerState(animVISRed, 10);
        bool bHOMERedOn = getAnimControllerState(animHOMERed, 10);
        bool bExtraOn = getAnimControllerState(animExtra, 20);

        if (objScene.IsOnline == false)
        {
          // An offline bar is put online on its default framebuffer and layer, and its range 0 to
          // 40 is played to completion before any side animation starts.
          objScene.SetOnline(objScene.DefaultFramebufferID, objScene.DefaultFramebufferLayer, 0);
          objScene.SceneDirector.PlayRange(0, 40, true);
        }

        if (bShowExtra == false)
        {
          if (bExtraOn && m_bShootoutOn == false) // Don't play it on off as it needs pos 10 for alignment
          {
            // Plays AnimExtra out from 20 to 0. When the caller does not wait, WaitForPosition
            // still holds here until the controller reaches position 10 before the other parts
            // move.
            playAnimController(animExtra, false, 20, bWait);
            if (bWait == false) animExtra.WaitForPosition(10, 10);
          }
        }
          
        if (bShowHomTitle == false)
        {
          // Outgoing titles and logos always wait, so they have finished going off before any
          // incoming part starts.
          if (bHOMEPPOn == true) playAnimController(animHOMEPP, false, 10, true);
        }

        if (bShowVisTitle == false)
        {
          if (bVISPPOn == true) playAnimController(animVISPP, false, 10, true);
        }

        if (bShowHomLogo == false)
        {
          if (bHOMERedOn == true) playAnimController(animHOMERed, false, 10, true);
        }

        if (bShowVisLogo == false)
        {
          if (bVISRedOn == true) playAnimController(animVISRed, false, 10, true);
        }

        // Incoming logos always wait. Titles follow bWait and the extra strip never waits, so the
        // last steps may still be running when BugOn returns.
        if (bShowHomLogo == true && bHOMERedOn == false)
          playAnimController(animHOMERed, true, 10, true);

        if (bShowVisLogo == true && bVISRedOn == false)
          playAnimController(animVISRed, true, 10, true);

        if (bShowHomTitle == true && bHOMEPPOn == false)
          playAnimController(animHOMEPP, true, 10, bWait);

        if (bShowVisTitle == true && bVISPPOn == false)
          playAnimController(animVISPP, true, 10, bWait);

        if (bShowExtra == true && bExtraOn == false)
          playAnimController(animExtra, true, 20, false);

        // Set only after every step has run; an exception leaves the flag as it was and is logged.
        m_bScoreBugOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "BugOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void BugOff()
    {
      // Does nothing until BugOn has fetched the bar. The bar goes off through setSceneOffline,
      // playing 38 back to 0 when animate-off is on and fading otherwise. Pending goals and the PP
      // state are dropped so the next BugOn starts clean.
      if (m_sceneBug == null) return;

      m_bScoreBugOn = false;
      setSceneOffline(m_sceneBug, "BugOff", 38, 0);
      m_bGoalScoredHome = m_bGoalScoredShownHome = false;
      m_bGoalScoredVisitor = m_bGoalScoredShownVisitor = false;
      m_bPPShowing = false; //v1.0.5
    }

    //-----------------------------------------------------------------
    public void Refresh(bool bWait)
    {
      // Redraws the bar with the current state only while it is on; a call while the bar is off
      // does not bring it up.
      if (m_bScoreBugOn == false)
        return;

      this.BugOn(bWait);
    }

    //-----------------------------------------------------------------
    public void BigScoreOn(string strTitle, bool bWait)
    {
      // Fills the big score page between Lock and UnLock. The scene is put online and its range 0
      // to 60 played only when it was offline, so a refresh updates the text in place.
      xpScene objScene = getScene("Big Score", "BigScoreOn");
      if (objScene == null) return;

      try
      {
        m_xpEngine.Lock();
        // The title is kept globally so BigScoreRefresh can redraw the page with the same text.
        Globals.BigScoreTitle = strTitle;
        setSceneTextValue(objScene, "Title", strTitle);
        setSceneTextValue(objScene, "VIS city team name", m_vteamFull);
        setSceneTextValue(objScene, "HOME city team name", m_hteamFull);
        setSceneTextValue(objScene, "VIS score", m_vscore.ToString());
        setSceneTextValue(objScene, "Home score", m_hscore.ToString());
        setSceneTeamLogo(objScene, "VIS logo", m_vteam, true, "BigScoreOn"); //v1.4.1
        setSceneTeamLogo(objScene, "Home logo", m_hteam, true, "BigScoreOn"); //v1.4.1

        string strDurationText = string.Empty;
        string strPeriod = this.period;
        string strPeriodNum = string.Empty;
        string strTh = string.Empty;
        // The duration line joins the period number, the suffix from Utilities.ThIt and the word,
        // with a space before the word. For a first regular-season overtime only OVERTIME comes
        // back, so the line is OVERTIME alone.
        this.getCurPeriodTextValue(ref strPeriod, ref strPeriodNum, ref strTh, false);
        if (strPeriodNum.Length > 0) strDurationText = strPeriodNum;
        if (strTh.Length > 0) strDurationText += strTh;
        if (strPeriod.Length > 0)
        {
          if (strDurationText.Length > 0)
            strDurationText += " " + strPeriod;
          else
            strDurationText = strPeriod;
        }

        setSceneTextValue(objScene, "Duration", strDurationText);

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline(objScene.DefaultFramebufferID, objScene.DefaultFramebufferLayer, 0);
          objScene.SceneDirector.PlayRange(0, 60, bWait);
        }

        m_bBigScoreBugOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "BigScoreOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void BigScoreOff()
    {
      // Plays 60 back to 0 when animate-off is on. The flag is cleared even when the scene could
      // not be found.
      setSceneOffline("Big Score", "BugOff", 60, 0);
      m_bBigScoreBugOn = false;
    }
    
    //-----------------------------------------------------------------
    public void BigScoreRefresh(bool bWait)
    {
      // Redraws with the stored title only while the page is on.
      if (m_bBigScoreBugOn == false)
        return;
     
      this.BigScoreOn(Globals.BigScoreTitle, bWait);
    }

    //-----------------------------------------------------------------
    public void ShootoutOn(bool bWait)
    {
      // Needs BugOn to have fetched the bar first. The flag is set and the bar redrawn, waiting,
      // so the advantage tags are suppressed. m_bScoreBugOn is then put back, so a bar raised only
      // for the shootout is taken down again by ShootoutOff.
      if (m_sceneBug == null) return;

      try
      {
        xpScene objScene = m_sceneBug;

        bool bWasShootoutOn = m_bShootoutOn;
        bool bWasBugOn = m_bScoreBugOn;
        
        m_bShootoutOn = true;
        this.BugOn(true);

        m_bScoreBugOn = bWasBugOn;

        m_xpEngine.Lock();

        // The round is at least 1, so the first round shows even with no results. nBaseShotNum is
        // the shot number just before the round: round 2 with 5 per round gives 5, so positions 1
        // to 5 map to shots 6 to 10.
        if (m_nSOShotNumGrp < 1) m_nSOShotNumGrp = 1;
        int nBaseShotNum = (m_nSOShotNumGrp - 1) * m_nSOShotsPerRound;
        // Ends as the highest shot number in this round that has a result for either side,
        // starting from 1; it is shown as the SHOOTER caption from round 2 on.
        int nCurShotNum = 1;

        for (int i = 0; i < 2; i++)
        {
          // Pass 0 fills the visitor row with prefix V and pass 1 the home row with prefix H.
          // Object names join side, shots per round and position, so the home third shot with five
          // per round uses H5 YES3 and H5 NO3.
          bool bIsHomeTeam = (i > 0);
          string strTeam = bIsHomeTeam == true ? "H" : "V";
          string strPrefix = strTeam + m_nSOShotsPerRound.ToString() + " ";

          for (int nPos = 1; nPos <= m_nSOShotsPerRound; nPos++)
          {
            // Converts the position within the round into the absolute shot number stored in the
            // results.
            int nShotNum = nPos + nBaseShotNum;

            ShootOutResult entry = null;
            for (int nEntry = 0; nEntry < m_lstShootOuts.Count; nEntry++)
            {
              if (m_lstShootOuts[nEntry].ShotNum == nShotNum && m_lstShootOuts[nEntry].IsHomeTeam == bIsHomeTeam)
              {
                if (nShotNum > nCurShotNum) nCurShotNum = nShotNum;
                entry = m_lstShootOuts[nEntry];
                break;
              }
            }

            bool bScored = false;
            bool bStopped = false;
            if (entry != null)
            {
              if (entry.Scored == true)
                bScored  = true;
              else if (entry.Stopped == true)
                bStopped = true;
            }

            string strYesName = strPrefix + "YES" + nPos.ToString();
            string strNoName = strPrefix + "NO" + nPos.ToString();
            // A scored attempt shows only YES, a stopped one only NO, and an attempt without an
            // entry hides both.
            setSceneObjectVisible(objScene, strYesName, bScored);
            setSceneObjectVisible(objScene, strNoName, bStopped);
          }
        }

        m_xpEngine.UnLock();

        xpAnimController animShootOut = getSceneAnimController(objScene, "AnimShootOut");
        xpAnimController animExtra = getSceneAnimController(objScene, "AnimExtra");

        // The shootout strip plays over its controller's full length. 30 is used only when the
        // controller is missing, in which case the play helpers do nothing.
        int nEnd = (animShootOut != null) ? animShootOut.Duration : 30;

        int nStart = 0;
        // First display: the shootout strip plays in without waiting, and the SHOOTER caption
        // appears in the extra strip only from round 2 on. The advantage tags are hidden because
        // the tally replaces them.
        if (bWasShootoutOn == false)
        {
          playAnimController(animShootOut, true, nStart, nEnd, false);
          if (m_nSOShotNumGrp > 1)
          {
            setSceneTextValue(objScene, "Custom Text", "SHOOTER " + nCurShotNum.ToString());
            setSceneObjectVisible(objScene, "Custom Text", true);
            playAnimController(animExtra, true, 20, true);
          }
          else
          {
            playAnimController(animExtra, false, 20, true);
            setSceneObjectVisible(objScene, "Custom Text", false);
          }

          setSceneObjectVisible(objScene, "Four On Four", false);
          setSceneObjectVisible(objScene, "Empty Net", false);
          setSceneObjectVisible(objScene, "Del Penalty", false);
        }
        else
        {
          // Already showing: depending on the extra strip's state at frame 20, the caption is
          // updated, taken away when play is back in round 1, or brought in when play has reached
          // round 2.
          bool bExtraOn = getAnimControllerState(animExtra, 20);
          if (bExtraOn == true)
          {
            if (m_nSOShotNumGrp < 2)
            {
              playAnimController(animExtra, false, 20, true);
              setSceneObjectVisible(objScene, "Custom Text", false);
            }
            else
            {
              setSceneTextValue(objScene, "Custom Text", "SHOOTER " + nCurShotNum.ToString());
            }
          }
          else if (bExtraOn == false && m_nSOShotNumGrp > 1)
          {
            setSceneTextValue(objScene, "Custom Text", "SHOOTER " + nCurShotNum.ToString());
            setSceneObjectVisible(objScene, "Custom Text", true);
            playAnimController(animExtra, true, 20, true);
          }
        }
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ShootOutOn failed. Reason: " + er.Message);
      }

    }
    //-----------------------------------------------------------------
    public void ShootoutOff()
    {
      if (m_sceneBug == null) return;

      // Cleared first so the BugOn call below draws the normal bar again.
      m_bShootoutOn = false;

      // Animate the Shootout Off State
      xpScene objScene = m_sceneBug;
      xpAnimController animShootOut = getSceneAnimController(objScene, "AnimShootOut");
      xpAnimController animExtra = getSceneAnimController(objScene, "AnimExtra");
        
      int nEnd = (animShootOut != null) ? animShootOut.Duration : 30;

      int nStart = 0;
      // Online: the extra strip and the shootout strip play out and wait, then the bar is taken
      // down if it was up only for the shootout, or redrawn otherwise. Offline: both controllers
      // go back to position 0 so the next appearance starts from the beginning.
      if (objScene.IsOnline == true)
      {
        if (animExtra != null) playAnimController(animExtra, false, 20, true);
        playAnimController(animShootOut, false, nStart, nEnd, true);
        if (m_bScoreBugOn == false)
          this.BugOff();
        else
          this.BugOn(false);
      }
      else
      {
        animShootOut.Position = 0;
        if(animExtra != null) animExtra.Position = 0;
      }
    }
    //-----------------------------------------------------------------
    public void ShootoutRefresh(bool bWait)
    {
      // Redraws the tally only while the shootout is shown.
      if (m_bShootoutOn == false)
        return;

      this.ShootoutOn(bWait);
    }
    
    //-----------------------------------------------------------------
    public void AddShootoutResult(int nShotNum, bool bIsHomeTeam, bool bScored, bool bStopped)
    {
      // Shot numbers start at 1; lower values are ignored.
      if (nShotNum < 1) return;

      // Looks for an existing entry for this shot and side, so a correction updates it instead of
      // adding a duplicate.
      ShootOutResult entry = null;
      for (int i = 0; i < m_lstShootOuts.Count; i++)
      {
        ShootOutResult shootout = m_lstShootOuts[i];
        if (shootout.ShotNum == nShotNum && shootout.IsHomeTeam == bIsHomeTeam)
        {
          entry = shootout;
          break;
        }
      }
      
      if (entry == null)
      {
        entry = new ShootOutResult(nShotNum, bIsHomeTeam, bScored, bStopped);
        m_lstShootOuts.Add(entry);
      }
      else
      {
        entry.Scored = bScored;
        entry.Stopped = bStopped;
      }

      // The round shown follows the shot just recorded, even if it is lower than earlier shots.
      // With 5 per round, recording shot 3 after shot 8 moves the display back to round 1.
      m_nSOShotNumGrp = (nShotNum - 1) / m_nSOShotsPerRound + 1;
    }

    //-----------------------------------------------------------------
    public int GetShootoutResult(int nShotNum, bool bIsHomeTeam)
    {
      // Returns 1 for scored and -1 for stopped. It returns 0 for a shot number below 1, for no
      // entry, and for an entry with neither flag set.
      if (nShotNum < 1) return 0;

      for (int i = 0; i < m_lstShootOuts.Count; i++)
      {
        ShootOutResult shootout = m_lstShootOuts[i];
        if (shootout.ShotNum == nShotNum && shootout.IsHomeTeam == bIsHomeTeam)
        {
          if (shootout.Scored == true)
            return 1;
          else if (shootout.Stopped == true)
            return -1;
          
          break;
        }
      }
      
      return 0;
    }

    //-----------------------------------------------------------------
    public void RemoveShootoutResult(int nShotNum)
    {
      if (nShotNum < 1) return;

      // Removes the entries for both sides of this shot. The scan restarts after each removal
      // because RemoveAt shifts the later items.
      bool bRemoved = false;
      bool bFoundInLoop = false;
      do
      {
        bFoundInLoop = false;
        for (int i = 0; i < m_lstShootOuts.Count; i++)
        {
          ShootOutResult shootout = m_lstShootOuts[i];
          if (shootout.ShotNum == nShotNum)
          {
            m_lstShootOuts.RemoveAt(i);
            bRemoved = true;
            bFoundInLoop = true;
            break;
          }
        }
      }
      while (bFoundInLoop == true);
      
      if (bRemoved == true)
      {
        // The round is recomputed from the highest remaining shot. With none left nHighestShotNum
        // stays 1, so the round becomes 1 rather than the 0 that ClearShootoutResults sets.
        int nHighestShotNum = 1;
        for (int i = 0; i < m_lstShootOuts.Count; i++)
        {
          if (m_lstShootOuts[i].ShotNum > nHighestShotNum)
            nHighestShotNum = m_lstShootOuts[i].ShotNum;
        }

        m_nSOShotNumGrp = (nHighestShotNum - 1) / m_nSOShotsPerRound + 1;
      }      
    }

    //-----------------------------------------------------------------
    public bool HasShootoutResults()
    {
      return  m_lstShootOuts.Count > 0;
    }

    //-----------------------------------------------------------------
    public void ClearShootoutResults()
    {
      if (m_lstShootOuts.Count > 0)
        m_lstShootOuts.Clear();

      // Round 0 marks no results; ShootoutOn treats it as round 1.
      m_nSOShotNumGrp = 0;
    }

    //-----------------------------------------------------------------
    public int ShootoutShotsPerRound
    {
      // Must stay positive, since the round calculations divide by it. Changing it also changes
      // the tally object names, such as H3 against H5, and the on frame IsScorebarShootOutOn
      // tests.
      get { return m_nSOShotsPerRound; }
      set { m_nSOShotsPerRound = value; }
    }
    
    //-----------------------------------------------------------------
    public void OpeningTitleOn(string strTitle, string strVRecord, string strHRecord, bool bWait)
    {
      // Fills the title card between Lock and UnLock and plays its range 0 to 95 only when the
      // scene comes online.
      xpScene objScene = getScene("02 Title Card", "OpeningTitleOn");
      if (objScene == null) return;

      try
      {
        m_xpEngine.Lock();

        // Records are wrapped in parentheses unless already there: 10-5-2 becomes (10-5-2), and an
        // empty record stays empty.
        if (strVRecord.Length > 0)
        {
          if (strVRecord.StartsWith("(") == false) strVRecord = "(" + strVRecord;
          if (strVRecord.EndsWith(")") == false) strVRecord = strVRecord + ")";
        }

        if (strHRecord.Length > 0)
        {
          if (strHRecord.StartsWith("(") == false) strHRecord = "(" + strHRecord;
          if (strHRecord.EndsWith(")") == false) strHRecord = strHRecord + ")";
        }

        setSceneTextValue(objScene, "Title", strTitle);
        // The venue line joins arena and location with a dash, which appears even when both are
        // empty.
        setSceneTextValue(objScene, "Venue and City", m_arena + " - " + m_location);
        setSceneTextValue(objScene, "VIS city name", m_vteamCity);
        setSceneTextValue(objScene, "VIS team name", m_vteamName);
        setSceneTextValue(objScene, "VIS record", strVRecord);
        setSceneTextValue(objScene, "HOME city name", m_hteamCity);
        setSceneTextValue(objScene, "HOME team name", m_hteamName);
        setSceneTextValue(objScene, "HOME record", strHRecord);
        setSceneTeamLogo(objScene, "VIS logo", m_vteam, true, "OpeningTitle");
        setSceneTeamLogo(objScene, "HOME logo", m_hteam, true, "OpeningTitle");

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          // Put online with explicit arguments 0, 0, 0 rather than the scene's default framebuffer
          // and layer.
          objScene.SetOnline(0, 0, 0);
          objScene.SceneDirector.PlayRange(0, 95, bWait);
        }
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "OpeningTitleOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void OpeningTitleOff()
    {
      // Plays 55 back to 0 when animate-off is on.
      setSceneOffline("02 Title Card", "OpeningTitleOff", 55, 0);
    }

    //-----------------------------------------------------------------
    public string OpeningTitleSponsorFile
    {
      get { return m_strOpeningTitleSponsorFile; }
      set { m_strOpeningTitleSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool OpeningTitleShowSponsor
    {
      get { return m_bOpeningTitleShowSponsor; }
      set { m_bOpeningTitleShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public void LocatorOn(bool bWait)
    {
      // Shows the arena name. The text is updated even when the scene is already online, but the
      // range 0 to 20 plays only when it comes online.
      xpScene objScene = getScene("10 Locator", "LocatorOn");
      if (objScene == null) return;
      
      try
      {
        setSceneTextValue(objScene, "Locator Text", m_arena);

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 20, bWait);
        }
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "LocatorOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void LocatorOff()
    {
      setSceneOffline("10 Locator", "LocatorOff", 20, 0);
    }
    
    //-----------------------------------------------------------------
    public void SlateOn(string strTitle, string strBroadcaster, string strDate, string strTime,
     string strTruck, string strProducer, bool bWait)
    {
      // The slate is put online without playing any range, and SlateOff plays the range 0 to 0.
      xpScene objScene = getScene("00 Slate", "SlateOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();
        
        setSceneTextValue(objScene, "Title", strTitle);
        setSceneTextValue(objScene, "Rogers TV", strBroadcaster);
        setSceneTextValue(objScene, "Venue", m_arena);
        setSceneTextValue(objScene, "City", m_location);
        setSceneTextValue(objScene, "VIS team", m_vteamFull);
        setSceneTextValue(objScene, "Home team", m_hteamFull);
        setSceneTextValue(objScene, "Date", strDate);
        setSceneTextValue(objScene, "Time", strTime);
        setSceneTextValue(objScene, "Truck and Phone", strTruck);
        setSceneTextValue(objScene, "Producer", strProducer);

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
        }
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "SlateOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void SlateOff()
    {
      setSceneOffline("00 Slate", "SlateOff", 0, 0);
    }
    
    //-----------------------------------------------------------------
    public void TeamLogosOn(int nSceneType, bool bWait)
    {
      string strSceneName = string.Empty;
      // nSceneType 0 to 3 picks one of four logo-against-logo layouts. Other values are logged as
      // a one-based number and ignored, so 4 logs type 5.
      switch (nSceneType)
      {
        case 0:
          strSceneName = "12 Logo vs Logo 1";
          break;
        case 1:
          strSceneName = "13 Logo vs Logo 2";
          break;
        case 2:
          strSceneName = "14 Logo vs Logo 3";
          break;
        case 3:
          strSceneName = "15 Logo vs Logo 4";
          break;
        default:
          ErrorLog.Log(ErrorLogType._ERROR, "TeamsLogoOn failed. Reason: Unknown Scene Type " + (nSceneType + 1).ToString() + ".");
          return;
      }

      xpScene objScene = getScene(strSceneName, "TeamLogosOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();

        setSceneTeamLogo(objScene, "VIS logo", m_vteam, true, "TeamLogosOn"); //v1.4.1
        setSceneTeamLogo(objScene, "HOME logo", m_hteam, true, "TeamLogosOn"); //v1.4.1

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 20, bWait);
        }
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "TeamLogosOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void TeamLogosOff()
    {
      // All four layouts are taken down, since which one is on air is not recorded.
      setSceneOffline("12 Logo vs Logo 1", "TeamLogosOff", 20, 0);
      setSceneOffline("13 Logo vs Logo 2", "TeamLogosOff", 20, 0);
      setSceneOffline("14 Logo vs Logo 3", "TeamLogosOff", 20, 0);
      setSceneOffline("15 Logo vs Logo 4", "TeamLogosOff", 20, 0);
    }
    
    //-----------------------------------------------------------------
    public void ComingUpsOn(string strTitle, bool bWait)
    {
      // Sets the caption and both team logos; the range 0 to 20 plays only when the scene comes
      // online.
      xpScene objScene = getScene("09 Coming Up", "ComingUpsOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();
        
        setSceneTextValue(objScene, "Custom Text", strTitle);
        setSceneTeamLogo(objScene, "VIS logo", m_vteam, true, "ComingUpsOn"); //v1.4.1
        setSceneTeamLogo(objScene, "HOME logo", m_hteam, true, "ComingUpsOn"); //v1.4.1

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 20, bWait);
        }
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ComingUpsOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void ComingUpsOff()
    {
      setSceneOffline("09 Coming Up", "ComingUpsOff", 20, 0);
    }
    
    //-----------------------------------------------------------------
    public void OfficialsOn(string strTitle, ArrayList alsOfficials, bool bWait)
    {
      // More than three officials use the four-line layout, otherwise the three-line one. Entries
      // past the fourth are ignored.
      int nCount = alsOfficials.Count;
      string strScene = nCount > 3 ? "GameOfficials4Line" : "GameOfficials3Line";
      xpScene objScene = getScene(strScene, "OfficialsOn");
      if (objScene == null) return;

      int nMax = nCount > 3 ? 4 : 3;
      try
      {
        m_xpEngine.Lock();
        
        setSceneTextValue(objScene, "HeadTitletxt", strTitle);

        // Names go into InfoTxt1 to InfoTxt4 and roles into InfoTxt5 upward, so the second
        // official's name is InfoTxt2 and the role InfoTxt6.
        int nTitleNdxStart = 5;
        for (int i = 0; i < nMax; i++)
        {
          string strOfficial = string.Empty;
          // Each official is a list of key=value strings: Official gives the name and Type the
          // role, which defaults to Linesman. An empty slot or a blank name hides both objects.
          string strPosition = "Linesman";
          if (i < nCount)
          {
            ArrayList alsDetails = (ArrayList)alsOfficials[i];
            for (int j = 0; j < alsDetails.Count; j++)
            {
              string strDetail = (string)alsDetails[j];
              string strValue = string.Empty;
              int p = strDetail.IndexOf('=');
              if (p >= 0)
              {
                strValue = strDetail.Substring(p + 1).Trim();
                strDetail = strDetail.Substring(0, p).Trim();
              }

              if (strDetail == "Official")
                strOfficial = strValue;
              else if (strDetail == "Type")
                strPosition = strValue;
            }
          }

          string strOfficialName = "InfoTxt" + (i + 1).ToString();
          string strPositionName = "InfoTxt" + (i + nTitleNdxStart).ToString();

          if (strOfficial.Length > 0)
          {
            setSceneObjectVisible(objScene, strOfficialName, true);
            setSceneTextValue(objScene, strOfficialName, strOfficial);
            setSceneObjectVisible(objScene, strPositionName, true);
            setSceneTextValue(objScene, strPositionName, strPosition);
          }
          else
          {
            setSceneObjectVisible(objScene, strOfficialName, false);
            setSceneObjectVisible(objScene, strPositionName, false);
          }
        }

        // With the sponsor disabled an empty name is passed. setSceneSponsorLogo then searches
        // with that name and otherwise falls back to the league logo, and the object is shown only
        // when one of them was applied.
        string strSponsor = m_bOfficialsShowSponsor == true ? m_strOfficialsSponsorFile.Trim() : string.Empty;
        bool bSponsor = setSceneSponsorLogo(objScene, "SponsorLogoImg", strSponsor, "OfficialsOn");
        setSceneObjectVisible(objScene, "SponsorLogoImg", bSponsor);

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
        }

        // The range 0 to 50 plays on every call, even when already online, and never waits,
        // whatever bWait says.
        objScene.SceneDirector.PlayRange(0, 50, false);
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "OfficialsOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void OfficialsOff()
    {
      // Both layouts are taken down, since which one is on air is not recorded.
      setSceneOffline("GameOfficials3Line", "OfficialsOff", 50, 0);
      setSceneOffline("GameOfficials4Line", "OfficialsOff", 50, 0);
    }
    
    //-----------------------------------------------------------------
    public string OfficialsSponsorFile
    {
      get { return m_strOfficialsSponsorFile; }
      set { m_strOfficialsSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool OfficialsShowSponsor
    {
      get { return m_bOfficialsShowSponsor; }
      set { m_bOfficialsShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    private string getPlayerStatsInfo(ArrayList alsStats)
    {
      // Reads only the first entry and only when it starts with Info=, returning the trimmed rest;
      // any other list gives an empty string.
      if (alsStats != null && alsStats.Count > 0)
      {
        string strInfo = (string)alsStats[0];
        if (strInfo.StartsWith("Info="))
          return strInfo.Substring(5).Trim();
      }

      return string.Empty;
    }

    //-----------------------------------------------------------------
    private void getPlayerStatsData(ArrayList alsStats, int nNdx, ref string strStatsLbl, ref string strStatsValue)
    {
      // Splits the entry at nNdx at its first = into a trimmed label and value. An entry without =
      // becomes the label with an empty value; a Type entry or an index past the end gives two
      // empty strings.
      if (alsStats != null && alsStats.Count > nNdx)
      {
        string strInfo = (string)alsStats[nNdx];
        int nVal = strInfo.IndexOf("=");
        if (nVal >= 0)
        {
          strStatsLbl = strInfo.Substring(0, nVal).Trim();
          strStatsValue = strInfo.Substring(nVal + 1).Trim();
        }
        else
        {
          strStatsLbl = strInfo;
          strStatsValue = string.Empty;
        }

        if (strStatsLbl == "Type")
        {
          strStatsLbl = string.Empty;
          strStatsValue = string.Empty;
        }
      }
      else
      {
        strStatsLbl = string.Empty;
        strStatsValue = string.Empty;
      }
    }
      
    //-----------------------------------------------------------------
    private ArrayList getPlayerStatsInfoForType(ArrayList alsStats, string strType)
    {
      if (alsStats != null && alsStats.Count > 0)
      {
        ArrayList alsInfo = new ArrayList();
        // Keeps entries that start with the type and cuts off the type plus one character, taken
        // to be the =. With type Assist, Assist=J Doe gives J Doe. Returns null rather than an
        // empty list when nothing matches.
        string s = strType + "=";
        int nStartNdx = s.Length;
        for (int i = 0; i < alsStats.Count; i++)
        {
          string strInfo = (string)alsStats[i];
          if (strInfo.StartsWith(strType))
            alsInfo.Add(strInfo.Substring(nStartNdx).Trim());
        }

        if (alsInfo.Count > 0) return alsInfo;
      }

      return null;
    }

    //-----------------------------------------------------------------
    private string getPlayerStatsType(ArrayList alsStats)
    {
      if (alsStats != null)
      {
        // Scans from the end, so the last Type= entry wins. Returns empty for a null list or when
        // there is no such entry.
        for (int i = alsStats.Count - 1; i >= 0; i--)
        {
          string strInfo = (string)alsStats[i];
          if (strInfo.StartsWith("Type="))
            return strInfo.Substring(5).Trim();
        }
      }

      return string.Empty;
    }

    //-----------------------------------------------------------------
    private string getLastName(string strName)
    {
      // Returns the part after the last space: Ann Marie Smith gives Smith, and a single word
      // comes back unchanged.
      int nIndx = strName.Trim().LastIndexOf(' ');
      if (nIndx > 0) return strName.Substring(nIndx + 1);

      return strName;
    }

    //-----------------------------------------------------------------
    public void PlayerOn(string strPlayer, string strTeam, string strNum, string strPos, ArrayList alsStats, bool bWait)
    {
      xpScene objScene = getScene("06 Player Name Key", "PlayerOn");
      if (objScene == null) return;

      // The stats type picks the panel: Profile uses Custom Text, Goal Scored the goal tag,
      // Penalty the penalty group, Player Stats the skater panel and Goalie Stats the goalie
      // panel. Each panel not chosen is hidden.
      string strStatsType = getPlayerStatsType(alsStats);

      try
      {
        m_xpEngine.Lock();
        
        setSceneTextValue(objScene, "Player Number", strNum);
        setSceneTextValue(objScene, "Player Name", strPlayer);
        setSceneTextValue(objScene, "Player Position", strPos);
        setSceneTeamLogo(objScene, "Logo", strTeam, true, "PlayerOn"); //v1.4.1

				if (strStatsType == "Profile")
				{
					setSceneTextValue(objScene, "Player Custom 1", getPlayerStatsInfo(alsStats));
					setSceneObjectVisible(objScene, "Custom Text", true);
				}
				else
				{
					setSceneObjectVisible(objScene, "Custom Text", false);
        }

        if (strStatsType == "Goal Scored")
        {
          setSceneObjectVisible(objScene, "Goal Scored", true);
          ArrayList alsInfo = getPlayerStatsInfoForType(alsStats, "Info");
          string strText = string.Empty;
          if (alsInfo != null) strText = (string)alsInfo[0];
          // The first Info entry holds the goal count, which Utilities.ThIt turns into the
          // caption. A missing or non-numeric value parses as 0.
          int nNum = 0;
          int.TryParse(strText, out nNum);
          strText = Utilities.ThIt(nNum, false) + " GOAL";
          setSceneTextValue(objScene, "Goal Scored text", strText);
        }
        else
          setSceneObjectVisible(objScene, "Goal Scored", false);

        if (strStatsType == "Penalty")
        {
          ArrayList alsInfo = getPlayerStatsInfoForType(alsStats, "Info");
          string strText = string.Empty;
          if (alsInfo != null) strText = (string)alsInfo[0];
          alsInfo = getPlayerStatsInfoForType(alsStats, "Time");
          string strTime = string.Empty;
          if (alsInfo != null) strTime = ((string)alsInfo[0]).Trim();
          setSceneObjectVisible(objScene, "Player Name Key|Penalty", true);
          setSceneTextValue(objScene, "Player Name Key|Penalty|Penalty", strText);
          setSceneTextValue(objScene, "Player Name Key|Penalty|Game Time", strTime);
        }
        else
          setSceneObjectVisible(objScene, "Player Name Key|Penalty", false);
          
        if (strStatsType.StartsWith("Goalie Stats"))
        {
          // A Goalie Stats list with more than four entries is shown on the skater panel instead;
          // the changed type then also hides the goalie panel below.
          if (alsStats.Count > 4) strStatsType = "Player Stats";
        }

        if (strStatsType == "Player Stats")
        {
          setSceneObjectVisible(objScene, "Stats 1 Skater", true);
          string strLbl = string.Empty,strVal = string.Empty;
          // Entries 0 to 4 fill the label and value pairs in order; a Type entry at any of those
          // positions blanks that pair.
          getPlayerStatsData(alsStats, 0, ref strLbl, ref strVal);
          setSceneTextValue(objScene, "Stats 1 Skater|GP", strLbl);
          setSceneTextValue(objScene, "Skater GP", strVal);
          getPlayerStatsData(alsStats, 1, ref strLbl, ref strVal);
          setSceneTextValue(objScene, "G", strLbl);
          setSceneTextValue(objScene, "Skater Goals", strVal);
          getPlayerStatsData(alsStats, 2, ref strLbl, ref strVal);
          setSceneTextValue(objScene, "A", strLbl);
          setSceneTextValue(objScene, "Skate Assists", strVal);
          getPlayerStatsData(alsStats, 3, ref strLbl, ref strVal);
          setSceneTextValue(objScene, "PTS", strLbl);
          setSceneTextValue(objScene, "Skater Points", strVal);
          getPlayerStatsData(alsStats, 4, ref strLbl, ref strVal);
          setSceneTextValue(objScene, "PIM", strLbl);
          setSceneTextValue(objScene, "Skater PIM", strVal);
        }
        else
          setSceneObjectVisible(objScene, "Stats 1 Skater", false);

        if (strStatsType.StartsWith("Goalie Stats"))
        {
          setSceneObjectVisible(objScene, "Stats 2 Goalie", true);
          string strLbl = string.Empty, strVal = string.Empty;
          getPlayerStatsData(alsStats, 0, ref strLbl, ref strVal);
          setSceneTextValue(objScene, "Stats 2 Goalie|GP", strLbl);
          setSceneTextValue(objScene, "Goalie GP", strVal);
          getPlayerStatsData(alsStats, 1, ref strLbl, ref strVal);
          setSceneTextValue(objScene, "GAA", strLbl);
          setSceneTextValue(objScene, "Goalie GAA", strVal);
          getPlayerStatsData(alsStats, 2, ref strLbl, ref strVal);
          setSceneTextValue(objScene, "SV%", strLbl);
          setSceneTextValue(objScene, "Goalie SV%", strVal);
        }
        else
          setSceneObjectVisible(objScene, "Stats 2 Goalie", false);

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 35, bWait);
        }

        // Recorded for ClearAll and PlayerOff; it does not affect how the scene is drawn.
        m_bPlayerOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "PlayerOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void PlayerOff()
    {
      // Plays 35 back to 0 when animate-off is on, and also takes down the score bar player strip
      // if it is up.
      setSceneOffline("06 Player Name Key", "PlayerOff", 35, 0);
      if (m_bPlayerSBOn == true) this.PlayerSBOff();
      m_bPlayerOn = false;
    }
    
    //-----------------------------------------------------------------
    public void PlayerSBOn(string strPlayer, string strTeam, string strNum, string strPos, ArrayList alsStats, bool bWait)
    {
      xpScene objScene = getScene("Score Bar", "PlayerSBOn");
      if (objScene == null)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "PlayerSBOn failed. Reason: 'Score Bar' scene not found.");
        return;
      }

      try
      {
        // The first call forces the bar up through BugOn, waiting, and then sets m_bScoreBugOn
        // back to false, so PlayerSBOff can tell the bar was up only for this strip.
        if (m_bPlayerSBOn == false)
        {
          m_bPlayerSBOn = true;

          if (m_bScoreBugOn == false)
          {
            BugOn(true);      // Force animation
            m_bScoreBugOn = false;
          }
        }

        // The AnimInfo frame the strip plays to: 10 for a profile line, 50 for goal or penalty
        // text.
        int nEnd = 10;
        string strStatsType = getPlayerStatsType(alsStats);
        
        bool bIsProfile = true;
        setSceneObjectVisible(objScene, "Custom Scrolling", false);
        if (strStatsType == "Goal Scored")
        {
          nEnd = 50;
          setSceneObjectVisible(objScene, "Goal", true);
          setSceneObjectVisible(objScene, "Goal Info", true);
          string strTime = string.Empty;
          string strGoalNum = string.Empty;
          string strAssists = string.Empty;

          // The goal number, time and assists come from the first Info and Time entries and every
          // Assist entry; blank assists are skipped.
          ArrayList alsInfo = getPlayerStatsInfoForType(alsStats, "Info");
          if (alsInfo != null) strGoalNum = ((string)alsInfo[0]).Trim();

          alsInfo = getPlayerStatsInfoForType(alsStats, "Time");
          if (alsInfo != null) strTime = (string)alsInfo[0];
                    
          alsInfo = getPlayerStatsInfoForType(alsStats, "Assist");
          if (alsInfo != null)
          {
            for (int i = 0; i < alsInfo.Count; i++)
            {
              string strAssist = (string)alsInfo[i];
              if (strAssist.Length < 1) continue;

              strAssist = getLastName(strAssist).ToUpper();
              if (strAssist.Length > 0)
              {
                if (strAssists.Length > 0)
                  strAssists += " AND " + strAssist;
                else
                  strAssists = strAssist;
              }
            }
          }

          // Builds text such as ABC GOAL - Smith (3) FROM JONES AND LEE AT 12:34. The count in
          // parentheses is left out for a first goal, the assists use upper-case last names, and
          // the time is added only when present.
          string strFinal = strTeam + " GOAL - " + getLastName(strPlayer);
          if (strGoalNum != "1")
            strFinal += " (" + strGoalNum + ")";
          if (strAssists.Length > 0)
            strFinal += " FROM " + strAssists;
          if (strTime.Length > 0)
            strFinal += " AT " + strTime;

          setSceneTextValue(objScene, "Goal Info", strFinal);
          bIsProfile = false;
        }
        else
        {
          setSceneObjectVisible(objScene, "Goal", false);
          setSceneObjectVisible(objScene, "Goal Info", false);
        }

        if (strStatsType == "Penalty")
        {
          nEnd = 50;
          setSceneObjectVisible(objScene, "Penalty", true);
          setSceneObjectVisible(objScene, "Penalty Info", true);
          ArrayList alsInfo = getPlayerStatsInfoForType(alsStats, "Info");
          string strType = string.Empty;
          if (alsInfo != null) strType = ((string)alsInfo[0]).Trim();
          alsInfo = getPlayerStatsInfoForType(alsStats, "Time");
          string strTime = string.Empty;
          if (alsInfo != null) strTime = ((string)alsInfo[0]).Trim();

          // Builds text such as ABC PENALTY - Smith FOR HOOKING AT 5:00, with the infraction
          // upper-cased and the time added only when present.
          string strFinal = strTeam + " PENALTY - " + getLastName(strPlayer) + " FOR " + strType.ToUpper();
          if(strTime.Length > 0) strFinal += " AT " + strTime;
          setSceneTextValue(objScene, "Penalty Info", strFinal);
          bIsProfile = false;
        }
        else
        {
          setSceneObjectVisible(objScene, "Penalty", false);
          setSceneObjectVisible(objScene, "Penalty Info", false);
        }

        if (bIsProfile == true)
        {
          // Profile line: team, number and position in parentheses, each only when present, then
          // the name and a dash, then either the profile text or up to five Label:Value stats. For
          // example ABC 12 (C) John Smith - GP:10 G:4.
          string strCustomText = string.Empty;
          if (strTeam.Length > 0) strCustomText = strTeam;
          if (strNum.Length > 0)
          {
            if (strCustomText.Length > 0)
              strCustomText += " " + strNum;
            else
              strCustomText = strNum;
          }

          if (strPos.Length > 0)
          {
            if (strCustomText.Length > 0)
              strCustomText += " (" + strPos + ")";
            else
              strCustomText = "(" + strPos + ")";
          }

          strCustomText += " " + strPlayer + " -";

          if (strStatsType == "Profile")
            strCustomText += " " + getPlayerStatsInfo(alsStats);
          else
          {
            string strStatLine = string.Empty;
            string strStatNum = string.Empty;
            for(int i = 0; i < 5; i++)
            {
              getPlayerStatsData(alsStats, i, ref strStatLine, ref strStatNum);
              // Stops at the first pair with a blank label or value, so a Type entry or a short
              // list ends the stats early.
              if (strStatLine.Length <= 0 || strStatNum.Length <= 0 || strStatLine == "Type") break;
              strCustomText += " " + strStatLine + ":" + strStatNum;
            }
          }

          setSceneTextValue(objScene, "Custom Static", strCustomText);
          setSceneObjectVisible(objScene, "Custom Static", true);
        }
        else
          setSceneObjectVisible(objScene, "Custom Static", false);

        xpAnimController animInfo = getSceneAnimController(objScene, "AnimInfo");
        // bIsOn tests the strip at the target frame. A profile already there is left alone.
        // Otherwise the forced play ignores the current position and runs from 10 when already at
        // the target, or from 0 when not, up to nEnd.
        bool bIsOn = getAnimControllerState(animInfo, nEnd);
        if (bIsProfile == false || bIsOn == false)
        {
          playAnimControllerForced(animInfo, true, bIsOn ? 10 : 0, nEnd, bWait);
        }
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "PlayerSBOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void PlayerSBOff()
    {
      xpScene objScene = getScene("Score Bar", "PlayerSBOff");
      if (objScene == null) return;

      m_bPlayerSBOn = false;
      if (objScene.IsOnline == true)
      {
        xpAnimController animInfo = getSceneAnimController(objScene, "AnimInfo");
        // Any AnimInfo position from 10 to 50 counts as on. The text objects are hidden, then the
        // strip plays from 10 back to 0 regardless of where it stood.
        if (getAnimControllerState(animInfo, 10, 50) == true)
        {
          setSceneObjectVisible(objScene, "Goal", false);
          setSceneObjectVisible(objScene, "Goal Info", false);
          setSceneObjectVisible(objScene, "Penalty", false);
          setSceneObjectVisible(objScene, "Penalty Info", false);
          setSceneObjectVisible(objScene, "Custom Static", false);
          playAnimControllerForced(animInfo, false, 10, true);
        }

        // Takes the bar down if it was up only for an overlay, otherwise redraws it with the
        // current state.
        if (m_bScoreBugOn == false)
          BugOff();
        else
          BugOn(false);
      }
    }
    
    //-----------------------------------------------------------------
    public string PlayerSponsorFile
    {
      get { return m_strPlayerSponsorFile; }
      set { m_strPlayerSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool PlayerShowSponsor
    {
      get { return m_bPlayerShowSponsor; }
      set { m_bPlayerShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public void HeroOn(string strTeamCode, string strTitle, string strSubTitle, ArrayList alsHeroes, bool bWait)
    {
      // A null list returns at once; one to three heroes pick the single, double or triple page,
      // and any other count returns without effect.
      if (alsHeroes == null) return;

      string strScene = string.Empty;
      int nLine = 3;
      int nBullets = 1;

      int nHeroCount = alsHeroes.Count;
      string[] arrPlayers = null;           // '[PlayerCount]
      string[] arrTitleObjs = null;         // '[PlayerCount]
      string[] arrHeadshotObjs = null;      // '[PlayerCount]
      string[] arrLogoObjs = null;          // '[PlayerCount]
      string[,] arrBullets = null;					// '[PlayerCount, BulletCount]
      string[,] arrLines = null;						// '[PlayerCount, LineCount]

      switch (nHeroCount)
      {
        case 1:
          strScene = "26 Single Hero Page";
          nLine = 4;
          nBullets = 2;
          arrBullets = new string[1, nBullets];
          for (int i = 0; i < nBullets; i++)
            arrBullets[0, i] = "Custom Line " + (i + nLine + 1).ToString();

          arrTitleObjs = new string[1] { "Player NUM" };
          arrPlayers = new string[1] { "Player Full Name" };
          arrHeadshotObjs = new string[1] { "Headshot" };
          arrLogoObjs = new string[1] { "Logo" };
          arrLines = new string[1, nLine];
          for (int i = 0; i < nLine; i++)
            arrLines[0, i] = "Custom Line " + (i + 1).ToString();
          break;
        case 2:
          strScene = "27 Double Hero Page";
          arrBullets = new string[2, nBullets];
          for (int i = 0; i < nBullets; i++)
            arrBullets[0, i] = "Left Line " + (i + nLine + 1).ToString();
          for (int i = 0; i < nBullets; i++)
            arrBullets[1, i] = "Right Line " + (i + nLine + 1).ToString();

          arrTitleObjs = new string[2] { "Left Player|Stats info|Player NUM", "Right Player|Stats info|Player NUM" };
          arrPlayers = new string[2] { "Left Player|Stats info|Player Full Name", "Right Player|Stats info|Player Full Name" };
          arrHeadshotObjs = new string[2] { "Left Player|Headbox|Headshot", "Right Player|Headbox|Headshot" };
          arrLogoObjs = new string[2] { "Left Player|Headbox|Logo", "Right Player|Headbox|Logo" };
          arrLines = new string[2, nLine];
          for (int i = 0; i < nLine; i++)
            arrLines[0, i] = "Left Line " + (i + 1).ToString();
          for (int i = 0; i < nLine; i++)
            arrLines[1, i] = "Right Line " + (i + 1).ToString();
          break;
        case 3:
          strScene = "28 Triple Hero Page";
          arrBullets = new string[3, nBullets];
          for (int i = 0; i < nBullets; i++)
            arrBullets[0, i] = "Left Line " + (i + nLine + 1).ToString();
          for (int i = 0; i < nBullets; i++)
            arrBullets[1, i] = "Centre Line " + (i + nLine + 1).ToString();
          for (int i = 0; i < nBullets; i++)
            arrBullets[2, i] = "Right Line " + (i + nLine + 1).ToString();

          arrTitleObjs = new string[3] { "Left Player|Stats info|Player NUM", "Centre Player|Stats info|Player NUM", "Right Player|Stats info|Player NUM" };
          arrPlayers = new string[3] { "Left Player|Stats info|Player Full Name", "Centre Player|Stats info|Player Full Name", "Right Player|Stats info|Player Full Name" };
          arrHeadshotObjs = new string[3] { "Left Player|Headbox|Headshot", "Centre Player|Headbox|Headshot", "Right Player|Headbox|Headshot" };
          arrLogoObjs = new string[3] { "Left Player|Headbox|Logo", "Centre Player|Headbox|Logo", "Right Player|Headbox|Logo" };
          arrLines = new string[3, nLine];
          for (int i = 0; i < nLine; i++)
            arrLines[0, i] = "Left Line " + (i + 1).ToString();
          for (int i = 0; i < nLine; i++)
            arrLines[1, i] = "Centre Line " + (i + 1).ToString();
          for (int i = 0; i < nLine; i++)
            arrLines[2, i] = "Right Line " + (i + 1).ToString();
          break;
        default:
          return;
      }
      
      xpScene objScene = getScene(strScene, "HeroOn");
      if (objScene == null) return;

      // Tracks whether the engine lock is held, so the catch releases it only when it was taken
      // and not yet released.
      bool bLocked = false;
      try
      {
        m_xpEngine.Lock();
        bLocked = true;
        
        setSceneTextValue(objScene, "Title", strTitle);
        setSceneTextValue(objScene, "Sub Title", strSubTitle);
        for(int i = 0; i < nHeroCount; i++)
        {
          string strPlayer = string.Empty;
          string strNum = string.Empty;
          string strHS = string.Empty;
          string strTeam = string.Empty;

          // Per hero, holds the label and value for each line, indexed by the number after Stats
          // or Value. A number outside 0 to nLine - 1 is dropped, and a suffix that does not parse
          // is read as 0 by TryParse and fills the first line.
          string[,] arrLineValues = new string[nLine, 2];
          string[] arrBulletValues = nBullets > 0 ? new string[nBullets] : null;

          ArrayList alsDetails = (ArrayList)alsHeroes[i];
          for (int j = 0; j < alsDetails.Count; j++)
          {
            string strDetail = (string)alsDetails[j];
            string strValue = string.Empty;
            if (strDetail.Length > 0)
            {
              int nVal = strDetail.IndexOf('=');
              if (nVal >= 0)
              {
                strValue = strDetail.Substring(nVal + 1).Trim();
                strDetail = strDetail.Substring(0, nVal).Trim();
              }
            }

            // Keys match exactly except the Stats, Value and Bullet families, which carry a
            // zero-based index after the word; Pos and unknown keys are ignored.
            if (strDetail == "Player")
              strPlayer = strValue;
            else if (strDetail == "Num")
              strNum = strValue;
            else if (strDetail == "Pos")
              continue;
            else if (strDetail == "TeamCode")
              strTeam = strValue;
            else if (strDetail == "Headshot")
              strHS = strValue;
            else if (strDetail.StartsWith("Stats"))
            {
              int nStat = -1;
              int.TryParse(strDetail.Substring(5), out nStat);
              if (nStat >= 0 && nStat < nLine)
                arrLineValues[nStat, 0] = strValue;
            }
            else if (strDetail.StartsWith("Value"))
            {
              int nValue = -1;
              int.TryParse(strDetail.Substring(5), out nValue);
              if (nValue >= 0 && nValue < nLine)
                arrLineValues[nValue, 1] = strValue;
            }
            else if (strDetail.StartsWith("Bullet"))
            {
              int nBullet = -1;
              int.TryParse(strDetail.Substring(6), out nBullet);
              if (nBullet >= 0 && nBullet < nBullets)
                arrBulletValues[nBullet] = strValue;
            }
          }

          if (arrPlayers != null) setSceneTextValue(objScene, arrPlayers[i], strPlayer);
          if (arrTitleObjs != null)
          {
            if (strNum.Length > 0)
            {
              setSceneObjectVisible(objScene, arrTitleObjs[i], true);
              setSceneTextValue(objScene, arrTitleObjs[i], strNum);
            }
            else
            {
              setSceneObjectVisible(objScene, arrTitleObjs[i], false);
            }
          }

          if (arrBullets != null)
          {
            for (int j = 0; j < nBullets; j++)
            {
              if (string.IsNullOrEmpty(arrBulletValues[j]) == false)
              {
                setSceneObjectVisible(objScene, arrBullets[i, j], true);
                setSceneTextValue(objScene, arrBullets[i, j], arrBulletValues[j]);
              }
              else
              {
                setSceneObjectVisible(objScene, arrBullets[i, j], false);
              }
            }
          }

          if (arrLines != null)
          {
            for (int j = 0; j < nLine; j++)
            {
              if (string.IsNullOrEmpty(arrLineValues[j, 0]) == false)
              {
                setSceneObjectVisible(objScene, arrLines[i, j], true);
                // A line is shown when its label is set and reads label - value, so GP and 10 give
                // GP - 10.
                setSceneTextValue(objScene, arrLines[i, j], arrLineValues[j, 0] + " - " + arrLineValues[j, 1]);
              }
              else
              {
                setSceneObjectVisible(objScene, arrLines[i, j], false);
              }
            }
          }

          // A hero without a team code, or whose logo file is missing, has its logo object hidden
          // by the visibility flag passed here.
          if (arrLogoObjs != null) setSceneTeamLogo(objScene, arrLogoObjs[i], strTeam, true, "HeroOn");

          if (arrHeadshotObjs != null)
          {
            if (strHS.Length > 0)
            {
              // Headshots are looked up in a subfolder named for the hero's team, falling back to
              // the page's team code and then to Custom.
              string strHSFolder = string.Empty;
              if (strTeam.Length > 0)
                strHSFolder = strTeam;
              else
                strHSFolder = strTeamCode.Length > 0 ? strTeamCode : "Custom";

              bool bHS = setSceneHeadshot(objScene, arrHeadshotObjs[i], strHS, strHSFolder, "HeroOn");
              setSceneObjectVisible(objScene, arrHeadshotObjs[i], bHS);
            }
            else
            {
              setSceneObjectVisible(objScene, arrHeadshotObjs[i], false);
            }
          }
        }

        m_xpEngine.UnLock();
        bLocked = false;

        if (objScene.IsOnline == false)
        {
          // Comes online with the main fade; the range 0 to 40 then plays on every call.
          objScene.SetOnline(0, 0, 0, m_xpTransFadeMain);          
        }

        objScene.SceneDirector.PlayRange(0, 40, bWait);

        m_bHeroOn = true;
      }
      catch (Exception er)
      {
        if (bLocked == true) m_xpEngine.UnLock();
        ErrorLog.Log(ErrorLogType._ERROR, "HeroOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void HeroOff()
    {
      // All three layouts are taken down, since which one is on air is not recorded.
      setSceneOffline("26 Single Hero Page", "HeroOff", 40, 0);
      setSceneOffline("27 Double Hero Page", "HeroOff", 40, 0);
      setSceneOffline("28 Triple Hero Page", "HeroOff", 40, 0);
      m_bHeroOn = false;
    }
    
    //-----------------------------------------------------------------
    public void PenaltyKillingOn(string strTitle, string strTeam, string strStatTitle1, string strStat1, 
     string strStatTitle2, string strStat2, bool bWait)
    {
      xpScene objScene = getScene("PenaltyKillScene", "PenaltyKillingOn");
      if (objScene == null) return;

      try
      {
        bool bIsOnline = objScene.IsOnline;
        // Background1 is hidden and the scene is put online before the lock is taken. The range 0
        // to 25 plays only when the scene was offline when the call started.
        setSceneObjectVisible(objScene, "Background1", false);
        if (bIsOnline == false) objScene.SetOnline();

        m_xpEngine.Lock();
        
        xpMaterial objTeamLogo = null;
        // The logo is the shared visitor or home material when the team string equals that side's
        // full name; any other team passes a null material to the logo object.
        if (strTeam == vteamFull) objTeamLogo = m_xpMatVisitorLogo;
        else if (strTeam == hteamFull) objTeamLogo = m_xpMatHomeLogo;

        setSceneMatValue(objScene, "TeamLogoImg", objTeamLogo);
        setSceneTextValue(objScene, "HeadTitletxt", strTitle);
        setSceneTextValue(objScene, "HeaderTxt1", strStatTitle1);
        setSceneTextValue(objScene, "HeaderTxt2", strStatTitle2);
        setSceneTextValue(objScene, "InfoTxt1", strStat1);
        setSceneTextValue(objScene, "InfoTxt2", strStat2);

        m_xpEngine.UnLock();

        if (bIsOnline == false)
          objScene.SceneDirector.PlayRange(0, 25, bWait);

        m_bPenaltyKillingOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "PenaltyKillingOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void PenaltyKillingOff()
    {
      setSceneOffline("PenaltyKillScene", "PenaltyKillingOff", 25, 0);
      m_bPenaltyKillingOn = false;
    }
    
    //-----------------------------------------------------------------
    public string PenaltyKillingSponsorFile
    {
      get { return m_strPenaltyKillingSponsorFile; }
      set { m_strPenaltyKillingSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool PenaltyKillingShowSponsor
    {
      get { return m_bPenaltyKillingShowSponsor; }
      set { m_bPenaltyKillingShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    private int[,] m_arrPPCount = new int[2, 20];
    /// <summary>
    /// Power-play chances and successes per side and period: row 0 is the visitor and row 1 home,
    /// with columns 0 to 19 for periods 1 to 20. Periods past 20 share the last column.
    /// </summary>
    private int[,] m_arrPPSuccess = new int[2, 20];
    //-----------------------------------------------------------------
    public void PowerPlayOn(string strTeam, string strPct, string strRank, string strSuccess, string strAttempts, bool bWait)
    {
      xpScene objScene = getScene("PowerPlayScene", "PowerPlayOn");
      if (objScene == null) return;

      try
      {
        bool bIsOnline = objScene.IsOnline;
        // Same order as PenaltyKillingOn: online before the lock, and the in range only when it
        // was offline at the start.
        if (bIsOnline == false) objScene.SetOnline();

        m_xpEngine.Lock();

        xpMaterial objTeamLogo = null;
        // Chooses the shared logo material by matching the full team name; a team matching neither
        // side gets a null material.
        if (strTeam == vteamFull) objTeamLogo = m_xpMatVisitorLogo;
        else if (strTeam == hteamFull) objTeamLogo = m_xpMatHomeLogo;

        setSceneMatValue(objScene, "TeamLogoImg", objTeamLogo);
        setSceneTextValue(objScene, "HeadTitletxt", strTeam);
        setSceneTextValue(objScene, "InfoTxt1", strPct);
        setSceneTextValue(objScene, "InfoTxt2", strRank);
        setSceneTextValue(objScene, "InfoTxt3", strSuccess);
        setSceneTextValue(objScene, "InfoTxt4", strAttempts);

        m_xpEngine.UnLock();

        if (bIsOnline == false)
          objScene.SceneDirector.PlayRange(0, 25, bWait);
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "PowerPlayOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void PowerPlayOff()
    {
      setSceneOffline("PowerPlayScene", "PowerPlayOff", 25, 0);
    }

    //-----------------------------------------------------------------
    public string PowerPlaySponsorFile
    {
      get { return m_strPowerPlaySponsorFile; }
      set { m_strPowerPlaySponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool PowerPlayShowSponsor
    {
      get { return m_bPowerPlayShowSponsor; }
      set { m_bPowerPlayShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public void NamePlateOn(string strFirstName, string strLastName, bool bWait)
    {
      // Shows first and last name on the name plate scene and marks the names as on; NamesOff
      // takes it down along with the host keys.
      xpScene objScene = getScene("16 Name Plate Effect", "NamesOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();
				
        setSceneTextValue(objScene, "First Name", strFirstName);
        setSceneTextValue(objScene, "Last Name", strLastName);

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 20, bWait);
        }

        m_bNamesOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "NamePlateOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void NamesOn(string strName1, string strName2, string strName3, bool bWait)
    {
      string strScene = "03 Single Host Key";
      int nNames = 1;

      // The number of names picks the scene: a second name gives the double key, and a second and
      // third the triple key. A third name without a second is ignored.
      if (strName2.Length > 0)
      {
        if (strName3.Length > 0)
        {
          nNames = 3;
          strScene = "05 Triple Host Key";
        }
        else
        {
          nNames = 2;
          strScene = "04 Double Host Key";
        }
      }

      xpScene objScene = getScene(strScene, "NamesOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();
        
        if (nNames == 1)
          setSceneTextValue(objScene, "Name", strName1);
        else if (nNames == 2)
        {
          setSceneTextValue(objScene, "Left Name", strName1);
          setSceneTextValue(objScene, "Right Name", strName2);
        }
        else if (nNames == 3)
        {
          setSceneTextValue(objScene, "Left Name", strName1);
          setSceneTextValue(objScene, "Centre Name", strName2);
          setSceneTextValue(objScene, "Right Name", strName3);
        }

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 20, bWait);
        }

        m_bNamesOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "NamesOn [" + strScene + "] failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void NamesOff()
    {
      // All four name scenes are taken down, since which one is on air is not recorded.
      setSceneOffline("16 Name Plate Effect", "NamesOff", 20, 0);
      setSceneOffline("03 Single Host Key", "NamesOff", 20, 0);
      setSceneOffline("04 Double Host Key", "NamesOff", 20, 0);
      setSceneOffline("05 Triple Host Key", "NamesOff", 20, 0);
      m_bNamesOn = false;
    }

    //-----------------------------------------------------------------
    private int[,] m_arrShotsOnGoals = new int[2, 20];
    //-----------------------------------------------------------------
    private int[,] m_arrGoals = new int[2, 20];

    public void PeriodStatsOn(string strTitle, string strVTeamCode, string strVTeamName,
     string strHTeamCode, string strHTeamName, ArrayList alsStats, bool bWait)
    {
      xpScene objScene = getScene("23 Period Summary", "PeriodStatsOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();
        
        setSceneTextValue(objScene, "Title2", strTitle);

        for (int i = 0; i < 6; i++)
        {
          string strLine = (i + 1).ToString();
          string strVLine = (i + 7).ToString();
          string strHLine = (i + 13).ToString();

          string strStats = string.Empty;
          string strVStats = string.Empty;
          string strHStats = string.Empty;
          if (i < alsStats.Count)
          {
            ArrayList alsInfo = (ArrayList)alsStats[i];
            for (int j = 0; j < alsInfo.Count; j++)
            {
              // Each entry has the form Field=Value, with field Stats, Visitor or Home.
              string[] arrDetail = ((string)alsInfo[j]).Split(new char[] { '=' });
              string strField = arrDetail[0].Trim();
              string strValue = arrDetail[1].Trim();
              if (strField == "Stats")
                strStats = strValue;
              else if (strField == "Visitor")
                strVStats = strValue;
              else if (strField == "Home")
                strHStats = strValue;
            }
          }

          setSceneTextValue(objScene, "Stat Line " + strLine, strStats);
          setSceneTextValue(objScene, "Stat Line " + strVLine, strVStats);
          setSceneTextValue(objScene, "Stat Line " + strHLine, strHStats);
        }

        setSceneTextValue(objScene, "VIS Team Name", strVTeamName);
        setSceneTextValue(objScene, "HOME Team Name", strHTeamName);

        // Quad2 carries the visitor logo and Quad3 the home logo.
        setSceneTeamLogo(objScene, "Quad2", strVTeamCode, true, "PeriodStatsOn"); //v1.4.1
        setSceneTeamLogo(objScene, "Quad3", strHTeamCode, true, "PeriodStatsOn"); //v1.4.1

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 40, bWait);
        }

        m_bPeriodStatsOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "PeriodStatsOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void PeriodStatsOff()
    {
      setSceneOffline("23 Period Summary", "PeriodStatsOff", 40, 0);
      m_bPeriodStatsOn = false;
    }
    
    //-----------------------------------------------------------------
    public void GoalsSummaryOn(string strTitle, int nVGoals, int nHGoals,
     ArrayList alsGoals, ArrayList alsVisitorStats, ArrayList alsHomeStats, bool bWait)
    {
      string strScene = string.Empty;
      int nCount = 0;
      
      // The goal count picks one of five layouts. More than four goals use the four-goal layout
      // and show only the first four.
      if (alsGoals.Count == 0)
      {
        strScene = "18 Scoring Summary NO";
      }
      else if (alsGoals.Count == 1)
      {
        strScene = "19 Scoring Summary 1G";
        nCount = 1;
      }
      else if (alsGoals.Count == 2)
      {
        strScene = "20 Scoring Summary 2G";
        nCount = 2;
      }
      else if (alsGoals.Count == 3)
      {
        strScene = "21 Scoring Summary 3G";
        nCount = 3;
      }
      else
      {
        strScene = "22 Scoring Summary 4G";
        nCount = 4;
      }

      xpScene  objScene = getScene(strScene, "GoalsSummaryOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();

        for (int i = 0; i < nCount; i++)
        {
          string strTeam = string.Empty;
          string strTime = string.Empty;
          string strType = string.Empty;
          string strScorer = string.Empty;
          string strAssists = string.Empty;

          ArrayList alsGoal = i < alsGoals.Count ? (ArrayList)alsGoals[i] : null;
          if (alsGoal != null)
          {
            for (int j = 0; j < alsGoal.Count; j++)
            {
              string strDetail = (string)alsGoal[j];
              string strValue = string.Empty;
              if (strDetail.Length > 0)
              {
                int nVal = strDetail.IndexOf('=');
                if (nVal >= 0)
                {
                  strValue = strDetail.Substring(nVal + 1).Trim();
                  strDetail = strDetail.Substring(0, nVal).Trim();

                  // Keys are matched without regard to case.
                  if (string.Compare(strDetail, "Team", true) == 0)
                    strTeam = strValue;
                  else if (string.Compare(strDetail, "Time", true) == 0)
                    strTime = strValue;
                  else if (string.Compare(strDetail, "Type", true) == 0)
                    strType = strValue;
                  else if (string.Compare(strDetail, "Scorer", true) == 0)
                    strScorer = strValue;
                  else if (string.Compare(strDetail, "Assists", true) == 0)
                    strAssists = strValue;
                }
              }
            }
          }

          string strName = (i + 1).ToString();
          // The goal type is appended to the scorer when both are present, so Smith and PP give
          // Smith - PP.
          if (strScorer.Length > 0 && strType.Length > 0)
            strScorer += " - " + strType;

          setSceneTextValue(objScene, "Goalscorer " + strName, strScorer);
          setSceneTextValue(objScene, "Assists " + strName, strAssists);
          setSceneTextValue(objScene, "Goal time " + strName, strTime);
          // The first logo object is Team Logo and later ones Team Logo2, Team Logo3 and Team
          // Logo4.
          string strLogo = "Team Logo";
          if (i > 0) strLogo += strName;
          setSceneTeamLogo(objScene, strLogo, strTeam, true, "GoalsSummaryOn");
        }

        setSceneTextValue(objScene, "Title", strTitle);
        setSceneTextValue(objScene, "Sub Title", m_vteam);
        setSceneTextValue(objScene, "Sub Title2", nVGoals.ToString());
        setSceneTextValue(objScene, "Sub Title3", m_hteam);
        setSceneTextValue(objScene, "Sub Title4", nHGoals.ToString());

        for (int i = 0; i < 2; i++)
        {
          ArrayList alsStats = (i == 0) ? alsVisitorStats : alsHomeStats;
          string strShots = "0";
          string strPP = "0/0";
          string strTeamName = i == 0 ? m_vteamName : m_hteamName;
          // The visitor row goes into Away Shots PP and the home row into Home Shots PP.
          string strName = (i == 0 ? "Away" : "Home") + " Shots PP";

          for (int j = 0; j < alsStats.Count; j++)
          {
            string strDetail = j < alsStats.Count ? (string)alsStats[j] : string.Empty;
            string strValue = string.Empty;
            if (strDetail.Length > 0)
            {
              int nVal = strDetail.IndexOf('=');
              if (nVal >= 0)
              {
                strValue = strDetail.Substring(nVal + 1).Trim();
                strDetail = strDetail.Substring(0, nVal).Trim();

                if (string.Compare(strDetail, "Shots", true) == 0)
                  strShots = strValue;
                else if (string.Compare(strDetail, "PP", true) == 0)
                  strPP = strValue;
              }
            }
          }

          // Team name, shots and PP record are joined with tabs; missing values default to 0 and
          // 0/0.
          strTeamName = strTeamName + "\t" + strShots + "\t" + strPP;
          setSceneTextValue(objScene, strName, strTeamName);
        }

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          // If menu was ON, don't play in animation - just set it online
          if (m_bGoalsSummaryOn == false)
          {
            objScene.SetOnline();
            objScene.SceneDirector.PlayRange(0, 40, bWait);
          }
          else
          {
            // Goes online at 40, the end of the in range used above, without playing it.
            objScene.SetOnline(0, 0, 40);
          }

        }

        m_bGoalsSummaryOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "GoalsSummaryOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void GoalsSummaryOff()
    {
      // All five layouts are taken down, since which one is on air is not recorded.
      setSceneOffline("18 Scoring Summary NO", "GoalsSummaryOff", 40, 0);
      setSceneOffline("19 Scoring Summary 1G", "GoalsSummaryOff", 40, 0);
      setSceneOffline("20 Scoring Summary 2G", "GoalsSummaryOff", 40, 0);
      setSceneOffline("21 Scoring Summary 3G", "GoalsSummaryOff", 40, 0);
      setSceneOffline("22 Scoring Summary 4G", "GoalsSummaryOff", 40, 0);
      m_bGoalsSummaryOn = false;
    }

    //-----------------------------------------------------------------
    public string PeriodStatsSponsorFile
    {
      get { return m_strPeriodStatsSponsorFile; }
      set { m_strPeriodStatsSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool PeriodStatsShowSponsor
    {
      get { return m_bPeriodStatsShowSponsor; }
      set { m_bPeriodStatsShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public string GoalsSummarySponsorFile
    {
      get { return m_strGoalsSummarySponsorFile; }
      set { m_strGoalsSummarySponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool GoalsSummaryShowSponsor
    {
      get { return m_bGoalsSummaryShowSponsor; }
      set { m_bGoalsSummaryShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public void LineupsOn(string strTeamCode, string strLineupType, string strP1,
     string strP2, string strP3, bool bWait)
    {
      xpScene objScene = getScene("Score Bar", "LineupsOn");
      if (objScene == null) return;

      try
      {
        // The first call forces the bar up and then restores m_bScoreBugOn, so LineupsOff can tell
        // whether to take the bar down.
        if (m_bLineupsOn == false)
        {
          m_bLineupsOn = true;
          if (m_bScoreBugOn == false)
          {
            BugOn(true);      // Force animation
            m_bScoreBugOn = false;
          }
        }

        m_xpEngine.Lock();
        
        setSceneObjectVisible(objScene, "Custom Scrolling", false);
        setSceneObjectVisible(objScene, "Goal", false);
        setSceneObjectVisible(objScene, "Goal Info", false);
        setSceneObjectVisible(objScene, "Penalty", false);
        setSceneObjectVisible(objScene, "Penalty Info", false);

        // Parts are joined with four spaces, as in ABC FORWARDS    P1    P2; empty player strings
        // are skipped.
        string strLineup = strTeamCode + " " + strLineupType;
        if (strP1.Length > 0) strLineup += "    " + strP1;
        if (strP2.Length > 0) strLineup += "    " + strP2;
        if (strP3.Length > 0) strLineup += "    " + strP3;

        setSceneTextValue(objScene, "Custom Static", strLineup);
        setSceneObjectVisible(objScene, "Custom Static", true);

        m_xpEngine.UnLock();

        xpAnimController animInfo = getSceneAnimController(objScene, "AnimInfo");
        // Any position from 10 to 50 counts as on, so a strip already up from another overlay is
        // not replayed and only its text changes.
        bool bIsOn = getAnimControllerState(animInfo, 10, 50);
        if (bIsOn == false)
        {
          playAnimController(animInfo, true, 10, bWait);
        }

        m_bLineupsOn = true;

      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "LineupsOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void LineupsOff()
    {
      xpScene objScene = getScene("Score Bar", "LineupsOff");
      if (objScene == null) return;

      m_bLineupsOn = false;
      if (objScene.IsOnline == true)
      {
        xpAnimController animInfo = getSceneAnimController(objScene, "AnimInfo");
        // Plays the strip out only when AnimInfo sits exactly at 10; a goal or penalty strip at 50
        // is left in place.
        playAnimController(animInfo, false, 10, true);
        if (m_bScoreBugOn == false)
          BugOff();
        else
          BugOn(false);
      }
    }

    //-----------------------------------------------------------------
    public string LineupsSponsorFile
    {
      get { return m_strLineupsSponsorFile; }
      set { m_strLineupsSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool LineupsShowSponsor
    {
      get { return m_bLineupsShowSponsor; }
      set { m_bLineupsShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public void Goalies2HeadOn(string strStatsType, ArrayList alsVisitor, ArrayList alsHome, bool bWait)
    {
      xpScene objScene = getScene("17 Starting Goalies Split", "Goalies2HeadOn");
      if (objScene == null) return;
      
      try
      {
        // With both lists the stats are filled and the range plays to 55, from 10 when already
        // online and from 0 otherwise. Without them only the range 0 to 10 plays.
        int nWaitStart = 0;
        int nWaitEnd = 55;
        
        //v1.0.2 Start
        if (alsVisitor != null && alsHome != null)
        {
          nWaitStart = objScene.IsOnline ? 10 : 0;

          m_xpEngine.Lock();

          for (int i = 0; i < 2; i++)
          {
            // Defaults shown when a key is missing from a goalie's list.
            string strRecord = "0";
            string strTeam = string.Empty;
            string strName = string.Empty;
            string strPlayerRecord = "0-0-0";
            string strPlayerAvg = "0.00";
            string strPlayerSV = "0.000";
            string strPlayerNum = string.Empty;
            string strExtra = string.Empty;

            ArrayList alsStats = i == 0 ? alsVisitor : alsHome;
            for (int j = 0; j < alsStats.Count; j++)
            {
              string strStatsLine = (string)alsStats[j];
              string strValue = string.Empty;
              if (strStatsLine.Length > 0)
              {
                int nVal = strStatsLine.IndexOf('=');
                if (nVal >= 0)
                {
                  strValue = strStatsLine.Substring(nVal + 1).Trim();
                  strStatsLine = strStatsLine.Substring(0, nVal).Trim();

                  if (string.Compare(strStatsLine, "Team", true) == 0)
                    strTeam = strValue;
                  else if (string.Compare(strStatsLine, "Name", true) == 0)
                    strName = strValue;
                  else if (string.Compare(strStatsLine, "Headshot", true) == 0)
                    continue;
                  else if (string.Compare(strStatsLine, "Num", true) == 0)
                    strPlayerNum = strValue;
                  else if (string.Compare(strStatsLine, "Record", true) == 0)
                    strPlayerRecord = strValue;
                  else if (string.Compare(strStatsLine, "Avg", true) == 0)
                    strPlayerAvg = strValue;
                  else if (string.Compare(strStatsLine, "SV%", true) == 0)
                    strPlayerSV = strValue;
                  else if (string.Compare(strStatsLine, "GP", true) == 0)
                    strRecord = strValue;                  
                  else if (string.Compare(strStatsLine, "Info", true) == 0)
                    strExtra = strValue;
                }
              }
            }

            if (i == 0)
            {
              setSceneTextValue(objScene, "VIS goalie num", strPlayerNum);
              setSceneTextValue(objScene, "VIS goalie full name", strName);
              setSceneTeamLogo(objScene, "VIS logo", strTeam, true, "Goalies2HeadOn"); //v1.4.1
            }
            else
            {
              setSceneTextValue(objScene, "HOME goalie num", strPlayerNum);
              setSceneTextValue(objScene, "HOME goalie full name", strName);
              setSceneTeamLogo(objScene, "HOME logo", strTeam, true, "Goalies2HeadOn"); //v1.4.1
            }

            // The stats type's leading token picks the panel. GP, shows games, average and save
            // percentage; W, splits Record into wins, losses and overtime; anything else shows the
            // Info text.
            if (strStatsType.StartsWith("GP,", StringComparison.CurrentCultureIgnoreCase))
            {
              if (i == 0)
              {
                setSceneTextValue(objScene, "VIS goalie GP", strRecord);
                setSceneTextValue(objScene, "VIS goalie GAA", strPlayerAvg);
                setSceneTextValue(objScene, "VIS goalie SV%", strPlayerSV);
                setSceneObjectVisible(objScene, "Stats 1", true);
                setSceneObjectVisible(objScene, "Stats 2", false);
                setSceneObjectVisible(objScene, "Stats 3", false);
              }
              else
              {
                setSceneTextValue(objScene, "HOME goalie GP", strRecord);
                setSceneTextValue(objScene, "HOME goalie GAA", strPlayerAvg);
                setSceneTextValue(objScene, "HOME goalie SV%", strPlayerSV);
                setSceneObjectVisible(objScene, "HOME stats 1", true);
                setSceneObjectVisible(objScene, "HOME stats 2", false);
                setSceneObjectVisible(objScene, "HOME stats 3", false);
              }
            }
            else if (strStatsType.StartsWith("W,", StringComparison.CurrentCultureIgnoreCase))
            {
              // A record of 20-10-3 gives W 20, L 10 and OT 3; any missing part shows 0.
              string[] arrRec = strPlayerRecord.Split('-');
              if (i == 0)
              {
                setSceneTextValue(objScene, "VIS goalie W", arrRec.Length > 0 ? arrRec[0] : "0");
                setSceneTextValue(objScene, "VIS goalie L", arrRec.Length > 1 ? arrRec[1] : "0");
                setSceneTextValue(objScene, "VIS goalie OT", arrRec.Length > 2 ? arrRec[2] : "0");
                setSceneObjectVisible(objScene, "Stats 1", false);
                setSceneObjectVisible(objScene, "Stats 2", true);
                setSceneObjectVisible(objScene, "Stats 3", false);
              }
              else
              {
                setSceneTextValue(objScene, "HOME goalie W", arrRec.Length > 0 ? arrRec[0] : "0");
                setSceneTextValue(objScene, "HOME goalie L", arrRec.Length > 1 ? arrRec[1] : "0");
                setSceneTextValue(objScene, "HOME goalie OT", arrRec.Length > 2 ? arrRec[2] : "0");
                setSceneObjectVisible(objScene, "HOME stats 1", false);
                setSceneObjectVisible(objScene, "HOME stats 2", true);
                setSceneObjectVisible(objScene, "HOME stats 3", false);
              }
            }
            else
            {
              if (i == 0)
              {
                setSceneTextValue(objScene, "Stats 3|Custom Text", strExtra);
                setSceneObjectVisible(objScene, "Stats 1", false);
                setSceneObjectVisible(objScene, "Stats 2", false);
                setSceneObjectVisible(objScene, "Stats 3", true);
              }
              else
              {
                setSceneTextValue(objScene, "HOME stats 3|Custom Text", strExtra);
                setSceneObjectVisible(objScene, "HOME stats 1", false);
                setSceneObjectVisible(objScene, "HOME stats 2", false);
                setSceneObjectVisible(objScene, "HOME stats 3", true);
              }
            }
          }

          m_xpEngine.UnLock();
        }
        else
        {
          nWaitEnd = 10;
        }
        //v1.0.2 End
              
        bool bPlay = true;
        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
        }
        else
        {
          // An online scene already at the end frame is not replayed, so repeating the call with
          // the same data leaves it still.
          bPlay = (objScene.SceneDirector.Position != nWaitEnd);
        }
        
        if (bPlay == true)
          objScene.SceneDirector.PlayRange(nWaitStart, nWaitEnd, bWait);

        m_bGoalies2HeadOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "Goalies2HeadOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void Goalies2HeadOff()
    {
      // A start of -1 makes setSceneOffline play the out range from the current position.
      setSceneOffline("17 Starting Goalies Split", "Goalies2HeadOff", -1, 0);
      m_bGoalies2HeadOn = false;
    }
    
    //-----------------------------------------------------------------
    public void Coach2HeadOn(ArrayList alsVisitor, ArrayList alsHome, bool bWait)
    {
      xpScene objScene = getScene("08 Coach Name Split", "Coach2HeadOn");
      if (objScene == null) return;
      
      try
      {
        int nWaitStart = 0;
        int nWaitEnd = 60;
        
        if (alsVisitor != null && alsHome != null)
        {
          // Same pattern as the goalie split: with data the range runs to 60, from 20 when already
          // online; without data it runs 0 to 20. The range plays on every call.
          nWaitStart = objScene.IsOnline ? 20 : 0;

          m_xpEngine.Lock();

          // i is 1 for the visitor and 2 for home.
          for (int i = 1; i < 3; i++)
          {
            string strName = string.Empty;
            string strExtra = string.Empty;

            ArrayList alsStats = i == 1 ? alsVisitor : alsHome;

            for (int j = 0; j < alsStats.Count; j++)
            {
              string strStatsLine = (string)alsStats[j];
              string strValue = string.Empty;
              if (strStatsLine.Length > 0)
              {
                int nVal = strStatsLine.IndexOf('=');
                if (nVal >= 0)
                {
                  strValue = strStatsLine.Substring(nVal + 1).Trim();
                  strStatsLine = strStatsLine.Substring(0, nVal).Trim();

                  if (string.Compare(strStatsLine, "Team", true) == 0)
                    continue;
                  else if (string.Compare(strStatsLine, "Name", true) == 0)
                    strName = strValue;
                  else if (string.Compare(strStatsLine, "Info", true) == 0)
                    strExtra = strValue;                  
                }
              }
            }

            if (i == 1)
            {
              setSceneTextValue(objScene, "VIS Coach|Coach Full Name", strName);
              setSceneTextValue(objScene, "VIS Coach|Custom Text", strExtra);
            }
            else
            {
              setSceneTextValue(objScene, "HOME Coach|Coach Full Name", strName);
              setSceneTextValue(objScene, "HOME Coach|Custom Text", strExtra);
            }
          }

          setSceneTeamLogo(objScene, "VIS Logo", m_vteam, true, "Coach2HeadOn"); //v1.4.1
          setSceneTeamLogo(objScene, "Home Logo", m_hteam, true, "Coach2HeadOn"); //v1.4.1

          m_xpEngine.UnLock();
        }
        else
        {
          nWaitEnd = 20;
        }

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
        }
        
        objScene.SceneDirector.PlayRange(nWaitStart, nWaitEnd, bWait);
        m_bCoach2HeadOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "Coach2HeadOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void Coach2HeadOff()
    {
      setSceneOffline("08 Coach Name Split", "Coach2HeadOff", -1, 0);
      m_bCoach2HeadOn = false;
    }
    
    //-----------------------------------------------------------------
    public void CoachOn(string strTeamCode, string strCoach, string strInfo, bool bWait)
    {
      // Sets the logo, name and info text for one coach and plays 0 to 20 only when the scene
      // comes online.
      xpScene objScene = getScene("07 Coach Name Key", "Coach2HeadOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();
                
        setSceneTeamLogo(objScene, "Logo", strTeamCode, true, "CoachOn"); //v1.4.1        
        setSceneTextValue(objScene, "Coach Full Name", strCoach);
        setSceneTextValue(objScene, "Custom Text", strInfo);

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 20, bWait);
        }

        m_bCoachOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "CoachOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void CoachOff()
    {
      setSceneOffline("07 Coach Name Key", "CoachOff", 20, 0);
      m_bCoachOn = false;
    }

    //-----------------------------------------------------------------
    public bool Goalies2HeadUseHeadshots
    {
      get { return m_bGoalies2HeadUseHeadshots; }
      set { m_bGoalies2HeadUseHeadshots = value; }
    }

    //-----------------------------------------------------------------
    public void ScratchesOn(string strTeamCity, ArrayList alsScratches, bool bWait)
    {
      xpScene objScene = getScene("ScratchesScene", "ScratchesOn");
      if (objScene == null) return;
      
      try
      {
        bool bIsOnline = objScene.IsOnline;
        
        m_xpEngine.Lock();
        
        setSceneTextValue(objScene, "BullitLineTxt", strTeamCity);

        bool bHighlight = false;
        // Up to seven entries of the form name|number|highlight. Entries without a | become blank
        // lines, and the optional third part is parsed as a boolean, so Smith|12|true highlights
        // that line.
        bool[] bHighlights = new bool[7];
        for (int i = 0; i < 7; i++)
        {
          string strDetail = i < alsScratches.Count ? ((string)alsScratches[i]).Trim() : string.Empty;
          string strPlayer = string.Empty;
          string strNum = string.Empty;
          bool bHigh = false;
          if (strDetail.Length > 0)
          {
            string[] arrPlayer = strDetail.Split('|');
            if (arrPlayer.Length > 1)
            {
              strPlayer = arrPlayer[0].Trim();
              strNum = arrPlayer[1].Trim();
              if (arrPlayer.Length > 2)
                bool.TryParse(arrPlayer[2].Trim(), out bHigh);
            }
          }

          bHighlights[i] = bHigh;
          if (bHigh == true) bHighlight = true;

          string strNdx = (i + 1).ToString();
          if (strPlayer.Length > 0)
          {
            setSceneObjectVisible(objScene, "ScratchesLinesGrp" + strNdx, true);
            setSceneTextValue(objScene, "PlayerNameTxt" + strNdx, strPlayer);
            setSceneTextValue(objScene, "PlayerNumberTxt" + strNdx, strNum);
          }
          else
          {
            setSceneObjectVisible(objScene, "ScratchesLinesGrp" + strNdx, false);
          }
        }

        // Uses the lineups sponsor settings.
        string strSponsor = m_bLineupsShowSponsor ? m_strLineupsSponsorFile.Trim() : string.Empty;
        bool bSponsor = setSceneSponsorLogo(objScene, "SponsorLogoImg", strSponsor, "ScratchesOn");
        setSceneObjectVisible(objScene, "SponsorLogoImg", bSponsor);

        m_xpEngine.UnLock();

        if (bIsOnline == false)
        {
          objScene.SetOnline();
        }
        else
        {
          // When already online the director is rewound to 0, so the range 1 to 50 replays with
          // the new lines.
          objScene.SceneDirector.Position = 0;
        }
        
        objScene.SceneDirector.PlayRange(1, 50, bWait);
        // Highlights are applied after the main range and played as a second range 60 to 90 only
        // when at least one line is highlighted.
        if (bHighlight == true)
        {
          m_xpEngine.Lock();
          for (int i = 0; i < 7; i++)
            setSceneObjectVisible(objScene, "HighlightcarrierBImg" + (i + 1).ToString(), bHighlights[i]);

          m_xpEngine.UnLock();
          objScene.SceneDirector.PlayRange(60, 90, bWait);
        }

        m_bScratchesOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ScratchesOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void ScratchesOff()
    {
      setSceneOffline("ScratchesScene", "ScratchesOff", 50, 0);
      m_bScratchesOn = false;
    }
    
    //-----------------------------------------------------------------
    public void CreditsOn(string strTitle, string strCredit1, string strCredit2, string strCredit3, bool bWait)
    {
      // Sets the title and three credit lines and plays 0 to 30 only when the scene comes online.
      xpScene objScene = getScene("33 Credits", "CreditsOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();
        
        setSceneTextValue(objScene, "Box Title", strTitle);
        setSceneTextValue(objScene, "Custom Line 1", strCredit1);
        setSceneTextValue(objScene, "Custom Line 2", strCredit2);
        setSceneTextValue(objScene, "Custom Line 3", strCredit3);

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 30, bWait);
        }

        m_bCreditsOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "CreditsOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void CreditsOff()
    {
      setSceneOffline("33 Credits", "CreditsOff", 30, 0);
      m_bCreditsOn = false;
    }
    
    //-----------------------------------------------------------------
    public string CreditsSponsorFile
    {
      get { return m_strCreditsSponsorFile; }
      set { m_strCreditsSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool CreditsShowSponsor
    {
      get { return m_bCreditsShowSponsor; }
      set { m_bCreditsShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public void CopyrightOn(string strCopyright, bool bWait)
    {
      xpScene objScene = getScene("CopyRightScene", "CopyrightOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();
        
         setSceneTextValue(objScene, "Text1", strCopyright);

         m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 5, bWait);
        }

        m_bCopyrightOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "CopyrightOn failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void CopyrightOff()
    {
      setSceneOffline("CopyRightScene", "CopyrightOff", 5, 0);
      m_bCopyrightOn = false;
    }
    
    //-----------------------------------------------------------------
    public void ThreeStarsOn(string strTitle, string strSubTitle, string strTeam1,
     string strStar1, string strTeam2, string strStar2, string strTeam3, string strStar3, bool bWait)
    {
      xpScene objScene = getScene("24 3 Stars", "ThreeStarsOn");
      if (objScene == null) return;

      try
      {
        m_xpEngine.Lock();
        
        setSceneTextValue(objScene, "Title", strTitle);
        setSceneTextValue(objScene, "Sub Title", strSubTitle);

        int nStart = 0;
        int nEnd = 0;

        // With no team given the range ends at 40. Otherwise the stars are set third, second,
        // first, and the last branch taken sets the range, which therefore belongs to the highest
        // star given: third only 50 to 90, up to second 100 to 140, up to first 150 to 190.
        if (strTeam1.Length < 1 && strTeam2.Length < 1 && strTeam3.Length < 1)
          nEnd = 40;
        else
        {
          if (strTeam3.Length > 0)
          {
            setSceneTextValue(objScene, "Goalscorer 3", strStar3);
            setSceneTeamLogo(objScene, "Team Logo3", strTeam3, true, "ThreeStarsOn"); //v1.4.1
            nStart = 50;
            nEnd = 90;
          }

          if (strTeam2.Length > 0)
          {
            setSceneTextValue(objScene, "Goalscorer 2", strStar2);
            setSceneTeamLogo(objScene, "Team Logo2", strTeam2, true, "ThreeStarsOn"); //v1.4.1
            nStart = 100;
            nEnd = 140;
          }

          if (strTeam1.Length > 0)
          {
            setSceneTextValue(objScene, "Goalscorer 1", strStar1);
            setSceneTeamLogo(objScene, "Team Logo", strTeam1, true, "ThreeStarsOn"); //v1.4.1
            nStart = 150;
            nEnd = 190;
          }
        }
        
        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
        }

        // Read after the scene is online, so a new scene starts from its current position.
        int nPos = objScene.SceneDirector.Position;

        // A director before the start, as on the first call at position 0, plays on from there
        // through the earlier reveals to the end; otherwise only this star's range replays.
        if (nPos < nStart)
        {
          objScene.SceneDirector.PlayRange(nPos, nEnd, bWait);
        }
        else
        {
          objScene.SceneDirector.PlayRange(nStart, nEnd, bWait);
        }

        m_bThreeStarsOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ThreeStarsOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void ThreeStarsOff()
    {
      xpScene objScene = getScene("24 3 Stars", "ThreeStarsOn");
      if (objScene == null) return;

      // The out range starts at the current position, which depends on how many stars were
      // revealed.
      int nPos = objScene.SceneDirector.Position;
	  setSceneOffline("24 3 Stars", "ThreeStarsOff", nPos, 0);
      m_bThreeStarsOn = false;
    }
    
    //-----------------------------------------------------------------
    public string ThreeStarsSponsorFile
    {
      get { return m_strThreeStarsSponsorFile; }
      set { m_strThreeStarsSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool ThreeStarsShowSponsor
    {
      get { return m_bThreeStarsShowSponsor; }
      set { m_bThreeStarsShowSponsor = value; }
    }
    
    //-----------------------------------------------------------------
    public void UpcomingGamesOn(ArrayList alsGame , bool bWait)
    {
      xpScene objScene = getScene("25 Upcoming Telecasts", "UpcomingGamesOn");
      if (objScene == null) return;

      try
      {
        m_xpEngine.Lock();

        string strVTeam = string.Empty;
        string strVTeamCode = string.Empty;
        string strHTeam = string.Empty;
        string strHTeamCode = string.Empty;
        string strTitle = string.Empty;
        string strSubTitle = string.Empty;
        string strGameDate = string.Empty;
        string strGameTime = string.Empty;
        string strType = string.Empty;

        for (int i = 0; i < alsGame.Count; i++)
        {
          string strField = string.Empty;
          string strValue = string.Empty;

          string strBuffer = (string)alsGame[i];
          int nVal = strBuffer.IndexOf('=');
          if (nVal >= 0)
          {
            strField = strBuffer.Substring(0, nVal).Trim();
            strValue = strBuffer.Substring(nVal + 1).Trim();
          }

          // Field names here are compared with case, unlike most of the other key=value parsers;
          // Coverage fills the Type object.
          if (string.Compare(strField, "VisitorTeam") == 0)
            strVTeam = strValue;
          else if (string.Compare(strField, "VisitorCode") == 0)
            strVTeamCode = strValue;
          else if (string.Compare(strField, "HomeTeam") == 0)
            strHTeam = strValue;
          else if (string.Compare(strField, "HomeCode") == 0)
            strHTeamCode = strValue;
          else if (string.Compare(strField, "Title") == 0)
            strTitle = strValue;
          else if (string.Compare(strField, "SubTitle") == 0)
            strSubTitle = strValue;
          else if (string.Compare(strField, "GameDate") == 0)
            strGameDate = strValue;
          else if (string.Compare(strField, "GameTime") == 0)
            strGameTime = strValue;
          else if (string.Compare(strField, "Coverage") == 0)
            strType = strValue;
        }

        setSceneTeamLogo(objScene, "VIS logo", strVTeamCode, true, "UpcomingGamesOn");
        setSceneTeamLogo(objScene, "HOME logo", strHTeamCode, true, "UpcomingGamesOn");
        setSceneTextValue(objScene, "VIS city team name", strVTeam);
        setSceneTextValue(objScene, "HOME city team name", strHTeam);
        setSceneTextValue(objScene, "Title", strTitle);
        setSceneTextValue(objScene, "Next Telecast", strSubTitle);
        setSceneTextValue(objScene, "Date", strGameDate);
        setSceneTextValue(objScene, "Time", strGameTime);
        setSceneTextValue(objScene, "Type", strType);

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, 40, bWait);
        }
        
        m_bUpcomingGameOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "UpcomingGamesOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void UpcomingGamesOff()
    {
      setSceneOffline("25 Upcoming Telecasts", "UpcomingGamesOff", 40, 0);
      m_bUpcomingGameOn = false;
    }
    
    //-----------------------------------------------------------------
    public string UpcomingGamesSponsorFile
    {
      get { return m_strUpcomingGamesSponsorFile; }
      set { m_strUpcomingGamesSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool UpcomingGamesShowSponsor
    {
      get { return m_bUpcomingGamesShowSponsor; }
      set { m_bUpcomingGamesShowSponsor = value; }
    }
    
    //-----------------------------------------------------------------
    public void ContestsOn(string strType, ArrayList alsTopTexts, ArrayList alsBotTexts, bool bWait)
    {
      string strTopField = string.Empty;
      string strBotField = string.Empty;
      string strTopHead = string.Empty;
      string strBotHead = string.Empty;

      // June 2011
      if (strType == "OHA Trivia")
      {
        // Each contest type maps to a scene and its top and bottom text objects. Question pages
        // also have heading objects that show only when their text is non-empty. An unknown type
        // is logged and nothing is shown.
        strType = "1_OHA_Trivia_question_PG1";
        strTopField = "QuestionFieldtxt";
        strBotField = "AnswerFieldtxt";
        strTopHead = "QuestionHeadtxt";
        strBotHead = "AnswerHeadtxt";
      }
      else if (strType == "OHA Winner")
      {
        strType = "2_OHA_Trivia_generic_PG1";
        strTopField = "Uppertxtfield";
        strBotField = "lowertxtfield";
      }
      else if (strType == "OHL Trivia")
      {
        strType = "1_OHL_Trivia_question_PG";
        strTopField = "QuestionFieldtxt";
        strBotField = "AnswerFieldtxt";
        strTopHead = "QuestionHeadtxt";
        strBotHead = "AnswerHeadtxt";
      }
      else if (strType == "OHL Winner")
      {
        strType = "2_OHL_Trivia_generic_PG";
        strTopField = "Uppertxtfield";
        strBotField = "lowertxtfield";
      }
      else if (strType == "OHL Good 4 You Trivia")
      {
        strType = "3_OHL_good4you_Q&A";
        strTopField = "QuestionFieldtxt";
        strBotField = "AnswerFieldtxt";
        strTopHead = "QuestionHeadtxt";
        strBotHead = "AnswerHeadtxt";
      }
      else if (strType == "OHL Good 4 You Winner")
      {
        strType = "3_OHL_Trivia_good4you_PG";
        strTopField = "Uppertxtfield";
        strBotField = "lowertxtfield";
      }
      else if (strType == "OHL Moose Trivia")
      {
        strType = "4_OHL_Trivia_Moose_PG";
        strTopField = "QuestionFieldtxt";
        strBotField = "AnswerFieldtxt";
        strTopHead = "QuestionHeadtxt";
        strBotHead = "AnswerHeadtxt";
      }
      else if (strType == "OHL Moose Winner")
      {
        strType = "4_OHL_Trivia_Moose_Winner_PG";
        strTopField = "Uppertxtfield";
        strBotField = "lowertxtfield";
      }
      else
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ContestOn failed. Reason: Unknown type '" + strType + "'");
        return;
      }

      xpScene objScene = getScene(strType, "ContestsOn");
      if (objScene == null) return;

      try
      {
        m_xpEngine.Lock();
        
        string strTop = string.Empty;
        if (alsTopTexts != null)
        {
          StringBuilder topSB = new StringBuilder();
          for (int i = 0; i < alsTopTexts.Count; i++)
          {
            // Lines are joined with newlines into one text value.
            if (i > 0) topSB.Append("\n");
            topSB.Append((string)alsTopTexts[i]);
          }

          strTop = topSB.ToString();
        }

        string strBot = string.Empty;
        if (alsBotTexts != null)
        {
          StringBuilder botSB = new StringBuilder();
          for (int i = 0; i < alsBotTexts.Count; i++)
          {
            if (i > 0) botSB.Append("\n");
            botSB.Append((string)alsBotTexts[i]);
          }

          strBot = botSB.ToString();
        }
        
        setSceneTextValue(objScene, strTopField, strTop);
        setSceneTextValue(objScene, strBotField, strBot);
        if (strTopHead.Length > 0)
        {
          bool bHasText = strTop.Length > 0;
          setSceneObjectVisible(objScene, strTopHead, bHasText);
        }

        if (strBotHead.Length > 0)
        {
          bool bHasText = strBot.Length > 0;
          setSceneObjectVisible(objScene, strBotHead, bHasText);
        }

        m_xpEngine.UnLock();

        if (objScene.IsOnline == false)
        {
          objScene.SetOnline(0, 0, 0, m_xpTransFadeMain);
        }

        // The range 0 to 200 plays on every call.
        objScene.SceneDirector.PlayRange(0, 200, bWait);
        m_bContestOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ContestsOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void ContestsOff()
    {
      // Every contest scene is taken down with a 0 to 0 range, since which one is on air is not
      // recorded.
      setSceneOffline("1_OHA_Trivia_question_PG1", "ContestsOff", 0, 0);
      setSceneOffline("2_OHA_Trivia_generic_PG1", "ContestsOff", 0, 0);
      setSceneOffline("1_OHL_Trivia_question_PG", "ContestsOff", 0, 0);
      setSceneOffline("2_OHL_Trivia_generic_PG", "ContestsOff", 0, 0);
      setSceneOffline("3_OHL_good4you_Q&A", "ContestsOff", 0, 0);
      setSceneOffline("3_OHL_Trivia_good4you_PG", "ContestsOff", 0, 0);
      setSceneOffline("4_OHL_Trivia_Moose_PG", "ContestsOff", 0, 0);
      setSceneOffline("4_OHL_Trivia_Moose_Winner_PG", "ContestsOff", 0, 0);
      m_bContestOn = false;
    }
    
    //-----------------------------------------------------------------
    public void PromosOn(string strType, bool bWait)
    {
      
      // June/2011
      if (string.Compare(strType, "Memorial Cup FS", true) == 0)
      {
        // Only two promo types are known. The chosen scene name is kept so PromosOff takes down
        // the right scene; an unknown type returns before m_strPromos changes.
        m_strPromos = "MemCupContestFS";
      }
      else if (string.Compare(strType, "Memorial Cup L3", true) == 0)
      {
        m_strPromos = "MemCupContestL3rd";
      }
      else
      {
        ErrorLog.Log(ErrorLogType._ERROR, "PromosOn failed. Reason: Unknown type '" + strType + "'");
        return;
      }
      
      try
      {
        xpScene objScene = getScene(m_strPromos, "PromosOn");
        if (objScene == null)
        {
          ErrorLog.Log(ErrorLogType._ERROR, "PromosOn failed. Reason: Unable to get scene '" + m_strPromos + "'");
          return;
        }
    
        if (objScene.IsOnline == false)
        {
          objScene.SetOnline(0, 0, 0, m_xpTransFadeMain);
        }

        objScene.SceneDirector.PlayRange(0, 200, bWait);
        // While set, BugOn skips the advantage display.
        m_bPromosOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "PromosOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void PromosOff()
    {
      // Acts only while a promo is marked on, using the scene name kept by PromosOn.
      if (m_bPromosOn == true)
      {
        setSceneOffline(m_strPromos, "PromosOff", 0, 0);
        m_bPromosOn = false;
      }
    }
    
    //-----------------------------------------------------------------
    public void FullPageListOn(string strType, string strTitle, string strSubTitle, ArrayList alsInfo, bool bWait)
    {
      string strScene = "32 Full Page Data";
      string strTitleText = "Title";
      string strSubTitleText = "Sub Title";
      string strCustomLine = "Custom Text Line ";
      int nLines = 10;
      int nDur = 40;
      // A type starting with Triple, Medium or Small, in any case, selects a lower box with 3, 2
      // or 1 lines, a Box Title and a 30-frame range. Anything else gets the full page with 10
      // lines, a sub title and range 40.
      if (strType.StartsWith("Triple", StringComparison.CurrentCultureIgnoreCase))
      {
        strScene = "31 Triple Lower Box";
        nLines = 3;
        nDur = 30;
        strTitleText = "Box Title";
        strSubTitleText = string.Empty;
        strCustomLine = "Custom Line ";
      }
      else if (strType.StartsWith("Medium", StringComparison.CurrentCultureIgnoreCase))
      {
        strScene = "30 Medium Lower Box";
        nLines = 2;
        nDur = 30;
        strTitleText = "Box Title";
        strSubTitleText = string.Empty;
        strCustomLine = "Custom Line ";
      }
      else if (strType.StartsWith("Small", StringComparison.CurrentCultureIgnoreCase))
      {
        strScene = "29 Small Lower Box";
        nLines = 1;
        nDur = 30;
        strTitleText = "Box Title";
        strSubTitleText = string.Empty;
        strCustomLine = "Custom Line ";
      }
    
      xpScene objScene = getScene(strScene, "FullPageListOn");
      if (objScene == null) return;
      
      try
      {
        m_xpEngine.Lock();
        setSceneTextValue(objScene, strTitleText, strTitle);
        if (strSubTitleText.Length > 0)
          setSceneTextValue(objScene, strSubTitleText, strSubTitle);

        for (int i = 0; i < nLines; i++)
        {
          string strValue = string.Empty;
          if (i < alsInfo.Count)
          {
            ArrayList alsData = (ArrayList)alsInfo[i];
            for (int j = 0; j < alsData.Count; j++)
            {
              // Each line item holds a Line=text entry; the first one found is used, and lines
              // past the list are blanked.
              string[] arrKeyValue = ((string)alsData[j]).Split('=');
              string strKey = arrKeyValue[0].Trim();
              string strVal = arrKeyValue[1].Trim();
              if (strKey == "Line")
              {
                strValue = strVal;
                break;
              }
            }
          }

          setSceneTextValue(objScene, strCustomLine + (i + 1).ToString(), strValue);
        }

        m_xpEngine.UnLock();
        
        if (objScene.IsOnline == false)
        {
          objScene.SetOnline();
          objScene.SceneDirector.PlayRange(0, nDur, bWait);
        }

        m_bFullPageListOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "FullPageListOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void FullPageListOff()
    {
      // All four layouts are taken down with their own out range ends.
      setSceneOffline("29 Small Lower Box", "FullPageListOff", 30, 0);
      setSceneOffline("30 Medium Lower Box", "FullPageListOff", 30, 0);
      setSceneOffline("31 Triple Lower Box", "FullPageListOff", 30, 0);
      setSceneOffline("32 Full Page Data", "FullPageListOff", 40, 0);
      m_bFullPageListOn = false;
    }
    
    //-----------------------------------------------------------------
    public string FullPageListSponsorFile
    {
      get { return m_strFullPageListSponsorFile; }
      set { m_strFullPageListSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool FullPageListShowSponsor
    {
      get { return m_bFullPageListShowSponsor; }
      set { m_bFullPageListShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public void SBInfoOn(ArrayList alsInfo, bool bWait)
    {
      xpScene objScene = getScene("Score Bar", "SBInfoOn");
      if (objScene == null)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "SBInfoOn failed. Reason: 'Score Bar' scene not found.");
        return;
      }
      
      try
      {
        // The first call forces the bar up and restores m_bScoreBugOn afterwards, so SBInfoOff
        // knows whether to remove the bar.
        if (m_bSBInfoOn == false)
        {
          m_bSBInfoOn = true;

          if (m_bScoreBugOn == false)
          {
            BugOn(true);      // Force animation
            m_bScoreBugOn = false;
          }
        }

        /*** v1.0.6 Start ***/
        setSceneObjectVisible(objScene, "Custom Scrolling", false);
        setSceneObjectVisible(objScene, "Goal", false);
        setSceneObjectVisible(objScene, "Goal Info", false);
        setSceneObjectVisible(objScene, "Penalty", false);
        setSceneObjectVisible(objScene, "Penalty Info", false);
        /*** v1.0.6 End ***/

        string strInfo = string.Empty;
        // Only the first entry of the list is shown; an empty list blanks the text.
        if (alsInfo.Count > 0) strInfo = (string)alsInfo[0];
        setSceneTextValue(objScene, "Custom Static", strInfo);
        setSceneObjectVisible(objScene, "Custom Static", true);

        xpAnimController animInfo = getSceneAnimController(objScene, "AnimInfo");
        // Any position from 10 to 50 counts as on, so only the text changes when a strip is
        // already up.
        bool bIsOn = getAnimControllerState(animInfo, 10, 50);
        if (bIsOn == false)
        {
          playAnimControllerForced(animInfo, true, 10, bWait);
        }
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "SBInfoOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void SBInfoOff()
    {
      xpScene objScene = getScene("Score Bar", "SBInfoOff");
      if (objScene == null) return;

      m_bSBInfoOn = false;
      if (objScene.IsOnline == true)
      {
        xpAnimController animInfo = getSceneAnimController(objScene, "AnimInfo");
        if (getAnimControllerState(animInfo, 10, 50) == true)
          playAnimControllerForced(animInfo, false, 10, true);

        if (m_bScoreBugOn == false)
          BugOff();
        else
          BugOn(false);
      }
     }

    //-----------------------------------------------------------------
    public void ScoreboardOn(string strTitle, string strTitle2, string strTitle3, string strVTeam, string strVCode,
     string strHTeam, string strHCode, string strVScore, string strHScore, ArrayList alsVPlayerInfos, ArrayList alsHPlayerInfos, bool bWait)
    {
      xpScene objScene = getScene("ScoreboardScene", "ScoreboardOn");
      if (objScene == null) return;
      
      try
      {
        bool bIsOnline = objScene.IsOnline;
        m_xpEngine.Lock();
        setSceneTextValue(objScene, "TitleTxt", strTitle);
        setSceneTextValue(objScene, "2ndTitleTxt", strTitle2);
        setSceneTextValue(objScene, "3rdTitleTxt", strTitle3);

        setSceneTextValue(objScene, "LeftTeamTxt", strVTeam);
        setSceneTextValue(objScene, "LeftScoreTxt", strVScore);
        setSceneTextValue(objScene, "RightTeamTxt", strHTeam);
        setSceneTextValue(objScene, "RightScoreTxt", strHScore);

        // A blank team code hides the logo instead of loading one.
        if (strVCode.Length > 0)
          setSceneTeamLogo(objScene, "LeftTeamLogo", strVCode, true, "ScoreboardOn");
        else
          setSceneObjectVisible(objScene, "LeftTeamLogo", false);

        if (strHCode.Length > 0)
          setSceneTeamLogo(objScene, "RightTeamLogo", strHCode, true, "ScoreboardOn");
        else
          setSceneObjectVisible(objScene, "RightTeamLogo", false);

        // Ten rows: visitor row i uses suffix i+1 and home row i uses i+11 for the name, goals and
        // assists objects.
        int nPlayerCount = 10;
        int nLastNdx = -1;

        for (int i = 0; i < nPlayerCount; i++)
        {
          string strNdx = (i + 1).ToString();
          string strNdx2 = (i + 11).ToString();
          bool bShow = false;
          string strVPlayer = string.Empty;
          string strVG = string.Empty;
          string strVA = string.Empty;
          string strHPlayer = string.Empty;
          string strHG = string.Empty;
          string strHA = string.Empty;

          if (i < alsVPlayerInfos.Count)
          {
            ArrayList alsInfos = (ArrayList)alsVPlayerInfos[i];
            for (int j = 0; j < alsInfos.Count; j++)
            {
              string strInfo = (string)alsInfos[j];
              int nVal = strInfo.IndexOf('=');
              // Needs = after at least one character. Field names are compared exactly and are not
              // trimmed.
              if (nVal > 0)
              {
                string strField = strInfo.Substring(0, nVal);
                strInfo = strInfo.Substring(nVal + 1).Trim();
                if (strField == "Name")
                {
                  strVPlayer = strInfo;
                  bShow = true;
                }
                else if (strField == "G")
                {
                  strVG = strInfo;
                  bShow = true;
                }
                else if (strField == "A")
                {
                  strVA = strInfo;
                  bShow = true;
                }
              }
            }
          }

          if (i < alsHPlayerInfos.Count)
          {
            ArrayList alsInfos = (ArrayList)alsHPlayerInfos[i];
            for (int j = 0; j < alsInfos.Count; j++)
            {
              string strInfo = (string)alsInfos[j];
              int nVal = strInfo.IndexOf('=');
              if (nVal > 0)
              {
                string strField = strInfo.Substring(0, nVal);
                strInfo = strInfo.Substring(nVal + 1).Trim();
                if (strField == "Name")
                {
                  strHPlayer = strInfo;
                  bShow = true;
                }
                else if (strField == "G")
                {
                  strHG = strInfo;
                  bShow = true;
                }
                else if (strField == "A")
                {
                  strHA = strInfo;
                  bShow = true;
                }
              }
            }
          }

          // Ends as the last row with visitor or home data. Rows up to it are shown, so an empty
          // row between filled rows stays visible.
          if (bShow == true) nLastNdx = i;

          setSceneTextValue(objScene, "TeameNameTxt" + strNdx, strVPlayer);
          setSceneTextValue(objScene, "GPScoreTxt" + strNdx, strVG);
          setSceneTextValue(objScene, "PTSScoreTxt" + strNdx, strVA);

          setSceneTextValue(objScene, "TeameNameTxt" + strNdx2, strHPlayer);
          setSceneTextValue(objScene, "GPScoreTxt" + strNdx2, strHG);
          setSceneTextValue(objScene, "PTSScoreTxt" + strNdx2, strHA);
        }

        for (int i = 0; i < nPlayerCount; i++)
        {
          string strNdx = (i + 1).ToString();

          setSceneObjectVisible(objScene, "StandingLineGrp" + strNdx, (i <= nLastNdx));
        }

        m_xpEngine.UnLock();

        if (bIsOnline == false)
        {
          objScene.SetOnline();
        }
        else
        {
          // When already online the director is rewound so the range 1 to 20 replays.
          objScene.SceneDirector.Position = 0;
        }

        objScene.SceneDirector.PlayRange(1, 20, bWait);

        m_bScoreboardOn = true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ScoreboardOn failed. Reason: " + er.Message);
      }
    }
    
    //-----------------------------------------------------------------
    public void ScoreboardOff()
    {
      // Plays 20 back to 1 when animate-off is on.
      setSceneOffline("ScoreboardScene", "ScoreboardOff", 20, 1);
      m_bScoreboardOn = false;
    }
    
    //-----------------------------------------------------------------
    public string ScoreboardSponsorFile
    {
      get { return m_strScoreboardSponsorFile; }
      set { m_strScoreboardSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool ScoreboardShowSponsor
    {
      get { return m_bScoreboardShowSponsor; }
      set { m_bScoreboardShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public void ClearAll()
    {
      try
      {
        // Fades off every cached scene that is online, the chroma key scene included, then resets
        // the display flags. Scenes never fetched through getScene are not touched.
        m_xpEngine.Lock();
        SceneObj objSceneObj;
        string strKey;
        
        foreach (KeyValuePair<string, SceneObj> entry in m_dctScenes)
        {
          objSceneObj = entry.Value;
          strKey = entry.Key;

          // A failure on one scene is logged and the loop moves on to the next.
          try
          {
            if (objSceneObj.Scene.IsOnline) objSceneObj.Scene.SetOffline(m_xpTransFade);
          }
          catch (Exception er)
          {
            ErrorLog.Log(ErrorLogType._ERROR, "ClearAll scenes - unable to clear Scene '" + strKey + "'. Reason: " + er.Message);
          }
        }

        m_xpEngine.UnLock();

        m_bPPShowing = false; //v1.0.5

        m_bScoreBugOn = false;
        m_bBigScoreBugOn = false;
        m_bShootoutOn = false;
        m_bCreditsOn = false;
        m_bThreeStarsOn = false;
        m_bGoalies2HeadOn = false;
        m_bUpcomingGameOn = false;
        m_bGoalsSummaryOn = false;
        m_bScratchesOn = false;
        m_bPenaltyKillingOn = false;
        m_bNamesOn = false;
        m_bPlayerOn = false;
        m_bPlayerSBOn = false;
        m_bLineupsOn = false;
        m_bSBInfoOn = false;
        m_bPeriodStatsOn = false;
        m_bContestOn = false;
        m_bPromosOn = false;
        m_strPromos = string.Empty;
        m_bFullPageListOn = false;
        m_bScoreboardOn = false;
        m_bGoalScoredVisitor = false;
        m_bGoalScoredShownVisitor = false;
        m_bGoalScoredHome = false;
        m_bGoalScoredShownHome = false;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "ClearAll scenes failed. Reason: " + er.Message);
      }
    }

    //-----------------------------------------------------------------
    public void FreeAllScenes()
    {
      try
      {
        // Drops the cached handles and the bar reference, so the next getScene fetches scenes from
        // the engine again.
        if (m_dctScenes.Count > 0) m_dctScenes.Clear();
        m_sceneBug = null;
      }
      catch { }
    }

    //-----------------------------------------------------------------
    public string arena
    {
      get { return m_arena; }
      set { m_arena = value; }
    }

    //-----------------------------------------------------------------
    public string location
    {
      get { return m_location; }
      set { m_location = value; }
    }

    //-----------------------------------------------------------------
    public string vteam
    {
      get { return m_vteam; }
      set
      {
        m_vteam = value;

        // Points the shared VisitorLogo material at the new team's logo file, found by code in the
        // league Logos folder. With no file found an empty path is passed. league must be set
        // first, since the folder comes from m_leaguePath.
        if (m_xpMatVisitorLogo != null)
        {
          try
          {
            string strLogoPath = this.findTeamLogoPath(m_vteam);
            xpBaseShader shdVisLogo = null;
            if (m_xpMatVisitorLogo.GetShaderByName("Texture2D", ref shdVisLogo))
              shdVisLogo.SetFileName(strLogoPath);
          }
          catch (Exception er)
          {
            ErrorLog.Log(ErrorLogType._ERROR, "Unable to change the Visitor Team Logo. Reason: " + er.Message);
          }
        }
      }
    }

    //-----------------------------------------------------------------
    public string vteamFull
    {
      get { return m_vteamFull; }
      set { m_vteamFull = value; }
    }

    //-----------------------------------------------------------------
    public string vteamCity
    {
      get { return m_vteamCity; }
      set { m_vteamCity = value; }
    }

    //-----------------------------------------------------------------
    public string vteamName
    {
      get { return m_vteamName; }
      set { m_vteamName = value; }
    }

    //-----------------------------------------------------------------
    public string hteam
    {
      get { return m_hteam; }
      set
      {
        m_hteam = value;
        // Same as the visitor setter, using the HomeLogo material.
        if (m_xpMatHomeLogo != null)
        {
          try
          {
            string strLogoPath = this.findTeamLogoPath(m_hteam);
            xpBaseShader shdHomeLogo = null;
            if (m_xpMatHomeLogo.GetShaderByName("Texture2D", ref shdHomeLogo))
              shdHomeLogo.SetFileName(strLogoPath);
          }
          catch (Exception er)
          {
            ErrorLog.Log(ErrorLogType._ERROR, "Unable to change the Home Team Logo. Reason: " + er.Message);
          }
        }
      }
    }

    //-----------------------------------------------------------------
    public string hteamFull
    {
      get { return m_hteamFull; }
      set { m_hteamFull = value; }
    }

    //-----------------------------------------------------------------
    public string hteamCity
    {
      get { return m_hteamCity; }
      set { m_hteamCity = value; }
    }

    //-----------------------------------------------------------------
    public string hteamName
    {
      get { return m_hteamName; }
      set { m_hteamName = value; }
    }

    //-----------------------------------------------------------------
    public bool clockCountUp
    {
      get { return m_bClockCountUp; }
      set
      {
        m_bClockCountUp = value;
        // Resets the clock text to the start of a period for the chosen direction.
        m_clock = m_bClockCountUp ? "0:00" : "20:00";
      }
    }

    //-----------------------------------------------------------------
    private int m_vscore = 0;
    /// <summary>
    /// Current game scores. The setters also copy the running total into the current period's
    /// column of m_arrGoals.
    /// </summary>
    private int m_hscore = 0;
    //-----------------------------------------------------------------
    public bool showvgoal
    {
      get { return m_bGoalShowScoredVisitor; }
      set { m_bGoalShowScoredVisitor = value; }
    }

    //-----------------------------------------------------------------
    public bool showhgoal
    {
      get { return m_bGoalShowScoredHome; }
      set { m_bGoalShowScoredHome = value; }
    }

    //-----------------------------------------------------------------
    public int vscore
    {
      get { return m_vscore; }
      set
      {
        // Only an increase while highlighting is enabled raises a pending goal and clears its
        // Shown flag; a lower or equal value is just stored.
        if (value > m_vscore)
        {
          if (m_bGoalShowScoredVisitor == true)
          {
            m_bGoalScoredVisitor = true;
            m_bGoalScoredShownVisitor = false;
          }
        }

        m_vscore = value;

        // The period index is capped at the last column, so period 25 writes column 19.
        // m_periodNum must be at least 1 here.
        int nNdx = (m_periodNum > m_arrGoals.GetLength(1) ? m_arrGoals.GetLength(1) : m_periodNum) - 1;
        m_arrGoals[0, nNdx] = m_vscore;
      }
    }

    //-----------------------------------------------------------------
    public int hscore
    {
      get { return m_hscore; }
      set
      {
        if (value > m_hscore)
        {
          if (m_bGoalShowScoredHome == true)
          {
            m_bGoalScoredHome = true;
            m_bGoalScoredShownHome = false;
          }
        }

        m_hscore = value;

        int nNdx = (m_periodNum > m_arrGoals.GetLength(1) ? m_arrGoals.GetLength(1) : m_periodNum) - 1;
        m_arrGoals[1, nNdx] = m_hscore;
      }
    }

    //-----------------------------------------------------------------
    public int getGoalCount(bool bVisitor, int nPeriod)
    {
      // A period below 1 returns the game score. Otherwise it returns the total stored for that
      // period, which is the score as it stood when last set during that period, not the goals
      // scored in it.
      if (nPeriod < 1) return bVisitor ? m_vscore : m_hscore;
      int nNdx = (nPeriod > m_arrGoals.GetLength(1) ? m_arrGoals.GetLength(1) : nPeriod) - 1;
      return m_arrGoals[bVisitor ? 0 : 1, nNdx];
    }

    //-----------------------------------------------------------------
    public bool hgoalieout
    {
      get { return m_bHGoalieOut; }
      set { m_bHGoalieOut = value; }
    }

    //-----------------------------------------------------------------
    public bool vgoalieout
    {
      get { return m_bVGoalieOut; }
      set { m_bVGoalieOut = value; }
    }

    //-----------------------------------------------------------------
    public bool hdelayedpenalty
    {
      get { return m_bHDelayedPenalty; }
      set { m_bHDelayedPenalty = value; }
    }

    //-----------------------------------------------------------------
    public bool vdelayedpenalty
    {
      get { return m_bVDelayedPenalty; }
      set { m_bVDelayedPenalty = value; }
    }

    //-----------------------------------------------------------------
    public int getPPCount(bool bVisitor, int nPeriod)
    {
      // A period below 1 sums all 20 columns for the side; otherwise one column is read with the
      // same capping.
      if (nPeriod < 1)
      {
        int nTot = 0;
        int nTeamNdx = bVisitor ? 0 : 1;
        for (int i = 0; i < m_arrPPCount.GetLength(1); i++)
          nTot += m_arrPPCount[nTeamNdx, i];

        return nTot;
      }

      int nNdx = (nPeriod > m_arrPPCount.GetLength(1) ? m_arrPPCount.GetLength(1) : nPeriod) - 1;
      return m_arrPPCount[bVisitor ? 0 : 1, nNdx];
    }

    //-----------------------------------------------------------------
    public int vppcount
    {
      get
      {
        // Reads and writes the current period's column, capped at the last column.
        int nNdx = (m_periodNum > m_arrPPCount.GetLength(1) ? m_arrPPCount.GetLength(1) : m_periodNum) - 1;
        return m_arrPPCount[0, nNdx];
      }
      set
      {
        int nNdx = (m_periodNum > m_arrPPCount.GetLength(1) ? m_arrPPCount.GetLength(1) : m_periodNum) - 1;
        m_arrPPCount[0, nNdx] = value;
      }
    }

    //-----------------------------------------------------------------
    public int hppcount
    {
      get
      {
        int nNdx = (m_periodNum > m_arrPPCount.GetLength(1) ? m_arrPPCount.GetLength(1) : m_periodNum) - 1;
        return m_arrPPCount[1, nNdx];
      }
      set
      {
        int nNdx = (m_periodNum > m_arrPPCount.GetLength(1) ? m_arrPPCount.GetLength(1) : m_periodNum) - 1;
        m_arrPPCount[1, nNdx] = value;
      }
    }

    //-----------------------------------------------------------------
    public int getPPSuccessCount(bool bVisitor, int nPeriod)
    {
      // Same layout as getPPCount: the total over all columns for a period below 1, else one
      // capped column.
      if (nPeriod < 1)
      {
        int nTot = 0;
        int nTeamNdx = bVisitor ? 0 : 1;
        for (int i = 0; i < m_arrPPSuccess.GetLength(1); i++)
          nTot += m_arrPPSuccess[nTeamNdx, i];
        return nTot;
      }

      int nNdx = (nPeriod > m_arrPPSuccess.GetLength(1) ? m_arrPPSuccess.GetLength(1) : nPeriod) - 1;
      return m_arrPPSuccess[bVisitor ? 0 : 1, nNdx];
    }

    //-----------------------------------------------------------------
    public int vppsuccess
    {
      get
      {
        int nNdx = (m_periodNum > m_arrPPSuccess.GetLength(1) ? m_arrPPSuccess.GetLength(1) : m_periodNum) - 1;
        return m_arrPPSuccess[0, nNdx];
      }
      set
      {
        int nNdx = (m_periodNum > m_arrPPSuccess.GetLength(1) ? m_arrPPSuccess.GetLength(1) : m_periodNum) - 1;
        m_arrPPSuccess[0, nNdx] = value;
      }
    }

    //-----------------------------------------------------------------
    public int hppsuccess
    {
      get
      {
        int nNdx = (m_periodNum > m_arrPPSuccess.GetLength(1) ? m_arrPPSuccess.GetLength(1) : m_periodNum) - 1;
        return m_arrPPSuccess[1, nNdx];
      }
      set
      {
        int nNdx = (m_periodNum > m_arrPPSuccess.GetLength(1) ? m_arrPPSuccess.GetLength(1) : m_periodNum) - 1;
        m_arrPPSuccess[1, nNdx] = value;
      }
    }

    //-----------------------------------------------------------------
    public int getShotCount(bool bVisitor, int nPeriod)
    {
      // Same layout for shots on goal: the total for a period below 1, else one capped column.
      if (nPeriod < 1)
      {
        int nTot = 0;
        int nTeamNdx = bVisitor ? 0 : 1;
        for (int i = 0; i < m_arrShotsOnGoals.GetLength(1); i++)
          nTot += m_arrShotsOnGoals[nTeamNdx, i];
        return nTot;
      }

      int nNdx = (nPeriod > m_arrShotsOnGoals.GetLength(1) ? m_arrShotsOnGoals.GetLength(1) : nPeriod) - 1;
      return m_arrShotsOnGoals[bVisitor ? 0 : 1, nNdx];
    }
    
    //-----------------------------------------------------------------
    public int vshots
    {
      get
      {
        // Reads and writes the current period's shot column, which BugOn shows in the bar.
        int nNdx = (m_periodNum > m_arrShotsOnGoals.GetLength(1) ? m_arrShotsOnGoals.GetLength(1) : m_periodNum) - 1;
        return m_arrShotsOnGoals[0, nNdx];
      }
      
      set
      {
        int nNdx = (m_periodNum > m_arrShotsOnGoals.GetLength(1) ? m_arrShotsOnGoals.GetLength(1) : m_periodNum) - 1;
        m_arrShotsOnGoals[0, nNdx] = value;
      }
    }

    //-----------------------------------------------------------------
    public int hshots
    {
      get
      {
        int nNdx = (m_periodNum > m_arrShotsOnGoals.GetLength(1) ? m_arrShotsOnGoals.GetLength(1) : m_periodNum) - 1;
        return m_arrShotsOnGoals[1, nNdx];
      }
      set
      {
        int nNdx = (m_periodNum > m_arrShotsOnGoals.GetLength(1) ? m_arrShotsOnGoals.GetLength(1) : m_periodNum) - 1;
        m_arrShotsOnGoals[1, nNdx] = value;
      }
    }

    //-----------------------------------------------------------------
    public string clock
    {
      get { return m_clock; }
      set
      {
        // An unchanged value returns without touching the engine.
        if (m_clock == value) return;

        m_clock = value;

        // Refresh the clock track in Xpressionist
        try
        {
          // Writes the new time into the bar only while it is online; when offline, BugOn writes
          // it on the next appearance.
          if (m_sceneBug != null && m_sceneBug.IsOnline == true)
          {
            setSceneTextValue(m_sceneBug, "Time", m_clock);
          }
        }
        catch (Exception er)
        {
          ErrorLog.Log(ErrorLogType._ERROR, "Unable to set the clock in Scorebug scene. Reason: " + er.Message);
        }
      }
    }

    //-----------------------------------------------------------------
    private string m_periodType = string.Empty;
    /// <summary>
    /// One-based current period. Every per-period index is m_periodNum - 1, capped at 19, so the
    /// value must stay at least 1.
    /// </summary>
    private int m_periodNum = 1;
    
    //-----------------------------------------------------------------
    public string periodType
    {
      get { return m_periodType; }
      set { m_periodType = value; }
    }

    //-----------------------------------------------------------------
    public int periodNum
    {
      get { return m_periodNum; }
      
      set
      {
        m_periodNum = value;
        // Periods 1 to 3 get their text from Utilities.ThIt. Later periods are overtimes: period 4
        // outside the playoffs is OT, otherwise the count past 3, so period 5 gives 2 OT and
        // period 4 in the playoffs gives 1 OT.
        if (m_periodNum <= 3) 
          m_period = Utilities.ThIt(m_periodNum, false);
        else
        {
          // Past the last column, the shared last column's shots are zeroed each time the period
          // is set, so shots there start again from 0.
          int nNdx = m_arrShotsOnGoals.GetLength(1);
          if (m_periodNum > nNdx)
          {
            nNdx--;
            m_arrShotsOnGoals[0, nNdx] = 0;
            m_arrShotsOnGoals[1, nNdx] = 0;
          }

          if (m_periodNum == 4 && !playoffs)
            m_period = "OT";
          else
            m_period = (m_periodNum - 3).ToString() + " OT";
        }
      }
    }

    //-----------------------------------------------------------------
    private string m_period = "1st";
    //-----------------------------------------------------------------
    public string period
    {
      get { return m_period; }
    }

    //-----------------------------------------------------------------
    private string m_msg = string.Empty;
    //-----------------------------------------------------------------
    public string msg
    {
      get { return m_msg; }
      set
      {
        m_msg = value;
      }
    }

    //-----------------------------------------------------------------
    private string m_sponsor = string.Empty;
    //-----------------------------------------------------------------
    public string sponsor
    {
      get { return m_sponsor; }
      set
      {
        m_sponsor = value;
      }
    }

    //-----------------------------------------------------------------
    private int m_vPen1 = 0;
    /// <summary>
    /// Together with m_vPen1, these hold the remaining penalty time in seconds for two slots per
    /// side, with 0 meaning the slot is free; CalcPenClock reads them.
    /// </summary>
    private int m_vPen2 = 0;
    private int m_hPen1 = 0;
    private int m_hPen2 = 0;

    //-----------------------------------------------------------------
    public int vPen1
    {
      get { return m_vPen1; }
      set
      {
        m_vPen1 = value;
      }
    }

    //-----------------------------------------------------------------
    public int vPen2
    {
      get { return m_vPen2; }
      set
      {
        m_vPen2 = value;
      }
    }

    //-----------------------------------------------------------------
    public int hPen1
    {
      get { return m_hPen1; }
      set
      {
        m_hPen1 = value;
      }
    }

    //-----------------------------------------------------------------
    public int hPen2
    {
      get { return m_hPen2; }
      set
      {
        m_hPen2 = value;
      }
    }

    //-----------------------------------------------------------------
    private string m_vPen1Player = string.Empty;
    /// <summary>
    /// Together with m_vPen1Player, these hold the jersey text shown next to each slot's clock.
    /// </summary>
    private string m_vPen2Player = string.Empty;
    private string m_hPen1Player = string.Empty;
    private string m_hPen2Player = string.Empty;

    //-----------------------------------------------------------------
    public string vPen1Player
    {
      get { return m_vPen1Player; }
      set { m_vPen1Player = value; }
    }

    //-----------------------------------------------------------------
    public string vPen2Player
    {
      get { return m_vPen2Player; }
      set { m_vPen2Player = value; }
    }

    //-----------------------------------------------------------------
    public string hPen1Player
    {
      get { return m_hPen1Player; }
      set { m_hPen1Player = value; }
    }

    //-----------------------------------------------------------------
    public string hPen2Player
    {
      get { return m_hPen2Player; }
      set { m_hPen2Player = value; }
    }

    //-----------------------------------------------------------------
    private string m_league = string.Empty;
    private string m_leaguePath = string.Empty;

    //-----------------------------------------------------------------
    public string league
    {
      get { return m_league; }
      set
      {
        m_league = value;
        // The league folder under Globals.LeaguesFolder holds the Logos, Sponsors and Headshots
        // folders the find methods search. It is created when missing, and a failure is only
        // logged.
        m_leaguePath = Globals.LeaguesFolder + m_league + "\\";
        if (Directory.Exists(m_leaguePath) == false)
        {
          try
          {
            if (Directory.Exists(Globals.LeaguesFolder) == false) Directory.CreateDirectory(Globals.LeaguesFolder);
            ErrorLog.Log("Creating data for League '" + m_league + "'");
            Directory.CreateDirectory(m_leaguePath);
          }
          catch (Exception er)
          {
            ErrorLog.Log(ErrorLogType._ERROR, "Unable to create data folder for the league '" + m_league + "'. Reason: " + er.Message);
          }
        }
      }
    }

    //-----------------------------------------------------------------
    private string m_strLeagueLogoFile = string.Empty;
    //-----------------------------------------------------------------
    public string leagueLogo
    {
      get { return m_strLeagueLogoFile; }
      set
      {
        m_strLeagueLogoFile = value;
        // The file is only checked here; setSceneSponsorLogo resolves it again when it needs the
        // league logo as a fallback.
        if (m_strLeagueLogoFile.Length > 0)
        {
          string strLeagueLogo = findTeamLogoPath(m_strLeagueLogoFile);
          if (strLeagueLogo.Length < 1)
            ErrorLog.Log(ErrorLogType._ERROR, "Unable to locate the logo file '" + m_strLeagueLogoFile + "' for '" + m_league + "'.");
        }
      }
    }

    //-----------------------------------------------------------------
    private bool m_playoffs = false;
    //-----------------------------------------------------------------
    public bool playoffs
    {
      get { return m_playoffs; }
      set { m_playoffs = value; }
    }

    //-----------------------------------------------------------------
    public bool animateOff
    {
      // Stored globally and read by setSceneOffline to choose between playing an out range and
      // fading.
      get { return Globals.AnimateOff; }
      set { Globals.AnimateOff = value; }
    }

    //-----------------------------------------------------------------
    private bool m_bSBPowerPlayOn = false;
    //-----------------------------------------------------------------
    public bool SBPowerPlayOn
    {
      // Read-only for the client; BugOn sets the field.
      get { return m_bSBPowerPlayOn; }
    }

    //-----------------------------------------------------------------
    public bool SBPowerPlayAutoShowSponsor
    {
      get { return m_bSBPowerPlayAutoShowSponsor; }
      set { m_bSBPowerPlayAutoShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public bool SBPowerPlayAutoShowStats
    {
      get { return m_bSBPowerPlayAutoShowStats; }
      set { m_bSBPowerPlayAutoShowStats = value; }
    }

    //-----------------------------------------------------------------
    public bool SBPowerPlayShowSponsor
    {
      get { return m_bSBPowerPlayShowSponsor; }
      set { m_bSBPowerPlayShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    public bool SBPowerPlayUseSponsor
    {
      get { return m_bSBPowerPlayUseSponsor; }
      set { m_bSBPowerPlayUseSponsor = value; }
    }

    //-----------------------------------------------------------------
    private string m_strSBPowerPlaySponsorFile = string.Empty;
    //-----------------------------------------------------------------
    public string SBPowerPlaySponsorFile
    {
      get { return m_strSBPowerPlaySponsorFile; }
      set { m_strSBPowerPlaySponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool BigScoreShowTeam
    {
      get { return m_bBigScoreShowTeam; }
      set { m_bBigScoreShowTeam = value; }
    }

    //-----------------------------------------------------------------
    public bool BigScoreShowSponsor
    {
      get { return m_bBigScoreShowSponsor; }
      set { m_bBigScoreShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    private string m_strBigScoreSponsorFile = string.Empty;
    //-----------------------------------------------------------------
    public string BigScoreSponsorFile
    {
      get { return m_strBigScoreSponsorFile; }
      set { m_strBigScoreSponsorFile = value; }
    }

    //-----------------------------------------------------------------
    public bool ShotsOnGoalShowSponsor
    {
      get { return m_bShotsOnGoalShowSponsor; }
      set { m_bShotsOnGoalShowSponsor = value; }
    }

    //-----------------------------------------------------------------
    private string m_strShotsOnGoalSponsorFile = string.Empty;
    //-----------------------------------------------------------------
    public string ShotsOnGoalSponsorFile
    {
      get { return m_strShotsOnGoalSponsorFile; }
      set { m_strShotsOnGoalSponsorFile = value; }
    }
    #endregion

    #region local methods

    //-----------------------------------------------------------------
    private void CalcPenClock(out ManAdvantage ma, out bool ppForHome,
     out string penClock, out string strVPen1Clock, out string strVPen2Clock, out string strHPen1Clock, out string strHPen2Clock,
     out string strVPen1Num, out string strVPen2Num, out string strHPen1Num, out string strHPen2Num)
    {
      // Times are whole seconds, where 0 means no penalty. They are shown as minutes and two-digit
      // seconds, so 95 gives 1:35.
      int nVPen1 = vPen1;
      int nVPen2 = vPen2;
      
      int nHPen1 = hPen1;
      int nHPen2 = hPen2;
      
      // Defaults cover any combination not matched by the tests below.
      ma = ManAdvantage.MA_5on5;
      ppForHome = true;
      penClock = string.Empty;
      strVPen1Clock = strVPen2Clock = strHPen1Clock = strHPen2Clock = string.Empty;
      strVPen1Num = strVPen2Num = strHPen1Num = strHPen2Num = string.Empty;

      // No penalty running: even strength with no clocks.
      if (nVPen1 == 0 && nVPen2 == 0 && nHPen1 == 0 && nHPen2 == 0)
      {
        ma = ManAdvantage.MA_5on5;
        ppForHome = true;
        penClock = string.Empty;
        return;
      }

      /*** 4 on 4 test ***/
      if ((nVPen1 != 0 && nVPen2 == 0) || (nVPen1 == 0 && nVPen2 != 0))
      {
        // One penalty per side is 4 on 4 with no PP clock. Each side's running penalty goes into
        // its first slot, whichever of Pen1 or Pen2 holds it.
        if ((nHPen1 != 0 && nHPen2 == 0) || (nHPen1 == 0 && nHPen2 != 0))
        {
          ma = ManAdvantage.MA_4on4;
          ppForHome = true;
          penClock = string.Empty;

          if (nHPen1 != 0)
          {
            strHPen1Clock = (nHPen1 / 60).ToString() + ":" + (nHPen1 % 60).ToString("0#");
            strHPen1Num = hPen1Player;
          }
          else
          {
            strHPen1Clock = (nHPen2 / 60).ToString() + ":" + (nHPen2 % 60).ToString("0#");
            strHPen1Num = hPen2Player;
          }

          if (nVPen1 != 0)
          {
            strVPen1Clock = (nVPen1 / 60).ToString() + ":" + (nVPen1 % 60).ToString("0#");
            strVPen1Num = vPen1Player;
          }
          else
          {
            strVPen1Clock = (nVPen2 / 60).ToString() + ":" + (nVPen2 % 60).ToString("0#");
            strVPen1Num = vPen2Player;
          }
          
          return;
        }
      }
      /*** 4 on 4 test ***/

      /*** 5 on 4 test ***/
      if ((nVPen1 != 0 && nVPen2 == 0) || (nVPen1 == 0 && nVPen2 != 0))
      {
        // One visitor penalty and none for home gives the home side a 5 on 4, with the visitor
        // penalty as the PP clock.
        if (nHPen1 == 0 && nHPen2 == 0)
        {
          ma = ManAdvantage.MA_5on4;
          ppForHome = true;

          if (nVPen1 != 0)
          {
            strVPen1Clock = (nVPen1 / 60).ToString() + ":" + (nVPen1 % 60).ToString("0#");
            strVPen1Num = vPen1Player;
          }
          else
          {
            strVPen1Clock = (nVPen2 / 60).ToString() + ":" + (nVPen2 % 60).ToString("0#");
            strVPen1Num = vPen2Player;
          }

          penClock = strVPen1Clock;
          return;
        }
      }

      if ((nHPen1 != 0 && nHPen2 == 0) || (nHPen1 == 0 && nHPen2 != 0))
      {
        if (nVPen1 == 0 && nVPen2 == 0)
        {
          // The mirror case: one home penalty and none for the visitors gives the visitors the
          // power play, timed by the home penalty.
          ma = ManAdvantage.MA_5on4;
          ppForHome = false;

          if (nHPen1 != 0)
          {
            strHPen1Clock = (nHPen1 / 60).ToString() + ":" + (nHPen1 % 60).ToString("0#");
            strHPen1Num = hPen1Player;
          }
          else
          {
            strHPen1Clock = (nHPen2 / 60).ToString() + ":" + (nHPen2 % 60).ToString("0#");
            strHPen1Num = hPen2Player;
          }

          penClock = strHPen1Clock;
          return;
        }
      }
      /*** 5 on 4 test ***/

      /*** 5 on 5 with penalties test ***/
      if (nVPen1 != 0 && nVPen2 != 0 && nHPen1 != 0 && nHPen2 != 0)
      {
        // Two penalties on each side is reported as 3 on 3 with all four clocks shown and no PP
        // clock.
        ma = ManAdvantage.MA_3on3;
        ppForHome = true;
        penClock = string.Empty;

        strHPen1Clock = (nHPen1 / 60).ToString() + ":" + (nHPen1 % 60).ToString("0#");
        strHPen2Clock = (nHPen2 / 60).ToString() + ":" + (nHPen2 % 60).ToString("0#");

        strVPen1Clock = (nVPen1 / 60).ToString() + ":" + (nVPen1 % 60).ToString("0#");
        strVPen2Clock = (nVPen2 / 60).ToString() + ":" + (nVPen2 % 60).ToString("0#");

        strHPen1Num = hPen1Player;
        strHPen2Num = hPen2Player;

        strVPen1Num = vPen1Player;
        strVPen2Num = vPen2Player;

        return;
      }
      /*** 5 on 5 with penalties test ***/

      /*** 5 on 3 tests ***/
      if (nVPen1 == 0 && nVPen2 == 0 && nHPen1 != 0 && nHPen2 != 0)
      {
        // Two home penalties and none for the visitors give the visitors a 5 on 3. The PP clock is
        // the shorter of the two, so 120 and 45 seconds give 0:45.
        ma = ManAdvantage.MA_5on3;
        ppForHome = false;

        strHPen1Clock = (nHPen1 / 60).ToString() + ":" + (nHPen1 % 60).ToString("0#");
        strHPen2Clock = (nHPen2 / 60).ToString() + ":" + (nHPen2 % 60).ToString("0#");
        
        strHPen1Num = hPen1Player;
        strHPen2Num = hPen2Player;

        penClock = nHPen1 > nHPen2 ? strHPen2Clock : strHPen1Clock;

        return;
      }

      if (nHPen1 == 0 && nHPen2 == 0 && nVPen1 != 0 && nVPen2 != 0)
      {
        // The mirror case: two visitor penalties give the home side a 5 on 3, timed by the shorter
        // visitor penalty.
        ma = ManAdvantage.MA_5on3;
        ppForHome = true;

        strVPen1Clock = (nVPen1 / 60).ToString() + ":" + (nVPen1 % 60).ToString("0#");
        strVPen2Clock = (nVPen2 / 60).ToString() + ":" + (nVPen2 % 60).ToString("0#");

        strVPen1Num = vPen1Player;
        strVPen2Num = vPen2Player;

        penClock = nVPen1 > nVPen2 ? strVPen2Clock : strVPen1Clock;

        return;
      }
      /*** 5 on 3 tests ***/

      /*** 4 on 3 tests ***/
      if ((nVPen1 != 0 && nVPen2 == 0) || (nVPen1 == 0 && nVPen2 != 0))
      {
        if (nHPen1 != 0 && nHPen2 != 0)
        {
          ma = ManAdvantage.MA_4on3;
          ppForHome = false;

          strHPen1Clock = (nHPen1 / 60).ToString() + ":" + (nHPen1 % 60).ToString("0#");
          strHPen2Clock = (nHPen2 / 60).ToString() + ":" + (nHPen2 % 60).ToString("0#");
          
          strHPen1Num = hPen1Player;
          strHPen2Num = hPen2Player;

          // The single visitor penalty, from whichever slot holds it, is compared with both home
          // penalties.
          int nSelPen = nVPen1 != 0 ? nVPen1 : nVPen2;

          if (nVPen1 != 0)
          {
            strVPen1Clock = (nVPen1 / 60).ToString() + ":" + (nVPen1 % 60).ToString("0#");
            strVPen1Num = vPen1Player;
          }
          else
          {
            strVPen1Clock = (nVPen2 / 60).ToString() + ":" + (nVPen2 % 60).ToString("0#");
            strVPen1Num = vPen2Player;
          }

          // If both home penalties are at least as long as the visitor's, the clock shows the
          // longer one; otherwise the shorter. With a visitor penalty of 60, home penalties of 90
          // and 120 give 2:00, and 30 and 120 give 0:30.
          if (nHPen1 >= nSelPen && nHPen2 >= nSelPen)
            penClock = nHPen1 > nHPen2 ? strHPen1Clock : strHPen2Clock;
          else
            penClock = nHPen1 > nHPen2 ? strHPen2Clock : strHPen1Clock;

          return;
        }
      }

      if ((nHPen1 != 0 && nHPen2 == 0) || (nHPen1 == 0 && nHPen2 != 0))
      {
        if (nVPen1 != 0 && nVPen2 != 0)
        {
          // The mirror 4 on 3 for the home side. This is the last test, so combinations that match
          // none of the tests keep the even-strength defaults.
          ma = ManAdvantage.MA_4on3;
          ppForHome = true;

          strVPen1Clock = (nVPen1 / 60).ToString() + ":" + (nVPen1 % 60).ToString("0#");
          strVPen2Clock = (nVPen2 / 60).ToString() + ":" + (nVPen2 % 60).ToString("0#");

          strVPen1Num = vPen1Player;
          strVPen2Num = vPen2Player;

          int nSelPen = nHPen1 != 0 ? nHPen1 : nHPen2;

          if (nHPen1 != 0)
          {
            strHPen1Clock = (nHPen1 / 60).ToString() + ":" + (nHPen1 % 60).ToString("0#");
            strHPen1Num = hPen1Player;
          }
          else
          {
            strHPen1Clock = (nHPen2 / 60).ToString() + ":" + (nHPen2 % 60).ToString("0#");
            strHPen1Num = hPen2Player;
          }

          // Same rule as the visitor case: the longer visitor penalty when both outlast the home
          // one, else the shorter.
          if (nVPen1 >= nSelPen && nVPen2 >= nSelPen)
            penClock = nVPen1 > nVPen2 ? strVPen1Clock : strVPen2Clock;
          else
            penClock = nVPen1 > nVPen2 ? strVPen2Clock : strVPen1Clock;
        }
      }
      /*** 4 on 3 tests ***/
    }

    //-----------------------------------------------------------------
    private string findTeamLogoPath(string strTeam)
    {
      // Returns the first file GetFiles lists in the league Logos folder whose base name is the
      // code, with any extension, so ABC matches ABC.png. A blank code, a missing folder or no
      // match give an empty string.
      if (strTeam.Trim().Length > 0)
      {
        string strLogoPath = m_leaguePath + "Logos\\";
        DirectoryInfo folder = new DirectoryInfo(strLogoPath);
        if (folder.Exists)
        {
          FileInfo[] files = folder.GetFiles(strTeam + ".*", SearchOption.TopDirectoryOnly);
          if (files.Length > 0) return files[0].FullName;
        }
      }

      return string.Empty;
    }

    //-----------------------------------------------------------------
    private string findSponsorLogoPath(string strFile)
    {
      // Same search in the Sponsors folder; the name is not checked for blanks first.
      string strLogoPath = m_leaguePath + "Sponsors\\";
      DirectoryInfo folder = new DirectoryInfo(strLogoPath);
      if (folder.Exists)
      {
        FileInfo[] files = folder.GetFiles(strFile + ".*", SearchOption.TopDirectoryOnly);
        if (files.Length > 0) return files[0].FullName;
      }

      return string.Empty;
    }

    //-----------------------------------------------------------------
    private string findHeadshotPath(string strFile, string strSubFolder)
    {
      // The subfolder is added when given, as in Headshots\ABC\; an empty one searches the
      // Headshots folder itself.
      string strHeadshotsFolder = m_leaguePath + "Headshots\\" +
        (strSubFolder.Length > 0 ? strSubFolder + "\\" : string.Empty);
      DirectoryInfo folder = new DirectoryInfo(strHeadshotsFolder);

      if (folder.Exists)
      {
        FileInfo[] files = folder.GetFiles(strFile + ".*", SearchOption.TopDirectoryOnly);
        if (files.Length > 0) return files[0].FullName;
      }

      return string.Empty;
    }

    //-----------------------------------------------------------------
    private xpScene getScene(string strSceneName, string strActionName)
    {
      // Check if we already got the Scene
      SceneObj objSceneObj = null;
      // The cache is checked first. On a miss the scene is fetched and stored only when found;
      // failures are logged with the calling action's name and return null.
      if (m_dctScenes.TryGetValue(strSceneName, out objSceneObj) == false)
      {
        xpScene objScene = null;
        string strErr = string.Empty;

        try
        {  
          m_xpEngine.GetSceneByName(strSceneName, ref objScene, true);
          if (objScene == null) strErr = "Scene not found";
        }
        catch (Exception er)
        {
          strErr = er.Message;
        }

        if (strErr.Length > 0)
        {
          objSceneObj = null;
          ErrorLog.Log(ErrorLogType._ERROR, strActionName + " failed to get Scene '" + strSceneName + "'. Reason: " + strErr);
        }
        else
        {
          objSceneObj = new SceneObj(objScene);
          m_dctScenes.Add(strSceneName, objSceneObj);
        }
      }

      return objSceneObj == null ? null : objSceneObj.Scene;
    }

    //-----------------------------------------------------------------
    private xpAnimController getSceneAnimController(xpScene objScene, string strAnimName)
    {
      xpAnimController anmCtrlr = null;

      // Existence is checked before fetching. A missing controller is logged and returns null,
      // which the play and state helpers treat as off and leave alone.
      if (objScene.AnimControllerExistsByName(strAnimName) == false || objScene.GetAnimControllerByName(strAnimName, ref anmCtrlr) == false)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "Unable to get animController '" + strAnimName + "'");
        return null;
      }

      return anmCtrlr;
    }

    //-----------------------------------------------------------------
    private bool playAnimControllerForced(xpAnimController anmCtrlr, bool bOn, int nOffPos, int nOnPos, bool bWait)
    {
      // Plays regardless of the current position: on plays from nOffPos to nOnPos, off plays from
      // nOnPos back to nOffPos.
      if (anmCtrlr != null)
      {
        if (bOn)
        {
          anmCtrlr.PlayRange(nOffPos, nOnPos, bWait);
          return true;
        }
        else if (bOn == false)
        {
          anmCtrlr.PlayRange(nOnPos, nOffPos, bWait);
          return true;
        }

      }

      return false;
    }

    //-----------------------------------------------------------------
    private bool playAnimControllerForced(xpAnimController anmCtrlr, bool bOn, int nOnPos, bool bWait)
    {
      // Off position 0, so on plays 0 to nOnPos and off plays back to 0.
      return this.playAnimControllerForced(anmCtrlr, bOn, 0, nOnPos, bWait);
    }

    //-----------------------------------------------------------------
    private bool playAnimController(xpAnimController anmCtrlr, bool bOn, int nOffPos, int nOnPos, bool bWait)
    {
      if (anmCtrlr != null)
      {
        // Guarded version: on plays only from at or before nOffPos, and off only from exactly
        // nOnPos. A controller mid-way or already in place is left alone and false is returned.
        if (bOn == true && anmCtrlr.Position <= nOffPos)
        {
          anmCtrlr.PlayRange(nOffPos, nOnPos, bWait);
          return true;
        }
        else if (bOn == false && anmCtrlr.Position == nOnPos)
        {
          anmCtrlr.PlayRange(nOnPos, nOffPos, bWait);
          return true;
        }
      }

      return false;
    }
    
    //-----------------------------------------------------------------
    private bool playAnimController(xpAnimController anmCtrlr, bool bOn, int nOnPos, bool bWait)
    {
      // Off position 0 for the common case.
      return this.playAnimController(anmCtrlr, bOn, 0, nOnPos, bWait);
    }

    //-----------------------------------------------------------------
    private bool getAnimControllerState(xpAnimController anmCtrlr, int nOnPos)
    {
      // On means exactly at the given frame; a null controller reads as off.
      return (anmCtrlr != null && anmCtrlr.Position == nOnPos);
    }

    //-----------------------------------------------------------------
    private bool getAnimControllerState(xpAnimController anmCtrlr, int nOnPosMin, int nOnPosMax)
    {
      // On means anywhere in the inclusive range; a null controller reads as off.
      return (anmCtrlr != null && anmCtrlr.Position >= nOnPosMin && anmCtrlr.Position <= nOnPosMax);
    }

    //-----------------------------------------------------------------
    private xpBaseObject getSceneObject(xpScene objScene, string strObjName)
    {
      xpBaseObject objBase = null;

      // Names containing | are paths: the first part is a top-level object and each later part a
      // child, matched without regard to case among siblings, as in Left Player|Headbox|Logo. A
      // missing step returns null; a name starting with | takes the plain lookup.
      int nPipePos = strObjName.IndexOf('|');
      if (nPipePos > 0)
      {
        string[] arrSubPath = strObjName.Split('|');
        if (objScene.ObjectExistsByName(arrSubPath[0])) objScene.GetObjectByName(arrSubPath[0], out objBase);
        if (objBase == null) return null;

        for (int i = 1; i < arrSubPath.Length; i++)
        {
          xpBaseObject childObj = null;
          objBase.GetFirstChild(out childObj);
          while (childObj != null && string.Compare(childObj.Name, arrSubPath[i], true) != 0)
          {
            childObj.GetNextSibling(out childObj);
          }

          if (childObj == null)
          {
            objBase = null;
            break;
          }
          else objBase = childObj;
        }
      }
      else if (objScene.ObjectExistsByName(strObjName))
      {
        objScene.GetObjectByName(strObjName, out objBase);
      }
      
      return objBase;
    }

    //-----------------------------------------------------------------
    private void setSceneObjectVisible(xpScene objScene, string strObjName, bool bVisible)
    {
      // A missing object is skipped silently, so a scene without it is unaffected.
      xpBaseObject objBaseObj = this.getSceneObject(objScene, strObjName);
      if (objBaseObj != null) objBaseObj.Visible = bVisible;
    }

    //-----------------------------------------------------------------
    private void setObjectVisible(xpBaseObject objBase, bool bVisible)
    {
      if (objBase != null) objBase.Visible = bVisible;
    }

    //-----------------------------------------------------------------
    private bool setSceneOffline(string strSceneName, string strActionName, int nStart, int nEnd)
    {
      // Resolves the scene through the cache; an unknown name returns false without an error
      // beyond getScene's log.
      xpScene objScene = getScene(strSceneName, strActionName);
      return this.setSceneOffline(objScene, strActionName, nStart, nEnd);
    }

    //-----------------------------------------------------------------
    private bool setSceneOffline(xpScene objScene, string strActionName, int nStart, int nEnd)
    {
      // A missing scene returns false. An offline scene counts as success with nothing done.
      if (objScene == null) return false;

      try
      {
        if (objScene.IsOnline == true)
        {
          if (Globals.AnimateOff)
          {
            // With animate-off set, the out range plays to completion before the scene goes
            // offline; a negative start means the current position.
            if (nStart < 0) nStart = objScene.SceneDirector.Position;
            objScene.SceneDirector.PlayRange(nStart, nEnd, true);
            objScene.SetOffline();
          }
          else
          {
            // Without animate-off the scene fades off with m_xpTransFade.
            objScene.SetOffline(m_xpTransFade);
          }
        }

        return true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, strActionName + " failed. Reason: " + er.Message);
      }

      return false;
    }
    
    //-----------------------------------------------------------------
    private bool setSceneOnline(string strSceneName, string strActionName, int nStart, int nEnd)
    {
      xpScene objScene = getScene(strSceneName, strActionName);
      if (objScene == null) return false;
      
      try
      {
        if (objScene.IsOnline == false)
        {
          // Only an offline scene is put online; the range then plays from nStart to nEnd and
          // waits in either case.
          objScene.SetOnline(nStart);
        }

        objScene.SceneDirector.PlayRange(nStart, nEnd, true);
        return true;
      }
      catch (Exception er)
      {
        ErrorLog.Log(ErrorLogType._ERROR, strActionName + " failed. Reason: " + er.Message);
      }

      return false;
    }
    
    //-----------------------------------------------------------------
    private string getSceneTextValue(xpScene objScene, string strTextName)
    {
      xpBaseObject objBaseObj = getSceneObject(objScene, strTextName);
      if (objBaseObj != null)
      {
        // The object is cast to a text object, so the name has to refer to one; a missing object
        // gives an empty string.
        xpTextObject txtObj  = (xpTextObject) objBaseObj;
        return txtObj.Text;
      }

      return string.Empty;
    }

    //-----------------------------------------------------------------
    private bool setSceneTextValue(xpScene objScene, string strTextName, string strValue)
    {
      // Returns false for a missing object; the value is written unchanged, with no trimming.
      xpBaseObject objBaseObj = getSceneObject(objScene, strTextName);
      if (objBaseObj != null)
      {
        xpTextObject txtObj  = (xpTextObject) objBaseObj;
        txtObj.Text = strValue;
        return true;
      }

      return false;
    }

    //-----------------------------------------------------------------
    private bool setSceneTextValueWithFade(xpScene objScene, string strTextName, string strValue)
    {
      xpBaseObject objBaseObj = getSceneObject(objScene, strTextName);
      if (objBaseObj != null)
      {
        xpTextObject txtObj = (xpTextObject)objBaseObj;
        // Only a changed text is faded out, replaced and faded back in; an unchanged text still
        // returns true.
        if (txtObj.Text != strValue)
        {
          txtObj.FadeTo(0, 4, 0, true);
          txtObj.Text = strValue;
          txtObj.FadeTo(100, 4, 0, false);
        }
        return true;
      }

      return false;
    }

    /// <summary>
    /// Overload for a caller that already holds the object; null returns false.
    /// </summary>
    private bool setSceneTextValue(xpBaseObject objBaseText, string strValue)
    {
      if (objBaseText != null)
      {
        xpTextObject txtObj = (xpTextObject)objBaseText;
        txtObj.Text = strValue;
        return true;
      }

      return false;
    }

    //-----------------------------------------------------------------
    private bool setSceneTextValue(xpScene objScene, string strTextName, string strValue, out xpBaseObject objBase)
    {
      // Also hands back the object it found, so a caller can set it again without a second lookup.
      objBase = getSceneObject(objScene, strTextName);
      if (objBase != null)
      {
        xpTextObject txtObj = (xpTextObject) objBase;
        txtObj.Text = strValue;
        return true;
      }

      return false;
    }

    //-----------------------------------------------------------------
    private bool setSceneMatValue(xpScene objScene, string strMatName, xpMaterial matValue)
    {
      // Sets material slot 0, passing a null material through as given.
      xpBaseObject objBaseObj = getSceneObject(objScene, strMatName);
      if (objBaseObj != null)
      {
        objBaseObj.SetMaterial(0, matValue);
        return true;
      }

      return false;
    }

    //-----------------------------------------------------------------
    private bool setSceneTeamLogo(xpScene objScene, string strLogoName, string strTeamCode, bool bSetVisibility, string strActionName)
    {
      // The object is shown only when a logo was applied, so a team without a logo file leaves it
      // hidden.
      bool bTeam = setSceneTeamLogo(objScene, strLogoName, strTeamCode, strActionName);
      if (bSetVisibility == true)
      {
        setSceneObjectVisible(objScene, strLogoName, bTeam);
      }

      return bTeam;
    }

    //-----------------------------------------------------------------
    private bool setSceneTeamLogo(xpScene objScene, string strLogoName, string strTeamCode, string strActionName)
    {
      // Returns false without logging when the logo object is missing.
      xpMaterial objTeamLogo = null;

      xpBaseObject objBaseObj = getSceneObject(objScene, strLogoName);
      if (objBaseObj == null)
      {
        return false;
      }

      if (objBaseObj.GetMaterial(0, out objTeamLogo) == false)
      {
        ErrorLog.Log(ErrorLogType._ERROR, strActionName + ": Unable to get material for '" + strLogoName + "'");
        return false;
      }
      
      string strLogoPath = string.Empty;
      // The object's own material in slot 0 is reused. A team without a logo file makes the result
      // false and leaves the material unchanged.
      if (objTeamLogo != null)
      {
        strLogoPath = this.findTeamLogoPath(strTeamCode);
        if (strLogoPath.Length < 1) objTeamLogo = null;
      }
      
      if (objTeamLogo != null)
      {
        try
        {
          xpBaseShader shdTeamLogo = null;
          // Shader names are tried in the order Texture2D, Texture 2D, Texture; the first one
          // present takes the logo path.
          if (objTeamLogo.ShaderExistsByName("Texture2D"))
            objTeamLogo.GetShaderByName("Texture2D", ref shdTeamLogo);
          else if (objTeamLogo.ShaderExistsByName("Texture 2D"))
            objTeamLogo.GetShaderByName("Texture 2D", ref shdTeamLogo);
          else if (objTeamLogo.ShaderExistsByName("Texture"))
            objTeamLogo.GetShaderByName("Texture", ref shdTeamLogo);

          if (shdTeamLogo != null)
            shdTeamLogo.SetFileName(strLogoPath);
          else
          {
            ErrorLog.Log(ErrorLogType._ERROR, strActionName + ": Unable to change the Team Logo. Reason: 'Texture2D', 'Texture 2D', 'Texture' shaders not found");
            objTeamLogo = null;
          }
        }
        catch (Exception er)
        {
          ErrorLog.Log(ErrorLogType._ERROR, strActionName + ": Unable to change the Team Logo. Reason: " + er.Message);
          objTeamLogo = null;
        }
      }

      if (objBaseObj != null && objTeamLogo != null)
      {
        objBaseObj.SetMaterial(0, objTeamLogo);
      }

      return (objTeamLogo == null ? false : true);
    }

    //-----------------------------------------------------------------
    private bool setSceneSponsorLogo(xpScene objScene, string strLogoName, string strSponsorFile, string strActionName)
    {
      // Unlike the team logo, a missing object is logged here.
      xpBaseObject objBaseObj = getSceneObject(objScene, strLogoName);
      if (objBaseObj == null)
      {
        ErrorLog.Log(ErrorLogType._ERROR, strActionName + ": Unable to get object for '" + strLogoName + "'");
        return false;
      }

      xpMaterial objLogoMat = null;
      if (objBaseObj.GetMaterial(0, out objLogoMat) == false)
      {
        ErrorLog.Log(ErrorLogType._ERROR, strActionName + ": Unable to get material for '" + strLogoName + "'");
      }

      string strLogoPath = string.Empty;
      // The sponsor file is tried first and then the league logo; when neither exists false is
      // returned. A failed GetMaterial is logged and then handled as a null material.
      if (objLogoMat != null)
      {
        strLogoPath = this.findSponsorLogoPath(strSponsorFile);
        if (strLogoPath.Length < 1)
        {
          strLogoPath = this.findTeamLogoPath(m_strLeagueLogoFile);
          if (strLogoPath.Length < 1) objLogoMat = null;
        }
      }
      
      if (objLogoMat != null)
      {
        try
        {
          xpBaseShader shdLogo = null;
          if (objLogoMat.GetShaderByName("Texture2D", ref shdLogo)) shdLogo.SetFileName(strLogoPath);
        }
        catch (Exception er)
        {
          ErrorLog.Log(ErrorLogType._ERROR, strActionName + ": Unable to change the Team Logo. Reason: " + er.Message);
          objLogoMat = null;
        }
      }

      if (objBaseObj != null && objLogoMat != null) objBaseObj.SetMaterial(0, objLogoMat);

      return (objLogoMat == null ? false : true);
    }

    //-----------------------------------------------------------------
    private bool setSceneHeadshot(xpScene objScene, string strHeadshotName, string strHeadshotFile, string strHSFolder, string strActionName)
    {
      // Same flow as the sponsor logo, using the Headshots folder and the given subfolder, with no
      // fallback image.
      xpBaseObject objBaseObj = getSceneObject(objScene, strHeadshotName);
      if (objBaseObj == null)
      {
        ErrorLog.Log(ErrorLogType._ERROR, strActionName + ": Unable to get object for '" + strHeadshotName + "'");
        return false;
      }

      xpMaterial objHeadshotMat = null;
      if (objBaseObj.GetMaterial(0, out objHeadshotMat) == false)
      {
        ErrorLog.Log(ErrorLogType._ERROR, strActionName + ": Unable to get material for '" + strHeadshotName + "'");
      }

      string strHeadshotPath = string.Empty;
      // A missing headshot file makes the result false so the caller hides the object.
      if (objHeadshotMat != null)
      {
        strHeadshotPath = findHeadshotPath(strHeadshotFile, strHSFolder);
        if (strHeadshotPath.Length < 1) objHeadshotMat = null;
      }
      
      if (objHeadshotMat != null)
      {
        try
        {
          xpBaseShader shdHeadshot = null;
          if (objHeadshotMat.GetShaderByName("Texture2D", ref shdHeadshot)) shdHeadshot.SetFileName(strHeadshotPath);
        }
        catch (Exception er)
        {
          ErrorLog.Log(ErrorLogType._ERROR, strActionName + ": Unable to change the Headshot. Reason: " + er.Message);
          objHeadshotMat = null;
        }
      }

      if (objBaseObj != null && objHeadshotMat != null) objBaseObj.SetMaterial(0, objHeadshotMat);

      return (objHeadshotMat == null ? false : true);
    }

    //-----------------------------------------------------------------
    private bool setMatHeadshot(string strMatName, string strHeadshotFile, string strHSFolder, string strActionName)
    {
      xpMaterial objHeadshotMat = null;
      // Works on a project material by name rather than a scene object. Returns true only when a
      // file was found and the Texture2D shader took it.
      if (m_xpEngine.GetMaterialByName(strMatName, ref objHeadshotMat) == false)
      {
        ErrorLog.Log(ErrorLogType._ERROR, "Unable to get " + strActionName + " Headshot Material '" + strMatName + "'");
      }

      if (objHeadshotMat != null)
      {
        string strHeadshotFilePath = string.Empty;
        if (strHeadshotFile.Length > 0)
          strHeadshotFilePath = findHeadshotPath(strHeadshotFile, strHSFolder);

        if (strHeadshotFilePath.Length > 0)
        {
          xpBaseShader shdMatHeadshot = null;
          if (objHeadshotMat.GetShaderByName("Texture2D", ref shdMatHeadshot))
          {
            shdMatHeadshot.SetFileName(strHeadshotFilePath);
            return true;
          }
        }
      }

      return false;
    }
    
    //-----------------------------------------------------------------
    private void getCurPeriodTextValue(
     ref string strPeriod, ref string strPeriodNum, ref string strTh, bool bForScoreBug)
    {
      // Returns the word, number and suffix for the current period. strPeriodNum is always reset,
      // while strTh is only set on the branches that need it.
      strPeriod = period;
      strPeriodNum = string.Empty;

      // For the score bar only the short period text is wanted, so the word stays as period and
      // strTh as passed in.
      if (bForScoreBug == true) return;
    
      // With no period type: OT gives OVERTIME alone, n OT gives OVERTIME with number n, and
      // anything else gives PERIOD with the period number.
      if (m_periodType.Trim().Length == 0)
      {
        if (strPeriod == "OT")
        {
          strPeriod = "OVERTIME";
          return;
        }

        if (strPeriod.EndsWith(" OT"))
        {
          // Period 5, shown as 2 OT, gives number 2.
          int nPeriod = m_periodNum - 3;
          strPeriod = "OVERTIME";
          strTh = Utilities.ThIt(nPeriod, true);
          strPeriodNum = nPeriod.ToString();
          return;
        }

        strPeriod = "PERIOD";
        strTh = Utilities.ThIt(m_periodNum, true);
        strPeriodNum = m_periodNum.ToString();
      }
      else if (string.Compare(m_periodType, "intermission", true) == 0)
      {
        // An intermission carries the number of the period just played, as in PERIOD.
        strPeriod = "INTERMISSION";
        strTh = Utilities.ThIt(m_periodNum, true);
        strPeriodNum = m_periodNum.ToString();
      }
      else if (string.Compare(m_periodType, "Overtime", true) == 0)
      {
        // Type Overtime repeats the overtime cases and otherwise gives OVERTIME with no number;
        // any other type is used as the word itself.
        if (strPeriod == "OT")
        {
          strPeriod = "OVERTIME";
          return;
        }

        if (strPeriod.EndsWith(" OT"))
        {
          int nPeriod = m_periodNum - 3;
          strPeriod = "OVERTIME";
          strTh = Utilities.ThIt(nPeriod, true);
          strPeriodNum = nPeriod.ToString();
          return;
        }

        strPeriod = "OVERTIME";
      }
      else
        strPeriod = m_periodType;
    }
    #endregion
  }
}
