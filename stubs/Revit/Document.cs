// Stands in for Revit: the project and family documents, held in memory.
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB {
  public class Document {
    private Application m_application;
    private List<Element> m_elements = new List<Element>();
    private Family m_ownerFamily;
    private FamilyManager m_familyManager;
    private BindingMap m_parameterBindings = new BindingMap();
    private Settings m_settings = new Settings();
    /// <summary>
    /// The warnings that committed transactions left.
    /// </summary>
    internal List<FailureMessage> m_warnings = new List<FailureMessage>();
    internal Transaction m_transaction;

    /// <summary>
    /// A project when familyCategory is null; else a family document of that category with one
    /// 3D view, as a family template gives.
    /// </summary>
    internal Document(Application application, String familyCategory) {
      m_application = application;
      if(familyCategory != null) {
        m_ownerFamily = add(new Family { m_category = new Category(familyCategory) }, "Family1");
        m_familyManager = new FamilyManager();
        add(new View3D(), "{3D}");
      }
    }

    public Application Application {
      get { return m_application; }
    }

    public bool IsFamilyDocument {
      get { return m_ownerFamily != null; }
    }

    public Family OwnerFamily {
      get { return m_ownerFamily; }
    }

    public FamilyManager FamilyManager {
      get { return m_familyManager; }
    }

    public BindingMap ParameterBindings {
      get { return m_parameterBindings; }
    }

    public Settings Settings {
      get { return m_settings; }
    }

    internal List<Element> elements() {
      return m_elements;
    }

    internal T add<T>(T element, String name) where T : Element {
      element.m_id = new ElementId(m_elements.Count + 1);
      element.m_name = name;
      m_elements.Add(element);
      return element;
    }

    public Element GetElement(ElementId id) {
      foreach(Element element in m_elements) {
        if(element.Id.m_value == id.m_value) {
          return element;
        }
      }
      return null;
    }

    /// <summary>
    /// The drawing is not read: the import instance names the file.
    /// </summary>
    public bool Import(String file, DWGImportOptions options, View view, out ElementId elementId) {
      if(!File.Exists(file)) {
        throw new Autodesk.Revit.Exceptions.ArgumentException("The file does not exist: " + file);
      }
      elementId = add(new ImportInstance { m_file = file }, Path.GetFileName(file)).Id;
      return true;
    }

    internal void postFailure(FailureMessage message) {
      m_transaction.m_failures.Add(message);
    }

    /// <summary>
    /// Writes the family as plain text, a line each: its category, each type with its parameter
    /// values, each imported file with its rotation.
    /// </summary>
    public void SaveAs(String filename, SaveAsOptions options) {
      if(File.Exists(filename) && !options.OverwriteExistingFile) {
        throw new Autodesk.Revit.Exceptions.ArgumentException("The file exists already: " + filename);
      }
      List<String> lines = new List<String>();
      lines.Add("category\t" + m_ownerFamily.FamilyCategory.Name);
      foreach(FamilyType type in m_familyManager.m_types) {
        lines.Add("type\t" + type.m_name);
        foreach(KeyValuePair<FamilyParameter, Object> value in type.m_values) {
          lines.Add(String.Format("parameter\t{0}\t{1}", value.Key.Definition.Name, value.Value));
        }
      }
      foreach(Element element in m_elements) {
        if(element is ImportInstance) {
          lines.Add(element.ToString());
        }
      }
      File.WriteAllLines(filename, lines);
    }

    public bool Close() {
      return Close(true);
    }

    /// <summary>
    /// This closes and saves nothing, whatever saveModified says. Revit closes the document and
    /// saves it first when asked to.
    /// </summary>
    public bool Close(bool saveModified) {
      return true;
    }

    /// <summary>
    /// Reads a family written by SaveAs; it is named after the file. False when the file is
    /// missing or a family of that name is loaded.
    /// </summary>
    public bool LoadFamily(String filename, out Family family) {
      family = null;
      String name = Path.GetFileNameWithoutExtension(filename.Replace('\\', '/'));
      foreach(Element element in new FilteredElementCollector(this).OfClass(typeof(Family))) {
        if(element.Name == name) {
          return false;
        }
      }
      if(!File.Exists(filename)) {
        return false;
      }
      family = add(new Family(), name);
      foreach(String line in File.ReadAllLines(filename)) {
        String[] fields = line.Split('\t');
        if(fields[0] == "category") {
          family.m_category = new Category(fields[1]);
        } else if(fields[0] == "type") {
          add(new FamilySymbol { m_family = family }, fields[1]);
        }
      }
      return true;
    }
  }

  public class SaveAsOptions {
    public bool OverwriteExistingFile { get; set; }
  }

  public class DWGImportOptions {
  }

  public class Settings {
    private Categories m_categories = new Categories();

    public Categories Categories {
      get { return m_categories; }
    }
  }

  public class Categories {
    private Dictionary<BuiltInCategory, Category> m_categories = new Dictionary<BuiltInCategory, Category>();

    public Category this[BuiltInCategory category] {
      get {
        if(!m_categories.ContainsKey(category)) {
          m_categories.Add(category, new Category(category.ToString()));
        }
        return m_categories[category];
      }
    }
  }

  public class Category {
    private String m_name;

    internal Category(String name) {
      m_name = name;
    }

    public String Name {
      get { return m_name; }
    }
  }

  public class CategorySet {
    private List<Category> m_categories = new List<Category>();

    public bool Insert(Category category) {
      m_categories.Add(category);
      return true;
    }
  }

  public class ElementSet {
  }

  public enum BuiltInCategory {
  }

  public abstract class Binding {
    internal CategorySet m_categories;
  }

  public class TypeBinding : Binding {
  }

  public class InstanceBinding : Binding {
  }

  public class BindingMap {
    private Dictionary<String, Binding> m_bindings = new Dictionary<String, Binding>();

    public bool Contains(Definition definition) {
      return m_bindings.ContainsKey(definition.Name);
    }

    public bool Insert(Definition definition, Binding binding, BuiltInParameterGroup group) {
      if(Contains(definition)) {
        return false;
      }
      m_bindings.Add(definition.Name, binding);
      return true;
    }
  }
}
