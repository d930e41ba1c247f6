/*
 * Maps the ExtensionManagerConfiguration root element of ExtensionManagerConfiguration.xml, with
 * no namespace, to an object whose single ExtensionDirectory child element is read as a string.
 * ToStringDebug lists the type name and that value on separate CRLF-ended lines.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Minoza.XML.Class.CustomUserFields;

namespace Minoza.XML.Class
{
  /// <summary>
  /// Summary description for ExtensionManagerConfigurationFile.
  /// </summary>
  [XmlRootAttribute("ExtensionManagerConfiguration", Namespace="", IsNullable=false)]
  public class ExtensionManagerConfigurationFile
  {
    /// <summary>
    /// Stays null when the element is absent, since there is no initializer.
    /// </summary>
    private string _strExtensionDirectory;

    [XmlElement("ExtensionDirectory")]
    public string ExtensionDirectory
    {
      get{return _strExtensionDirectory;}
      set{_strExtensionDirectory = value;}
    }

    public string ToStringDebug()
    {
      StringBuilder sb = null;

      try
      {
	sb = new StringBuilder();

	sb.Append(this.ToString() + "\r\n");
	sb.Append("ExtensionDirectory = " + _strExtensionDirectory + "\r\n");

	return sb.ToString();
      }
      catch(Exception ex)
      {
	throw new Exception(ex.Message, ex);
      }
    }
  }
}
