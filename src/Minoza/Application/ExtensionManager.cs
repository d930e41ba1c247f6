/*
 * Finds and starts installed extensions of one testing type and reports each outcome through two
 * events. RunExtensions first requires ExtensionManagerConfiguration.xml next to the executable
 * and deserializes it. It then scans the subfolders of User\Extension under the executable's drive
 * root. Each subfolder other than ExtensionManager must hold an XML descriptor named after itself;
 * its TestingType and StartupMode decide whether the same-named .exe is launched. A launch result
 * or a missing descriptor raises an event, while a bad configuration file or a scan failure
 * throws.
 */
using System;
using System.IO;
using System.Reflection;
using Minoza.Environment;
using Minoza.XML.Class;
using Minoza.XML.Class.CustomUserFields;
using Minoza.Util.XML;

namespace Minoza.Application
{
  /// <summary>
  /// Raised when either configuration file can't be read; it keeps the original exception as
  /// InnerException.
  /// </summary>
  class ExtensionManagerException : Exception
  {
    public ExtensionManagerException( string strMessage,Exception ex ):base( strMessage, ex )
    {}
  }

  class ExtensionManager
  {
    /// <summary>
    /// Looked up in the executable's own folder, not in the extension directory.
    /// </summary>
    private const string XML_CONFIGURATION_FILE					  = "ExtensionManagerConfiguration.xml";

    public delegate void ExtensionStartedDelegate( string strExtensionName, string strXmlConfigurationFile );
    public event ExtensionStartedDelegate ExtensionStartedEventHandler;

    public delegate void ExtensionNotStartedDelegate( string strExtensionName, string strXmlConfigurationFile, string strMessage );
    public event ExtensionNotStartedDelegate ExtensionNotStartedEventHandler;

    /// <summary>
    /// A subfolder with exactly this name, compared case-sensitively, is skipped and reported in
    /// neither event.
    /// </summary>
    private const string		EXE_NAME = "ExtensionManager";

    /// <summary>
    /// Compared by exact, case-sensitive equality with each descriptor's TestingType.
    /// </summary>
    private string _strTestingType = string.Empty;

