namespace HockeyServer
{
  //-----------------------------------------------------------------
  public static class Utilities
  {
    //-----------------------------------------------------------------
    // The English ordinal of n ("1st", "12th", "23rd"), or its suffix alone ("st", "th", "rd")
    public static string ThIt(int n, bool bSuffixOnly)
    {
      string strTh = "th";
      if (n % 100 < 11 || n % 100 > 13)
      {
        switch (n % 10)
        {
          case 1:
            strTh = "st";
            break;
          case 2:
            strTh = "nd";
            break;
          case 3:
            strTh = "rd";
            break;
        }
      }

      return bSuffixOnly ? strTh : n.ToString() + strTh;
    }
  }
}
