/*
 * Writes an object out as XML with XmlSerializer, either into a string or into a file, using the
 * object's runtime type. The output has the shape that ObjectDeserializer reads back. Failures are
 * rethrown as a plain Exception wrapping the original.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Minoza.Util.XML
{
  public class ObjectSerializer
  {

    public ObjectSerializer()
    {
    }

    /// <summary>
    /// Serializes an Object.
    /// </summary>
    public static string ToXmlString( Object oXml )
    {
      StringBuilder sbString = null;
      StringWriter  swWriter = null;
      XmlSerializer xsSerializer = null;

      try
      {
	sbString = new StringBuilder();
	// A StringWriter reports UTF-16, so the XML declaration in the returned string says utf-16.
	swWriter = new StringWriter(sbString);
	
	// The runtime type, not the declared one, decides the root element; a null argument throws
	// here and is rewrapped below.
	xsSerializer = new XmlSerializer( oXml.GetType() );
	xsSerializer.Serialize( swWriter, oXml );
	
	return sbString.ToString();
      }
      catch( Exception ex )
      {
	throw new Exception(ex.Message,ex);
      }
    }

    /// <summary>
    /// Serializes an Object.
    /// </summary>     
    public static  void ToXmlFile( Object oXml, string strFileName )
    {
      XmlSerializer	xsSerializer = null;
      XmlTextWriter	xtwWriter = null;

      try
      {
	xsSerializer = new XmlSerializer( oXml.GetType() );
	// Writes UTF-16 and replaces an existing file; the writer is closed in finally even when
	// serialization fails, which can leave a partial file.
	xtwWriter = new XmlTextWriter( strFileName, System.Text.Encoding.Unicode );
	xsSerializer.Serialize( xtwWriter, oXml );
      }
      catch(Exception ex )
      {
	throw new Exception( ex.Message, ex );
      }
      finally
      {
	if( xtwWriter != null )
	  xtwWriter.Close();
      }
    }
  }
}