    #region ExtensionManager methods
    /// <summary>
    /// Creates a manager that starts the extensions of the given testing type.
    /// </summary>
    public ExtensionManager( string strTestingType )
    {
      _strTestingType = strTestingType;
    }
    /// <summary>
    /// Reads the ExtensionManagerConfiguration.xml file, then runs the
    /// extensions found under the User\Extension directory.
    /// </summary>
    public void RunExtensions()
    {
      // Runs first, so a missing or unreadable configuration file throws ExtensionManagerException
      // before any extension is looked at.
      ReadConfigurationFile();
      string strSysRoot = GetSysRoot();
      string strExtensionDirectory = strSysRoot + "\\User\\Extension";

      bool bExists = System.IO.Directory.Exists(strExtensionDirectory);

      // An absent or empty extension folder is not an error; no event is raised, so the form sees
      // no failure and closes.
      if (bExists && System.IO.Directory.GetDirectories(strExtensionDirectory).Length > 0)
        RetrieveAndStartInstalledExtensions(strExtensionDirectory);
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Returns the root of the executable's path without its trailing separator. For example
    /// "C:\Apps\ExtensionManager.exe" gives "C:", so extensions are looked for in
    /// "C:\User\Extension"; "/opt/em/ExtensionManager.exe" gives "".
    /// </summary>
    private string GetSysRoot()
    {
      string path = Assembly.GetExecutingAssembly().Location;

      path = Path.GetPathRoot(path).TrimEnd(Path.DirectorySeparatorChar);
      return path;
    }

    private void ExecuteExtension( string strName, string strConfigFile )
    {
      ProcessWrapper objProcessManager = null;

      try
      {
	// Declarations
	objProcessManager = new ProcessWrapper();

	// Only a failure to start counts; the extension's exit code or later behavior is not observed.
	objProcessManager.Execute(strName, strConfigFile);

	// Raised only after Execute returns normally; if a started handler throws, the catch below
	// reports the same extension as not started as well.
	ExtensionStartedEventHandler( strName, strConfigFile );
      }
      catch(Exception ex )
      {
	ExtensionNotStartedEventHandler( strName, strConfigFile, ex.Message );
      }
    }

    private void RetrieveAndStartInstalledExtensions( string strExtensionDirectory )
    {
      string[] strSubDirectories = null;
      string strDirectoryName = string.Empty;
      string strApplicationExtensionPath = string.Empty;
      string strApplicationExtension = string.Empty;

      GenericConfigurationFile objGenericExtensionConfiguration = null;

      try
      {
	strSubDirectories = System.IO.Directory.GetDirectories( strExtensionDirectory );

	foreach( string subDirectory in strSubDirectories )
	{
	  strDirectoryName = Path.GetFileName(subDirectory);
	  // For subfolder ...\User\Extension\Demo the descriptor is ...\Demo\Demo.xml and the program
	  // launched is ...\Demo\Demo.exe.
	  strApplicationExtension = subDirectory + "\\" + strDirectoryName + ".xml";

	  if (EXE_NAME != strDirectoryName)
	  {
	    // A missing descriptor is reported with an empty config file name, and the message is the
	    // descriptor path with "not found!" appended directly.
	    if (System.IO.File.Exists(strApplicationExtension))
	    {
	      objGenericExtensionConfiguration = ReadGenericConfigurationFile(strApplicationExtension);

	      // Both comparisons are exact and case-sensitive. A descriptor without these elements
	      // keeps the defaults "Ultrasound" and "Automatic", so it is launched when the testing
	      // type is "Ultrasound".
	      if ( (objGenericExtensionConfiguration.TestingType == _strTestingType) &&
		  (objGenericExtensionConfiguration.StartupMode == "Automatic") )
	      {
		strApplicationExtensionPath = subDirectory + "\\" + strDirectoryName + ".exe";
		// ExtensionConfigurationFileName becomes the whole command-line argument string of the
		// launched program.
		ExecuteExtension(strApplicationExtensionPath, objGenericExtensionConfiguration.ExtensionConfigurationFileName);
	      }
	    }
	    else 
	      ExtensionNotStartedEventHandler(strDirectoryName, "", strApplicationExtension + "not found!");
	  }
	}
      }
      catch(Exception ex)
      {
	// Any failure here, including an unreadable descriptor, stops the remaining subfolders and
	// leaves as a plain Exception, so ExtensionManagerException from ReadGenericConfigurationFile
	// arrives only as the inner exception.
	throw new Exception(ex.Message, ex);
      }
    }

    private GenericConfigurationFile ReadGenericConfigurationFile(string strXmlFileName)
    {
      GenericConfigurationFile objConfigurationFileContent = null;

      try
      {
	// The assembly-qualified name lets Type.GetType find the type wherever it is defined.
	objConfigurationFileContent = (GenericConfigurationFile) ObjectDeserializer.FromXmlFile(strXmlFileName ,typeof(GenericConfigurationFile).AssemblyQualifiedName);

	return objConfigurationFileContent;
      }
      catch(Exception ex )
      {
	throw new ExtensionManagerException(ex.Message, ex);
      }
    }

    private ExtensionManagerConfigurationFile ReadConfigurationFile()
    {
      ExtensionManagerConfigurationFile objExtensionManagerConfigurationFile = null;

      try
      {
	string strExtensionManagerExecutingDirectoryPath = Assembly.GetExecutingAssembly().Location;

	// Removing the executable name leaves the folder with its trailing separator, for example
	// "C:\Apps\".
	strExtensionManagerExecutingDirectoryPath = Path.GetDirectoryName( strExtensionManagerExecutingDirectoryPath ) +
	Path.DirectorySeparatorChar;

	string strExtensionManagerConfigurationPath = strExtensionManagerExecutingDirectoryPath + XML_CONFIGURATION_FILE;

	if(File.Exists(strExtensionManagerConfigurationPath))
	{
	  objExtensionManagerConfigurationFile = 
	    (ExtensionManagerConfigurationFile) 
	    ObjectDeserializer.FromXmlFile(strExtensionManagerConfigurationPath, typeof(ExtensionManagerConfigurationFile).AssemblyQualifiedName);

	  return objExtensionManagerConfigurationFile;
	}
	else
	  throw new Exception("File not found: " + XML_CONFIGURATION_FILE);
      }
      catch(Exception ex)
      {
	throw new ExtensionManagerException(ex.Message, ex);
      }
    }
    #endregion
  }
}
