/*
 * Checks that the extension manager form starts each extension whose descriptor asks for an
 * automatic start with the requested testing type, closes itself when all of them started, and
 * otherwise lists every extension with its errors. The constructor gives each test a fresh, empty
 * /User/Extension and Dispose removes it. The tests therefore rely on owning that folder alone.
 * MakeExtension builds an extension folder. Its program is a shell script saved under an .exe
 * name. WaitForStart polls for the file that script writes, which proves the form launched it and
 * shows the working directory and arguments it used.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ExtensionManager.Tests
{
  /// <summary>
  /// Runs the program's own form against /User/Extension, which Mono (MONO_IOMAP=all) opens for
  /// the code's "\User\Extension"; the tests of one class run one at a time.
  /// </summary>
  public class ExtensionStartTests : IDisposable
  {
    private const string EXTENSION_DIRECTORY = "/User/Extension";

    public ExtensionStartTests()
    {
      // Deleting first keeps folders left by an aborted run from showing up as extra extensions.
      if (Directory.Exists(EXTENSION_DIRECTORY))
        Directory.Delete(EXTENSION_DIRECTORY, true);
      Directory.CreateDirectory(EXTENSION_DIRECTORY);
    }

    public void Dispose()
    {
      Directory.Delete(EXTENSION_DIRECTORY, true);
    }

    /// <summary>
    /// Makes the folder strName, with a descriptor when strStartupMode is not null and with a
    /// program that writes its folder and arguments to "started.txt" when bProgram is set.
    /// </summary>
    private static string MakeExtension(string strName, string strStartupMode, string strTestingType, bool bProgram)
    {
      string strFolder = Path.Combine(EXTENSION_DIRECTORY, strName);
      Directory.CreateDirectory(strFolder);

      if (strStartupMode != null)
        File.WriteAllText(Path.Combine(strFolder, strName + ".xml"),
          "<ExtensionGenericConfiguration><ExtensionConfigurationFileName>" + strName + ".cfg</ExtensionConfigurationFileName>" +
          "<StartupMode>" + strStartupMode + "</StartupMode><TestingType>" + strTestingType + "</TestingType></ExtensionGenericConfiguration>");

      if (bProgram)
      {
        string strProgram = Path.Combine(strFolder, strName + ".exe");
        // The script writes to a temporary name and then renames it, so WaitForStart never reads a
        // half-written file. It records the working directory, a bar, then the arguments, for
        // example "/User/Extension/Good|Good.cfg".
        File.WriteAllText(strProgram, "#!/bin/sh\necho \"$(pwd)|$*\" > " + strFolder + "/started.txt.tmp\nmv " + strFolder + "/started.txt.tmp " + strFolder + "/started.txt\n");
        // The script must be executable before the form tries to start it, so the test waits for
        // chmod to finish.
        Process.Start("chmod", "+x " + strProgram).WaitForExit();
      }
      // The path is returned even when no program is written, and such callers ignore it.
      return Path.Combine(strFolder, "started.txt");
    }

    private static string WaitForStart(string strStartedFile)
    {
      // The loop polls at most 100 times at 100 ms, about ten seconds. If the file never appears,
      // ReadAllText throws and the test fails here.
      for (int i = 0; i < 100 && !File.Exists(strStartedFile); i++)
        Thread.Sleep(100);
      return File.ReadAllText(strStartedFile).Trim();
    }

    [Fact]
    public void StartsAutomaticUltrasoundExtensionsAndClosesWhenAllStarted()
    {
      string strStarted = MakeExtension("Good", "Automatic", "Ultrasound", true);
      // Without programs: were any of these started, it would fail and keep the window open.
      MakeExtension("Manual", "Manual", "Ultrasound", false);
      MakeExtension("Cardio", "Automatic", "Cardio", false);
      // NoDescriptor in a later test is reported as an error, but this folder, named after the
      // manager itself, must not be, or the form would stay open.
      MakeExtension("ExtensionManager", null, null, false);

      frmExtensionManager frmEM = new frmExtensionManager("Ultrasound");

      // The form disposes itself within its constructor when every extension started.
      Assert.True(frmEM.IsDisposed);
      // The working directory is the extension's folder, and the only argument is the config file
      // name from its descriptor.
      Assert.Equal(EXTENSION_DIRECTORY + "/Good|Good.cfg", WaitForStart(strStarted));
    }

    [Fact]
    public void EntryPointEndsQuietlyWhenAllStarted()
    {
      string strStarted = MakeExtension("Good", "Automatic", "Ultrasound", true);

      // This runs the program's entry point with no arguments. The Good extension still starting
      // shows that the default testing type selects Ultrasound extensions.
      typeof(frmExtensionManager).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });

      Assert.Equal(EXTENSION_DIRECTORY + "/Good|Good.cfg", WaitForStart(strStarted));
    }

    [Fact]
    public void ReportsExtensionsThatDidNotStartAndStaysOpen()
    {
      MakeExtension("Good", "Automatic", "Ultrasound", true);
      MakeExtension("NoDescriptor", null, null, false);
      MakeExtension("NoProgram", "Automatic", "Ultrasound", false);

      using (frmExtensionManager frmEM = new frmExtensionManager("Ultrasound"))
      {
        Assert.False(frmEM.IsDisposed);
        // The form has exactly one List control, with one item per extension folder; Good,
        // NoDescriptor and NoProgram give 3.
        ListItemAttributes[] objItems = frmEM.Controls.OfType<List>().Single().Items.ToArray();
        Assert.Equal(3, objItems.Length);

        ListItemAttributes objGood = objItems.Single(objItem => objItem.Value.Contains("Good"));
        Assert.Equal(Color.Black, objGood.ForeColor);
        Assert.Equal(Color.White, objGood.BackColor);
        Assert.DoesNotContain("Error", objGood.Value);

        ListItemAttributes objNoDescriptor = objItems.Single(objItem => objItem.Value.Contains("NoDescriptor"));
        Assert.Contains("Error        :", objNoDescriptor.Value);
        // The text has no space between the file name and "not found!", as the form writes it.
        Assert.Contains("NoDescriptor.xmlnot found!", objNoDescriptor.Value);

        ListItemAttributes objNoProgram = objItems.Single(objItem => objItem.Value.Contains("NoProgram"));
        Assert.Contains("Error        :", objNoProgram.Value);
        // NoProgram's descriptor was read, so its config file name is shown even though its start
        // failed.
        Assert.Contains("Config file  :NoProgram.cfg", objNoProgram.Value);

        foreach (ListItemAttributes objFailed in new ListItemAttributes[] { objNoDescriptor, objNoProgram })
        {
          Assert.Equal(Color.White, objFailed.ForeColor);
          Assert.Equal(Color.Red, objFailed.BackColor);
        }
      }
    }

    [Fact]
    public void RefusesToStartWithoutTheSettingsFile()
    {
      // The settings file is looked for next to the program's assembly.
      string strSettings = Path.Combine(Path.GetDirectoryName(typeof(frmExtensionManager).Assembly.Location), "ExtensionManagerConfiguration.xml");
      MakeExtension("Good", "Automatic", "Ultrasound", true);
      // The file is moved rather than deleted so that finally can put it back for the other tests.
      File.Move(strSettings, strSettings + ".away");

      try
      {
        Exception ex = Assert.ThrowsAny<Exception>(() => new frmExtensionManager("Ultrasound"));

        Assert.Equal("Minoza.Application.ExtensionManagerException", ex.GetType().FullName);
        Assert.Equal("File not found: ExtensionManagerConfiguration.xml", ex.Message);
        // The settings check throws before any extension is started.
        Assert.False(File.Exists(Path.Combine(EXTENSION_DIRECTORY, "Good/started.txt")));
      }
      finally
      {
        File.Move(strSettings + ".away", strSettings);
      }
    }
  }
}
