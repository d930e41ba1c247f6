/*
 * Turns XML text or XML files back into objects with XmlSerializer, taking either a type name
 * resolved through Type.GetType or a Type. Both file overloads check that the file exists, read it
 * through an XmlTextReader with its resolver cleared, and close the reader in finally. Any failure
 * leaves as a plain Exception wrapping the original.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Minoza.Util.XML
{
  public class ObjectDeserializer
  {

    public ObjectDeserializer()
    {
    }

    /// <summary>
    /// DeSerializes an object.
    /// </summary>
    /// <param name="strXml">strXml to be deserialized.</param>
    /// <param name="strXmlObjectType">Type name of object to create. For example Minoza.EW.Class.Result</param>
    public static Object FromXmlString( string strXml, string strXmlObjectType)
    {
      try
      {
	Type  tyXmlType = null;
	StringReader srXml = null;
	XmlSerializer xs = null;
	Object obj = null;

	srXml = new StringReader(strXml);  

	// Type.GetType with a name that is not assembly-qualified searches only the calling assembly
	// and mscorlib and returns null when nothing matches; the XmlSerializer constructor then
	// throws.
	tyXmlType = Type.GetType(strXmlObjectType);
	xs = new XmlSerializer( tyXmlType );
	
	obj = xs.Deserialize(srXml);

	return obj;
      }
      catch( Exception ex )
      {
	throw new Exception(ex.Message,ex);
      }
    }

    public static Object FromXmlFile( string strXmlFile, string strXmlObjectType )
    {
      Object    oXml = null;
      XmlSerializer    xsSerializer = null;
      XmlTextReader    xtrReader = null;

      try
      {
	oXml = new Object();
	// DeSerialize file
	if( File.Exists(strXmlFile) )
	{
	  // Same resolution rule as above, which is why ExtensionManager passes AssemblyQualifiedName.
	  xsSerializer = new XmlSerializer(Type.GetType(strXmlObjectType));
	  xtrReader = new XmlTextReader( strXmlFile );
	  // With no resolver, the reader fetches no external DTDs or entities named in the file.
	  xtrReader.XmlResolver = null;
	  oXml = xsSerializer.Deserialize( xtrReader );

	  return oXml;
	}
	else
	  throw new Exception( "File " + strXmlFile + " not found");
      }
      catch (Exception e)
      {
	throw new Exception(e.Message, e);
      }
      finally
      {
        if (xtrReader != null)
        {
          xtrReader.Close();
        }
      }
    }

    /// <summary>
    /// Same steps as the overload above, but the caller supplies the Type, so no name lookup can
    /// fail.
    /// </summary>
    public static Object FromXmlFile( string strXmlFile, Type objType )
    {
      Object    oXml = null;
      XmlSerializer    xsSerializer = null;
      XmlTextReader    xtrReader = null;

      try
      {
	oXml = new Object();
	// DeSerialize file
	if( File.Exists(strXmlFile) )
	{
	  xsSerializer = new XmlSerializer(objType);
	  xtrReader = new XmlTextReader( strXmlFile );
	  xtrReader.XmlResolver = null;
	  oXml = xsSerializer.Deserialize( xtrReader );

	  return oXml;
	}
	else
	  throw new Exception( "File " + strXmlFile + " not found");
      }
      catch (Exception e)
      {
	throw new Exception(e.Message, e);
      }
      finally
      {
        if (xtrReader != null)
        {
          xtrReader.Close();
        }
      }
    }
  }
}
