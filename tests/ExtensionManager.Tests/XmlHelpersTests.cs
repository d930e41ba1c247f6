/*
 * Checks the XML helpers that turn configuration objects into UTF-16 files or strings and back,
 * with the target type given either as a Type or as its assembly-qualified name. It also covers
 * the tab-repeating helper. The file test writes to a temporary file and removes it in finally, so
 * no test leaves files behind.
 */
using System;
using System.IO;
using Minoza.Environment;
using Minoza.Util.XML;
using Minoza.XML.Class;
using Minoza.XML.Class.CustomUserFields;
using Xunit;

namespace ExtensionManager.Tests
{
  public class XmlHelpersTests
  {
    [Fact]
    public void FileRoundTripIsUtf16AndLeavesMustSaveOut()
    {
      string strFile = Path.GetTempFileName();
      GenericConfigurationFile objWritten = new GenericConfigurationFile();
      objWritten.ExtensionConfigurationFileName = "Sample.cfg";
      objWritten.StartupMode = "Manual";
      objWritten.Description = "Sample";
      objWritten.MustSave = true;

      try
      {
        ObjectSerializer.ToXmlFile(objWritten, strFile);
        byte[] byContent = File.ReadAllBytes(strFile);

        // 0xFF 0xFE is the UTF-16 little-endian byte order mark.
        Assert.Equal(new byte[] { 0xFF, 0xFE }, new byte[] { byContent[0], byContent[1] });
        // MustSave is written as true but left out of the XML, so it reads back false.
        Assert.DoesNotContain("MustSave", File.ReadAllText(strFile));

        GenericConfigurationFile objByType = (GenericConfigurationFile)ObjectDeserializer.FromXmlFile(strFile, typeof(GenericConfigurationFile));
        GenericConfigurationFile objByName = (GenericConfigurationFile)ObjectDeserializer.FromXmlFile(strFile, typeof(GenericConfigurationFile).AssemblyQualifiedName);

        foreach (GenericConfigurationFile objRead in new GenericConfigurationFile[] { objByType, objByName })
        {
          Assert.Equal("Sample.cfg", objRead.ExtensionConfigurationFileName);
          Assert.Equal("Manual", objRead.StartupMode);
          // TestingType is never set here, yet it reads back as Ultrasound, the class's default.
          Assert.Equal("Ultrasound", objRead.TestingType);
          Assert.Equal("Sample", objRead.Description);
          Assert.False(objRead.MustSave);
        }
      }
      finally
      {
        File.Delete(strFile);
      }
    }

    [Fact]
    public void StringRoundTripByTypeName()
    {
      ExtensionManagerConfigurationFile objWritten = new ExtensionManagerConfigurationFile();
      // The backslash must survive the string round trip unchanged.
      objWritten.ExtensionDirectory = "User\\Extension";

      string strXml = ObjectSerializer.ToXmlString(objWritten);
      ExtensionManagerConfigurationFile objRead = (ExtensionManagerConfigurationFile)ObjectDeserializer.FromXmlString(strXml, typeof(ExtensionManagerConfigurationFile).AssemblyQualifiedName);

      // The root element is named ExtensionManagerConfiguration rather than after the class.
      Assert.Contains("<ExtensionManagerConfiguration", strXml);
      Assert.Equal("User\\Extension", objRead.ExtensionDirectory);
    }

    [Fact]
    public void DescriptorWithoutModeAndTypeIsAutomaticUltrasound()
    {
      string strXml = "<ExtensionGenericConfiguration><ExtensionConfigurationFileName>a.cfg</ExtensionConfigurationFileName></ExtensionGenericConfiguration>";

      GenericConfigurationFile objRead = (GenericConfigurationFile)ObjectDeserializer.FromXmlString(strXml, typeof(GenericConfigurationFile).AssemblyQualifiedName);

      Assert.Equal("a.cfg", objRead.ExtensionConfigurationFileName);
      // Elements missing from the XML take the defaults Automatic and Ultrasound.
      Assert.Equal("Automatic", objRead.StartupMode);
      Assert.Equal("Ultrasound", objRead.TestingType);
    }

    [Fact]
    public void ElementValueIsAnAttribute()
    {
      string strXml = ObjectSerializer.ToXmlString(new Element("42"));

      // Value is written as an XML attribute, not as a child element.
      Assert.Contains("Value=\"42\"", strXml);
      Assert.Equal("42", ((Element)ObjectDeserializer.FromXmlString(strXml, typeof(Element).AssemblyQualifiedName)).Value);
    }

    [Fact]
    public void MissingFileThrowsNotFound()
    {
      // The GUID name makes a path that does not exist.
      string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".xml");

      // Assert.Throws demands exactly Exception, not a subclass, and both overloads must give the
      // same message.
      Exception exByName = Assert.Throws<Exception>(() => ObjectDeserializer.FromXmlFile(strFile, typeof(Element).AssemblyQualifiedName));
      Exception exByType = Assert.Throws<Exception>(() => ObjectDeserializer.FromXmlFile(strFile, typeof(Element)));

      Assert.Equal("File " + strFile + " not found", exByName.Message);
      Assert.Equal("File " + strFile + " not found", exByType.Message);
    }

    [Fact]
    public void NTabRepeatsTabs()
    {
      Assert.Equal("\t\t\t", Env.NTab(3));
      // A count of zero yields the empty string.
      Assert.Equal(string.Empty, Env.NTab(0));
    }
  }
}
