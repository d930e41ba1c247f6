/*
 * XML-bound holder for one string stored in a Value attribute, so <Element Value="x" /> sets Value
 * to "x". XmlSerializer uses the parameterless constructor, so an absent attribute leaves Value
 * empty.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace Minoza.XML.Class.CustomUserFields
{
  /// <summary>
  /// Summary description for Element.
  /// </summary>
  public class Element
  {
    private string _strValue = string.Empty;

    public Element()
    {
    }

    public Element(string strValue)
    {
      _strValue = strValue;
    }

    [XmlAttribute("Value")]
    public string Value
    {
      get{return _strValue;}
      set{_strValue = value;}
    }

    public string ToStringDebug()
    {
      StringBuilder sb = null;

      try
      {
	sb = new StringBuilder();

	// ToString is not overridden, so the first line is the full type name,
	// Minoza.XML.Class.CustomUserFields.Element.
	sb.Append(this.ToString() + "\r\n");
	sb.Append("Value = " + _strValue + "\r\n");

	return sb.ToString();
      }
      catch(Exception ex)
      {
	throw new Exception(ex.Message, ex);
      }
    }
  }
}
