/*
 * Exercises the Import command end to end. Each test writes a settings.xml into a fresh exchange
 * folder, starts the add-in host and clicks a ribbon button, with answers applied to the dialogs
 * in the order they open. It then checks the families the host holds, the lines written to the
 * .rfa file, the status in complete.xml and the shared-parameter file under the redirected
 * APPDATA. Later tests call the failure preprocessor, 3D view creation and the Settings parser
 * directly. The tests share folders, an environment variable and the static remark list, so they
 * depend on running one at a time, as the assembly's CollectionBehavior setting arranges.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace TelbeNix.Tests {
  public class ImportTests {
    /// <summary>
    /// Holds settings.xml, the drawing and every output the import writes (the .rfa, complete.xml,
    /// progress.tmp); it is recreated before each test.
    /// </summary>
    private static readonly String s_exchange = Path.Combine(Path.GetTempPath(), "LanleViaRevitInterface");
    /// <summary>
    /// APPDATA is pointed here so the shared-parameter file lands in a folder the test can read and
    /// that starts out absent.
    /// </summary>
    private static readonly String s_appData = Path.Combine(Path.GetTempPath(), "TelbeNixAppData");

    /// <summary>
    /// The fragments are concatenated inside a Settings root by writeSettings; s_vendor stands
    /// alone so tests can build a parameter list holding only the vendor.
    /// </summary>
    private const String s_drawing = "<Drawing filename=\"chair.dwg\"/>";
    private const String s_family = "<Family name=\"Chair\" type=\"Standard\" template=\"Specialty Equipment\"/>";
    private const String s_vendor = "<Parameter name=\"vendor\" type=\"internal\" value=\"Elteza\"/>";
    /// <summary>
    /// Two internal parameters and one text parameter with a label; the first test expects the
    /// internal ones mapped to built-in parameters and the text one written under its label
    /// "Colour".
    /// </summary>
    private const String s_parameters = s_vendor +
      "<Parameter name=\"itemNumber\" type=\"internal\" value=\"CH-100\"/><Parameter name=\"color\" type=\"text\" label=\"Colour\" value=\"Red\"/>";

    /// <summary>
    /// xUnit builds a new instance per test, so this runs before every test: the exchange folder is
    /// rebuilt with a dummy chair.dwg, and the APPDATA folder is deleted but not recreated, so the
    /// import must create the whole path itself.
    /// </summary>
    public ImportTests() {
      if(Directory.Exists(s_exchange)) {
        Directory.Delete(s_exchange, true);
      }
      Directory.CreateDirectory(s_exchange);
      File.WriteAllText(Path.Combine(s_exchange, "chair.dwg"), "drawing");
      if(Directory.Exists(s_appData)) {
        Directory.Delete(s_appData, true);
      }
      Environment.SetEnvironmentVariable("APPDATA", s_appData);
    }

    private static String writeSettings(String entries) {
      String filename = Path.Combine(s_exchange, "settings.xml");
      File.WriteAllText(filename, "<Settings>" + entries + "</Settings>");
      return filename;
    }

    /// <summary>
    /// Returns an answer that types the name into the txtInput box and confirms with OK.
    /// </summary>
    private static Action<Form> answerName(String name) {
      return dialog => {
        Dialogs.control<TextBox>(dialog, "txtInput").Text = name;
        Dialogs.click(dialog, "OK");
      };
    }

    /// <summary>
    /// Dialogs.click closes the form instead when no button has that text, so a wrong caption shows
    /// up as a failed assertion rather than a hang.
    /// </summary>
    private static Action<Form> answer(String button) {
      return dialog => Dialogs.click(dialog, button);
    }

    private static String[] read(String filename) {
      return File.ReadAllLines(Path.Combine(s_exchange, filename));
    }

    private static XElement complete() {
      return XElement.Load(Path.Combine(s_exchange, "complete.xml"));
    }

    [Fact]
    public void importBuildsTheFamilyAndLoadsIt() {
      writeSettings(s_drawing + s_family + "<Parameters>" + s_parameters + "</Parameters>");
      Host host = Revit.start();
      String offered = null;
      String message;

      // The answer records the name the dialog offers before confirming it; the expected "Elteza
      // Chair" is the vendor value followed by the family name.
      Result result = Revit.click(host, "Import", out message, dialog => {
        offered = Dialogs.control<TextBox>(dialog, "txtInput").Text;
        Dialogs.click(dialog, "OK");
      });

      Assert.Equal(Result.Succeeded, result);
      Assert.Equal("Elteza Chair", offered);
      // The host lists each family as category/family - type, plus how many instances were placed.
      Assert.Equal(new[] { "Specialty Equipment/Elteza Chair - Elteza Chair (1 placed)" }, host.families());
      // itemNumber is written twice, to ALL_MODEL_MODEL and to a shared parameter named from the
      // vendor. The import line carries the default rotation: the Y axis from (0,0,0) to (0,10,0)
      // and 3π/2 (270 degrees), formatted with "R" so the double round-trips exactly.
      Assert.Equal(new[] {
        "category\tSpecialty Equipment",
        "type\tElteza Chair",
        "parameter\tALL_MODEL_MANUFACTURER\tElteza",
        "parameter\tALL_MODEL_MODEL\tCH-100",
        "parameter\tElteza Artikel Nummer\tCH-100",
        "parameter\tColour\tRed",
        "import\t" + Path.Combine(s_exchange, "chair.dwg") + "\taxis\t(0, 0, 0)-(0, 10, 0)\tangle\t" + (Math.PI * 1.5).ToString("R")
      }, read("Elteza Chair.rfa"));
      Assert.Equal("success", (String)complete().Attribute("status"));
      Assert.False(File.Exists(Path.Combine(s_exchange, "progress.tmp")));
      // The first line names the group. Column 2 of each later line is a parameter name, and only
      // the two parameters without a built-in mapping appear.
      String[] shared = File.ReadAllLines(Path.Combine(s_appData, "Elteza", "LanleVia", "SharedParameters.txt"));
      Assert.Equal("GROUP\tLanleVia", shared[0]);
      Assert.Equal(new[] { "Elteza Artikel Nummer", "Colour" }, shared.Skip(1).Select(line => line.Split('\t')[2]));
    }

    [Fact]
    public void aNameInUseAsksYesNoOrCancel() {
      writeSettings(s_drawing + s_family + "<Parameters>" + s_parameters + "</Parameters>");
      Host host = Revit.start();
      String message;
      // The first import creates the family, so the next import meets the name already in use.
      Revit.click(host, "Import", out message, answerName("Elteza Chair"));

      // Answering No to the in-use question brings the name dialog back; Yes then reuses the
      // existing family, so the count of placed instances rises to 2 while there is still one
      // family.
      Assert.Equal(Result.Succeeded, Revit.click(host, "Import", out message,
        answerName("Elteza Chair"), answer("No"), answerName("Elteza Chair"), answer("Yes")));
      Assert.Equal(new[] { "Specialty Equipment/Elteza Chair - Elteza Chair (2 placed)" }, host.families());

      // Cancel still returns Succeeded, but nothing new is placed.
      Assert.Equal(Result.Succeeded, Revit.click(host, "Import", out message, answerName("Elteza Chair"), answer("Cancel")));
      Assert.Equal(new[] { "Specialty Equipment/Elteza Chair - Elteza Chair (2 placed)" }, host.families());
    }

    [Fact]
    public void theRotationFollowsTheAppSettings() {
      writeSettings(s_drawing + s_family + "<Parameters>" + s_vendor + "</Parameters>");
      Host host = Revit.start();
      String message;
      // The settings are changed on the singleton before the click; the X axis gives (10,0,0) as
      // the axis end and the angle π/2.
      PlugIn.Instance.AppSettings.Rotation = AppSettings.RotationType.XAxis;
      PlugIn.Instance.AppSettings.RotationAngle = Math.PI / 2;
      Revit.click(host, "Import", out message, answerName("Rotated"));
      Assert.EndsWith("\taxis\t(0, 0, 0)-(10, 0, 0)\tangle\t" + (Math.PI / 2).ToString("R"), read("Rotated.rfa").Last());

      // With rotation off, the import line carries only the drawing path, with no axis or angle.
      PlugIn.Instance.AppSettings.EnableRotation = false;
      Revit.click(host, "Import", out message, answerName("Unrotated"));
      Assert.Equal("import\t" + Path.Combine(s_exchange, "chair.dwg"), read("Unrotated.rfa").Last());
    }

    /// <summary>
    /// With no vendor the import fails before any name is asked, so no answers are passed; any
    /// dialog would be closed and fail the test. A missing drawing fails only after the name was
    /// given.
    /// </summary>
    [Theory]
    [InlineData(s_drawing + s_family + "<Parameters></Parameters>", "MissingVendor", false)]
    [InlineData("<Drawing filename=\"missing.dwg\"/>" + s_family + "<Parameters>" + s_vendor + "</Parameters>", "FileNotFound", true)]
    public void aFailureIsReportedInTheCompleteFile(String settings, String remark, bool asksName) {
      writeSettings(settings);
      Host host = Revit.start();
      String message;

      Result result = Revit.click(host, "Import", out message, asksName ? new[] { answerName("Elteza Chair") } : new Action<Form>[0]);

      Assert.Equal(Result.Failed, result);
      Assert.Equal("The family could not be created.", message);
      Assert.Empty(host.families());
      XElement report = complete();
      Assert.Equal("failed", (String)report.Attribute("status"));
      // The failure cause is reported as the id of the first Remark under Remarks.
      Assert.Equal(remark, (String)report.Element("Remarks").Element("Remark").Attribute("id"));
      Assert.False(File.Exists(Path.Combine(s_exchange, "progress.tmp")));
    }

    [Fact]
    public void importIsRefusedInAFamilyDocument() {
      Host host = Revit.start();
      // Making a family document active must make Import refuse to run.
      Document family = host.m_application.NewFamilyDocument(Path.Combine(Revit.folder(), "Resources", "Specialty Equipment.rft"));
      host.m_uiApplication.m_activeUIDocument = new UIDocument { m_document = family };
      String message;

      Assert.Equal(Result.Failed, Revit.click(host, "Import", out message));
      Assert.Equal("Import is not allowed in a family document.", message);
    }

    [Fact]
    public void onlyLostAcisWarningsAreDropped() {
      // An ErrorHandler is set as the transaction's failures preprocessor. One lost-ACIS warning
      // and one warning with a fresh id are posted, and after the commit only the fresh one must
      // remain.
      Document family = Revit.start().m_application.NewFamilyDocument(Path.Combine(Revit.folder(), "Resources", "Specialty Equipment.rft"));
      FailureMessage other = new FailureMessage(new FailureDefinitionId(Guid.NewGuid()));
      Transaction transaction = new Transaction(family, "import");
      transaction.Start();
      FailureHandlingOptions options = transaction.GetFailureHandlingOptions();
      options.SetFailuresPreprocessor(new ErrorHandler());
      transaction.SetFailureHandlingOptions(options);
      family.postFailure(new FailureMessage(BuiltInFailures.ImportFailures.LostAcisObjectsOnImport));
      family.postFailure(other);
      transaction.Commit();

      Assert.Equal(new[] { other }, family.m_warnings);
    }

    [Fact]
    public void aCreated3DViewLooksAlongTheGivenDirection() {
      Document family = Revit.start().m_application.NewFamilyDocument(Path.Combine(Revit.folder(), "Resources", "Specialty Equipment.rft"));
      // Registers a three-dimensional view family type in the document, which create3DView is
      // expected to use.
      family.add(new ViewFamilyType { m_viewFamily = ViewFamily.ThreeDimensional }, "3D View");

      // For direction (2,0,0) the eye sits at 5 times the unit direction, (5,0,0), and looks back
      // along (-1,0,0) with Z up. Looking along Z, (0,0,1) gives the eye (0,0,5) and Y as the up
      // direction.
      ViewOrientation3D side = ((View3D)RevitUtils.create3DView(family, new XYZ(2, 0, 0))).m_orientation;
      ViewOrientation3D top = ((View3D)RevitUtils.create3DView(family, new XYZ(0, 0, 1))).m_orientation;

      Assert.Equal(new[] { "(5, 0, 0)", "(0, 0, 1)", "(-1, 0, 0)" }, new[] { side.m_eyePosition, side.m_upDirection, side.m_forwardDirection }.Select(xyz => xyz.ToString()));
      Assert.Equal(new[] { "(0, 0, 5)", "(0, 1, 0)", "(0, 0, -1)" }, new[] { top.m_eyePosition, top.m_upDirection, top.m_forwardDirection }.Select(xyz => xyz.ToString()));
    }

    /// <summary>
    /// Remarks accumulate in a static list, so it is cleared before parsing so that remarkIds shows
    /// only this file's remarks.
    /// </summary>
    private static Settings readSettings(String entries) {
      Remark.clearRemarks();
      return new Settings(writeSettings(entries));
    }

    private static String[] remarkIds() {
      return Remark.remarks().Select(remark => remark.Id).ToArray();
    }

    [Fact]
    public void settingsNeedADrawingAndAFamily() {
      // Both missing elements are reported, drawing first, each as its own SettingsIncomplete
      // remark.
      Settings settings = readSettings("<Parameters>" + s_vendor + "</Parameters>");

      Assert.False(settings.IsValid);
      Assert.Equal(new[] { "SettingsIncomplete", "SettingsIncomplete" }, remarkIds());
      Assert.Contains("'Drawing'", Remark.remarks()[0].Message);
      Assert.Contains("'Family'", Remark.remarks()[1].Message);
    }

    [Fact]
    public void truncatedSettingsAreInvalid() {
      Remark.clearRemarks();
      String filename = Path.Combine(s_exchange, "settings.xml");
      // The closing tags are left off, so parsing fails and is reported as an XmlException remark.
      File.WriteAllText(filename, "<Settings>" + s_drawing + s_family + "<Parameters>" + s_vendor);

      Assert.False(new Settings(filename).IsValid);
      Assert.Equal(new[] { "XmlException" }, remarkIds());
    }

    [Fact]
    public void duplicateAndUnknownParametersAreWarnedAndLeftOut() {
      // The second vendor entry is a duplicate, and "Text" differs in case from the known "text"
      // type. Both are left out with a warning, and the first vendor value is kept.
      Settings settings = readSettings(s_drawing + s_family + "<Parameters>" + s_vendor +
        "<Parameter name=\"vendor\" type=\"internal\" value=\"Other\"/><Parameter name=\"color\" type=\"Text\" value=\"Red\"/></Parameters>");

      Assert.True(settings.IsValid);
      Assert.Equal("Elteza", settings.vendor());
      Assert.Equal(new[] { "vendor" }, settings.getParameters().Select(parameter => parameter.Name));
      Assert.Equal(new[] { "DuplicateParameters", "UnknownParameterType" }, remarkIds());
    }

    [Fact]
    public void aRelativeDrawingPathStartsAtTheSettingsFolder() {
      // A relative filename is joined to the folder of settings.xml, while one starting with a
      // slash is returned unchanged.
      Settings relative = readSettings("<Drawing filename=\"drawings/chair.dwg\"/>" + s_family + "<Parameters>" + s_vendor + "</Parameters>");
      Settings absolute = readSettings("<Drawing filename=\"/drawings/chair.dwg\"/>" + s_family + "<Parameters>" + s_vendor + "</Parameters>");

      Assert.Equal(Path.Combine(s_exchange, "drawings/chair.dwg"), relative.getDwgFilename(Settings.Detailing.Fine));
      Assert.Equal("/drawings/chair.dwg", absolute.getDwgFilename(Settings.Detailing.Fine));
    }
  }
}
