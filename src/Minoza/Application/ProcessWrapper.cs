/*
 * Starts a program by path with one argument string, using the program's own folder as working
 * directory, and returns without waiting for it. Disposing the Process object in finally releases
 * only the local handle; the started program keeps running.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace Minoza.Application
{
  internal sealed class ProcessWrapper
  {
    public void Execute (string strFileName, string strArgs)
    {
      Process proc  = new Process();

      try
      {
	proc.StartInfo.FileName    = strFileName;
	proc.StartInfo.Arguments   = strArgs;
	// For "C:\Ext\Demo\Demo.exe" the working directory is "C:\Ext\Demo", so relative paths in the
	// argument resolve from there.
	proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(strFileName);

	proc.Start();
      }
      catch( Exception ex )
      {
	throw new Exception( ex.Message, ex );
      }
      finally
      {
	if(proc != null)
	  proc.Dispose();
      }
    }
  }
}
