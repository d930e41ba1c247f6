/*
 * Maps an extension's descriptor, whose root element is ExtensionGenericConfiguration, to an
 * object; each public string property becomes a child element of the same name. ExtensionManager
 * reads TestingType and StartupMode to decide whether to launch the extension. It passes
 * ExtensionConfigurationFileName as the program's argument. The field initializers act as defaults
 * for elements absent from the file, because XmlSerializer only overwrites what it finds.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace Minoza.XML.Class
{
  /// <summary>
  /// Summary description for GenericConfigurationFile.
  /// </summary>
  [XmlRootAttribute("ExtensionGenericConfiguration", IsNullable = false)]
  public class GenericConfigurationFile
  {
    /// <summary>
    /// Empty by default, so a launched extension whose descriptor lacks this element gets an empty
    /// argument string.
    /// </summary>
    private string _strExtensionConfigurationFileName = string.Empty;
    private string _strStartOnEvent = "OnStart";
    /// <summary>
    /// A launch happens only when this equals "Automatic" exactly; by default, omitting the element
    /// opts in.
    /// </summary>
    private string _strStartupMode = "Automatic";
    /// <summary>
    /// The default matches the testing type that Program passes, so descriptors without this
    /// element qualify there.
    /// </summary>
    private string _strTestingType = "Ultrasound";
    /// <summary>
    /// Null by default; ToStringDebug then prints nothing after the equals sign.
    /// </summary>
    private string _strDescription;
    private bool _bMustSave = false;

    public string ExtensionConfigurationFileName
    {
      get{return _strExtensionConfigurationFileName;}
      set{_strExtensionConfigurationFileName = value;}
    }

    public string StartOnEvent
    {
      get{return _strStartOnEvent;}
      set{_strStartOnEvent = value;}
    }

    public string StartupMode
    {
      get{return _strStartupMode;}
      set{_strStartupMode = value;}
    }

    public string TestingType
    {
      get{return _strTestingType;}
      set{_strTestingType = value;}
    }

    public string Description
    {
      get{return _strDescription;}
      set{_strDescription = value;}
    }

    /// <summary>
    /// Excluded from XML, so it is never written to or read from a descriptor and starts false.
    /// </summary>
    [XmlIgnore()]
    public bool MustSave
    {
      get{return _bMustSave;}
      set{_bMustSave = value;}
    }

    public string ToStringDebug()
    {
      StringBuilder sb = null;

      try
      {
	sb = new StringBuilder();

	// Lists every XML-bound field on its own CRLF-ended line; MustSave is not included.
	sb.Append(this.ToString() + "\r\n");
	sb.Append("ExtensionConfigurationFileName = " + _strExtensionConfigurationFileName + "\r\n");
	sb.Append("StartOnEvent = " + _strStartOnEvent + "\r\n");
	sb.Append("StartupMode = " + _strStartupMode + "\r\n");
	sb.Append("TestingType = " + _strTestingType + "\r\n");
	sb.Append("Description = " + _strDescription + "\r\n");

	return sb.ToString();
      }
      catch(Exception ex)
      {
	throw new Exception(ex.Message, ex);
      }
    }
  }
}
