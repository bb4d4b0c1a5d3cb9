/*
 * Revit application entry point. At startup it stores itself as a process-wide singleton, loads
 * translations and app settings, and builds a ribbon panel with three buttons for the settings,
 * library and import commands. Commands reach the translations and settings through
 * PlugIn.Instance. The availability classes control when Revit enables the buttons.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelbeNix {
  public class PlugIn : IExternalApplication {
    private static PlugIn s_instance;

    private Translations m_translations;
    private AppSettings m_appSettings;

    public static PlugIn Instance {
      get { return s_instance; }
    }

    public Translations Translations {
      get { return m_translations; }
    }

    public AppSettings AppSettings {
      get { return m_appSettings; }
    }

    public Result OnStartup(UIControlledApplication application) {
      // The instance is stored first because the commands read translations and settings through
      // this static.
      s_instance = this;
      // Translations must load before the labels below, which are all looked up from it.
      m_translations = new Translations(assemblyPath());
      m_appSettings = new AppSettings();

      String tabName = m_translations.get("BCL.Ribbon.TabName");
      String panelName = m_translations.get("BCL.Ribbon.PanelName");
      String settingsLabel = m_translations.get("BCL.Ribbon.ButtonSettings");
      String importLabel = m_translations.get("BCL.Ribbon.ButtonImport");
      String libraryLabel = m_translations.get("BCL.Ribbon.ButtonLibrary");

      // Revit throws when the tab already exists, so the exception is swallowed and the panel is
      // added to the existing tab.
      try {
        application.CreateRibbonTab(tabName);
      } catch(Autodesk.Revit.Exceptions.ArgumentException) {
      }

      RibbonPanel ribbonPanel = application.CreateRibbonPanel(tabName, panelName);
      String location = Assembly.GetAssembly(typeof(PlugIn)).Location;

      // Buttons appear in this order, each bound to a command class by its full type name.
      addPushButton(ribbonPanel, settingsLabel, typeof(SettingsCommand).FullName, "Resources\\Settings.png", location);
      ribbonPanel.AddSeparator();
      addPushButton(ribbonPanel, libraryLabel, typeof(BIMCADLibraryCommand).FullName, "Resources\\cad_fav_32.bmp", location);
      ribbonPanel.AddSeparator();
      addPushButton(ribbonPanel, importLabel, typeof(LanleViaCommand).FullName, "Resources\\LanleViaButton.png", location);

      return Result.Succeeded;
    }

    public Result OnShutdown(UIControlledApplication application) {
      return Result.Succeeded;
    }

    public static String assemblyPath() {
      return Path.GetDirectoryName(typeof(PlugIn).Assembly.Location);
    }

    public void showMessage(String title, String message) {
      TaskDialog dialog = new TaskDialog(m_translations.get("BCL.ApplicationName"));
      dialog.MainInstruction = title;
      dialog.MainContent = message;
      dialog.Show();
    }

    /// <summary>
    /// The label is used as both the button's internal name and its text, so labels must be unique
    /// within the panel. Every button is enabled only while a document is open.
    /// </summary>
    private void addPushButton(RibbonPanel ribbonPanel, String buttonLabel, String className, String imageName, String assemblyPath) {
      PushButtonData buttonData = new PushButtonData(buttonLabel, buttonLabel, assemblyPath, className);
      buttonData.AvailabilityClassName = typeof(CommandOnlyForDocumentAvailable).FullName;
      PushButton button = ribbonPanel.AddItem(buttonData) as PushButton;
      // Image names are relative to the assembly folder.
      Uri imageUri = new Uri(Path.Combine(Path.GetDirectoryName(assemblyPath), imageName));
      BitmapImage image = new BitmapImage(imageUri);
      button.LargeImage = image;
    }
  }

  public class CommandAlwaysAvailable : IExternalCommandAvailability {
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories) {
      return true;
    }
  }

  /// <summary>
  /// Revit asks this before enabling a button. It returns false when no document is active.
  /// </summary>
  public class CommandOnlyForDocumentAvailable : IExternalCommandAvailability {
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories) {
      bool available = applicationData.ActiveUIDocument != null;
      return available;
    }
  }
}
