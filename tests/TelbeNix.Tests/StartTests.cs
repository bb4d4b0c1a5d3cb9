/*
 * Checks what starting the add-in from its manifest registers: one tab and one panel holding three
 * buttons with separators between them. Each button is bound to the add-in assembly and to one
 * availability class, and is available only while a document is open. Other tests check that a tab
 * already present is tolerated, and that the UI culture picks which texts entry is read from a
 * zipped translation file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Ionic.Zip;
using Xunit;

namespace TelbeNix.Tests {
  public class StartTests {
    [Fact]
    public void startupBuildsTheRibbon() {
      Host host = Revit.start();

      Assert.Equal(new[] { "TelbeNix" }, host.m_controlledApplication.m_tabs);
      RibbonPanel panel = Assert.Single(host.m_controlledApplication.m_panels);
      Assert.Equal("TelbeNix", panel.m_tabName);
      Assert.Equal("LanleVia", panel.m_name);
      // The null items are separators between the buttons.
      Assert.Equal(new[] { "Settings", null, "BIM CAD Library", null, "Import" }, panel.m_items.Select(item => item == null ? null : item.m_data.m_text));
      PushButton[] buttons = panel.m_items.Where(item => item != null).ToArray();
      Assert.Equal(new[] { "TelbeNix.SettingsCommand", "TelbeNix.BIMCADLibraryCommand", "TelbeNix.LanleViaCommand" }, buttons.Select(button => button.m_data.m_className));
      foreach(PushButton button in buttons) {
        Assert.Equal(typeof(PlugIn).Assembly.Location, button.m_data.m_assemblyName);
        Assert.Equal("TelbeNix.CommandOnlyForDocumentAvailable", button.m_data.AvailabilityClassName);
        Assert.Equal(32, button.LargeImage.m_image.Width);
        Assert.True(host.isAvailable(button));
      }
    }

    [Fact]
    public void anExistingTabIsTolerated() {
      Host host = new Host(Path.Combine(Revit.folder(), "TelbeNix.addin"));
      // The tab already exists before start; startup must still succeed and must not add a second
      // one.
      host.m_controlledApplication.CreateRibbonTab("TelbeNix");

      Assert.Equal(Result.Succeeded, host.start());
      Assert.Single(host.m_controlledApplication.m_tabs);
      Assert.Equal(3, Assert.Single(host.m_controlledApplication.m_panels).m_items.Count(item => item != null));
    }

    [Fact]
    public void buttonsAreUnavailableWithoutADocument() {
      Host host = Revit.start();
      // With no active document the availability check must report the button unavailable.
      host.m_uiApplication.m_activeUIDocument = null;

      Assert.False(host.isAvailable(Revit.button(host, "Import")));
    }

    /// <summary>
    /// de-DE matches its own id, 1031. de-AT has no entry of its own (3079), so it falls back to
    /// the neutral German id 7. it-IT has no Italian entry and falls back to 1033.
    /// </summary>
    [Theory]
    [InlineData("de-DE", "texts_1031.xml")]
    [InlineData("de-AT", "texts_7.xml")]
    [InlineData("it-IT", "texts_1033.xml")]
    public void theUICulturePicksTheTexts(String culture, String expected) {
      String folder = Path.Combine(Path.GetTempPath(), "TelbeNixTranslations");
      Directory.CreateDirectory(folder);
      using(ZipFile zip = new ZipFile()) {
        foreach(String name in new[] { "texts_2055.xml", "texts_1031.xml", "texts_7.xml", "texts_1036.xml", "texts_1033.xml" }) {
          // Each entry maps the key "file" to its own entry name, so get("file") shows which entry
          // was read.
          zip.AddEntry(name, "<DSTranslations><Translations><Key>file</Key><Value>" + name + "</Value></Translations></DSTranslations>");
        }
        zip.Save(Path.Combine(folder, "Translations.pat"));
      }
      // The UI culture is process-wide for this thread, so it is restored in the finally block
      // even when the assertion fails.
      CultureInfo uiCulture = CultureInfo.CurrentUICulture;
      try {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Assert.Equal(expected, new Translations(folder).get("file"));
      } finally {
        CultureInfo.CurrentUICulture = uiCulture;
      }
    }
  }
}
