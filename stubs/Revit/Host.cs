// Stands in for Revit's host program: "Revit.exe <manifest.addin>" reads the add-in manifest,
// opens an empty project, starts the add-in and shows its ribbon and the project's families in
// one window; a click runs the button's command for the active document.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Autodesk.Revit {
  internal class Host {
    internal Autodesk.Revit.ApplicationServices.Application m_application = new Autodesk.Revit.ApplicationServices.Application();
    internal UIApplication m_uiApplication;
    internal UIControlledApplication m_controlledApplication = new UIControlledApplication();
    private IExternalApplication m_addIn;

    internal Host(String manifestFilename) {
      XmlDocument manifest = new XmlDocument();
      manifest.Load(manifestFilename);
      // Only the first AddIn element of type Application is loaded here, and its manifest comes
      // from the command line; Revit loads every AddIn entry in a manifest, commands included,
      // from the manifests in its add-in folders.
      XmlElement addIn = (XmlElement)manifest.SelectSingleNode("/RevitAddIns/AddIn[@Type='Application']");
      String assembly = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(manifestFilename)), addIn["Assembly"].InnerText);
      m_addIn = (IExternalApplication)create(assembly, addIn["FullClassName"].InnerText);
      Document project = new Document(m_application, null);
      m_uiApplication = new UIApplication { m_application = m_application, m_activeUIDocument = new UIDocument { m_document = project } };
    }

    internal Result start() {
      return m_addIn.OnStartup(m_controlledApplication);
    }

    internal Result shutdown() {
      return m_addIn.OnShutdown(m_controlledApplication);
    }

    internal bool isAvailable(PushButton button) {
      IExternalCommandAvailability availability = (IExternalCommandAvailability)create(button.m_data.m_assemblyName, button.m_data.AvailabilityClassName);
      return availability.IsCommandAvailable(m_uiApplication, new CategorySet());
    }

    /// <summary>
    /// A command that throws has failed, with the exception's text as its message.
    /// </summary>
    internal Result run(PushButton button, out String message) {
      message = "";
      try {
        IExternalCommand command = (IExternalCommand)create(button.m_data.m_assemblyName, button.m_data.m_className);
        ExternalCommandData commandData = new ExternalCommandData { m_application = m_uiApplication };
        return command.Execute(commandData, ref message, new ElementSet());
      } catch(Exception e) {
        message = e.ToString();
        return Result.Failed;
      }
    }

    /// <summary>
    /// "Category/Family - Type (N placed)" for each type in the project.
    /// </summary>
    internal List<String> families() {
      List<String> families = new List<String>();
      Document project = m_uiApplication.ActiveUIDocument.Document;
      foreach(FamilySymbol symbol in new FilteredElementCollector(project).OfClass(typeof(FamilySymbol))) {
        int placed = 0;
        foreach(FamilyInstance instance in new FilteredElementCollector(project).OfClass(typeof(FamilyInstance))) {
          if(instance.m_symbol == symbol) {
            placed++;
          }
        }
        families.Add(String.Format("{0}/{1} - {2} ({3} placed)", symbol.m_family.FamilyCategory.Name, symbol.m_family.Name, symbol.Name, placed));
      }
      return families;
    }

    private static Object create(String assemblyFilename, String className) {
      return Assembly.LoadFrom(assemblyFilename).CreateInstance(className);
    }

    [STAThread]
    internal static int Main(String[] args) {
      Host host = new Host(args[0]);
      if(host.start() != Result.Succeeded) {
        return 1;
      }
      System.Windows.Forms.Application.Run(new HostWindow(host));
      return 0;
    }
  }

  internal class HostWindow : Form {
    private Host m_host;
    private ListBox m_families = new ListBox();

    internal HostWindow(Host host) {
      m_host = host;
      Text = "Revit (stand-in) - Project1";
      ClientSize = new Size(720, 420);
      TabControl ribbon = new TabControl { Dock = DockStyle.Top, Height = 150 };
      foreach(String tabName in host.m_controlledApplication.m_tabs) {
        TabPage tab = new TabPage(tabName);
        FlowLayoutPanel panels = new FlowLayoutPanel { Dock = DockStyle.Fill };
        foreach(RibbonPanel panel in host.m_controlledApplication.m_panels) {
          if(panel.m_tabName == tabName) {
            panels.Controls.Add(createPanel(panel));
          }
        }
        tab.Controls.Add(panels);
        ribbon.TabPages.Add(tab);
      }
      m_families.Dock = DockStyle.Fill;
      Controls.Add(m_families);
      Controls.Add(ribbon);
      FormClosed += delegate { m_host.shutdown(); };
      refresh();
    }

    private Control createPanel(RibbonPanel panel) {
      FlowLayoutPanel items = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Location = new Point(6, 20) };
      foreach(PushButton button in panel.m_items) {
        if(button == null) {
          items.Controls.Add(new Label { BorderStyle = BorderStyle.Fixed3D, Size = new Size(2, 80) });
        } else {
          items.Controls.Add(createButton(button));
        }
      }
      GroupBox box = new GroupBox { Text = panel.m_name, AutoSize = true };
      box.Controls.Add(items);
      return box;
    }

    private Control createButton(PushButton pushButton) {
      Button button = new Button {
        Text = pushButton.m_data.m_text, Image = pushButton.LargeImage.m_image, TextImageRelation = TextImageRelation.ImageAboveText,
        Size = new Size(120, 80), Enabled = m_host.isAvailable(pushButton)
      };
      button.Click += delegate {
        String message;
        if(m_host.run(pushButton, out message) == Result.Failed) {
          TaskDialog.Show("Revit", message);
        }
        refresh();
      };
      return button;
    }

    private void refresh() {
      m_families.Items.Clear();
      foreach(String family in m_host.families()) {
        m_families.Items.Add(family);
      }
    }
  }
}
