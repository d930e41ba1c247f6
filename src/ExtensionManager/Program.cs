using System;
using System.Windows.Forms;

namespace ExtensionManager
{
  internal static class Program
  {
    /// <summary>
    /// Le point d'entrée principal de l'application.
    /// </summary>
    [MTAThread]
    static void Main(string[] strArg)
    {
      frmExtensionManager frmEM = null;
      // Fixed testing type; the command-line arguments are ignored.
      string strTestingType = "Ultrasound";

      frmEM = new frmExtensionManager(strTestingType);

      // The form closes itself when every extension started; only an open one is run.
      if (!frmEM.IsDisposed)
        Application.Run(frmEM);
    }

  }
}
