/*
 * Form that runs the extension launcher for one testing type while it is being constructed and
 * shows one entry per extension in a list that fills the window. Each handler appends an entry,
 * and the failure handler draws its entry as white text on red. If no failure event was raised,
 * the form closes itself before it is ever shown. An exception from RunExtensions escapes the
 * constructor.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ExtensionManager
{
  public partial class frmExtensionManager : Form
  {
    private List lstStartingInfo;

    private List list1;
    private List list2;

    /// <summary>
    /// Set only by the failure handler; once true it stays true and keeps the form open.
    /// </summary>
    private bool _bExtensionNotStarted;

    public frmExtensionManager( string strTestingType )
    {
      InitializeComponent();

      Minoza.Application.ExtensionManager objExtensionManager = null;
      objExtensionManager = new Minoza.Application.ExtensionManager( strTestingType );

      // ExtensionManager raises both events directly inside RunExtensions, so they must be
      // attached before that call.
      objExtensionManager.ExtensionStartedEventHandler += new Minoza.Application.ExtensionManager.ExtensionStartedDelegate(objExtensionManager_ExtensionStartedEventHandler);
      objExtensionManager.ExtensionNotStartedEventHandler += new Minoza.Application.ExtensionManager.ExtensionNotStartedDelegate(objExtensionManager_ExtensionNotStartedEventHandler);

      lstStartingInfo = new List();
      lstStartingInfo.Dock = DockStyle.Fill;
      // A monospaced font keeps the colons aligned, because every label before the colon is padded
      // to the same 14 characters.
      lstStartingInfo.Font = new Font("Courier New", 8, FontStyle.Regular);
      Controls.Add(lstStartingInfo);

      objExtensionManager.RunExtensions();

      lstStartingInfo.Update();

      if ( !_bExtensionNotStarted )
        Close();
    }

    private void objExtensionManager_ExtensionStartedEventHandler(string strExtensionName, string strXmlConfigurationFile)
    {
      StringBuilder objStringBuilder = new StringBuilder();

      // Both lines end in "\r\n", so List counts three pieces and this entry is three font lines
      // high; a failure entry is four.
      objStringBuilder.Append( "Extension    :" + strExtensionName + "\r\n" );
      objStringBuilder.Append( "Config file  :" + strXmlConfigurationFile + "\r\n" );

      lstStartingInfo.Items.Add(new ListItemAttributes(objStringBuilder.ToString()));
    }

    private void objExtensionManager_ExtensionNotStartedEventHandler(string strExtensionName, string strXmlConfigurationFile, string strMessage)
    {
      StringBuilder objStringBuilder = new StringBuilder();

      _bExtensionNotStarted = true;

      objStringBuilder.Append( "Extension    :" + strExtensionName + "\r\n" );
      objStringBuilder.Append( "Config file  :" + strXmlConfigurationFile + "\r\n" );
      objStringBuilder.Append( "Error        :" + strMessage + "\r\n" );

      lstStartingInfo.Items.Add(new ListItemAttributes(objStringBuilder.ToString(), Color.White, Color.Red));
    }

  }

}
