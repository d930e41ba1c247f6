/*
 * Holds CRLF and tab constants and builds indentation strings: NTab(3) returns three tab
 * characters, and a count of zero or less returns an empty string.
 */
using System;

namespace Minoza.Environment
{
  public class Env
  {
    public static string NTab( int nbTab )
    {
      string strTabs = string.Empty;

      for (int i = 0; i < nbTab; i++)
      {
	strTabs += Tab;
      }

      return strTabs;
    }

    public const string NewLine = "\r\n";
    public const string Tab = "\t";
  }
}
