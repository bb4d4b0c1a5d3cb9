// Stands in for Revit: the user interface that an add-in reaches, its ribbon and its dialogs.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI {
  public enum Result {
    Failed = -1,
    Succeeded = 0,
    Cancelled = 1,
  }

  public interface IExternalApplication {
    Result OnStartup(UIControlledApplication application);
    Result OnShutdown(UIControlledApplication application);
  }

  public interface IExternalCommand {
    Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements);
  }

  public interface IExternalCommandAvailability {
    bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
  }

  public class ExternalCommandData {
    internal UIApplication m_application;

    public UIApplication Application {
      get { return m_application; }
    }
  }

  public class UIApplication {
    internal Autodesk.Revit.ApplicationServices.Application m_application;
    internal UIDocument m_activeUIDocument;

    public Autodesk.Revit.ApplicationServices.Application Application {
      get { return m_application; }
    }

    public UIDocument ActiveUIDocument {
      get { return m_activeUIDocument; }
    }
  }

  public class UIDocument {
    internal Document m_document;

    public Document Document {
      get { return m_document; }
    }

    /// <summary>
    /// The user's click places one instance of the symbol.
    /// </summary>
    public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol) {
      if(familySymbol == null) {
        throw new ArgumentNullException("familySymbol");
      }
      m_document.add(new FamilyInstance { m_symbol = familySymbol }, familySymbol.Name);
    }
  }

  public class UIControlledApplication {
    internal List<String> m_tabs = new List<String>();
    internal List<RibbonPanel> m_panels = new List<RibbonPanel>();

    public void CreateRibbonTab(String tabName) {
      if(m_tabs.Contains(tabName)) {
        throw new Autodesk.Revit.Exceptions.ArgumentException("A tab of this name exists already: " + tabName);
      }
      m_tabs.Add(tabName);
    }

    public RibbonPanel CreateRibbonPanel(String tabName, String panelName) {
      if(!m_tabs.Contains(tabName)) {
        throw new Autodesk.Revit.Exceptions.ArgumentException("There is no tab of this name: " + tabName);
      }
      RibbonPanel panel = new RibbonPanel { m_tabName = tabName, m_name = panelName };
      m_panels.Add(panel);
      return panel;
    }
  }

  /// <summary>
  /// Its items in order; a separator is a null item.
  /// </summary>
  public class RibbonPanel {
    internal String m_tabName;
    internal String m_name;
    internal List<PushButton> m_items = new List<PushButton>();

    /// <summary>
    /// The stub returns the PushButton itself, while Revit's AddItem returns a RibbonItem that the
    /// caller casts.
    /// </summary>
    public PushButton AddItem(PushButtonData itemData) {
      PushButton button = new PushButton { m_data = itemData };
      m_items.Add(button);
      return button;
    }

    public void AddSeparator() {
      m_items.Add(null);
    }
  }

  public class PushButtonData {
    internal String m_name;
    internal String m_text;
    internal String m_assemblyName;
    internal String m_className;

    public PushButtonData(String name, String text, String assemblyName, String className) {
      m_name = name;
      m_text = text;
      m_assemblyName = assemblyName;
      m_className = className;
    }

    public String AvailabilityClassName { get; set; }
  }

  public class PushButton {
    internal PushButtonData m_data;

    public BitmapImage LargeImage { get; set; }
  }

  /// <summary>
  /// Shown as a WinForms message box.
  /// </summary>
  public class TaskDialog {
    private String m_title;

    public TaskDialog(String title) {
      m_title = title;
    }

    public String MainInstruction { get; set; }

    public String MainContent { get; set; }

    /// <summary>
    /// Both Show methods return nothing here. Revit's return a TaskDialogResult naming the button
    /// that the user chose.
    /// </summary>
    public void Show() {
      MessageBox.Show(MainInstruction + Environment.NewLine + Environment.NewLine + MainContent, m_title);
    }

    public static void Show(String title, String mainInstruction) {
      MessageBox.Show(mainInstruction, title);
    }
  }
}
