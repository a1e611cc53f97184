// Stand-in for BLSoft's ErrorLog, the maker's shared logging library, which can't be had here.
// Each entry is written to the console as one timestamped line with its type.
using System;

namespace BLSoft
{
  //-----------------------------------------------------------------
  public enum ErrorLogType
  {
    _INFO,
    _ERROR,
  }

  //-----------------------------------------------------------------
  public static class ErrorLog
  {
    //-----------------------------------------------------------------
    public static void Log(string strMessage)
    {
      Log(ErrorLogType._INFO, strMessage);
    }

    //-----------------------------------------------------------------
    public static void Log(ErrorLogType type, string strMessage)
    {
      Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + type.ToString().TrimStart('_') + ": " + strMessage);
    }
  }
}
