/*
 * Holds process-wide static values: five fields that Program.Main fills from the app settings
 * before the remoting channel opens, and connection fields that start empty, false or null.
 */
using System.Collections.Generic;

namespace HockeyServer
{
  //-----------------------------------------------------------------
  // The server's shared state, and the settings that Program reads at start
  public static class Globals
  {
    public static List<string> LstClientIDs = new List<string>();
    public static bool IsConnected = false;
    public static XPR XPr = null;
    public static string BigScoreTitle = string.Empty;

    public static string ProjectFile = string.Empty;
    public static string LeaguesFolder = string.Empty;
    public static string ChromaKey = string.Empty;
    public static bool ShowUIOnConnect = false;
    public static bool AnimateOff = false;
  }
}
