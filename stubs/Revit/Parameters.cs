// Stands in for Revit: family types and parameters, and shared parameter files.
using System;
using System.Collections.Generic;
using System.IO;

namespace Autodesk.Revit.DB {
  public class FamilyManager {
    internal List<FamilyType> m_types = new List<FamilyType>();
    private List<FamilyParameter> m_parameters = new List<FamilyParameter>();
    private FamilyType m_currentType;

    /// <summary>
    /// The new type becomes the current one, which Set writes to.
    /// </summary>
    public FamilyType NewType(String typeName) {
      // A name that is already in use gives a second type of that name here. Revit throws for a
      // type name that exists already.
      m_currentType = new FamilyType { m_name = typeName };
      m_types.Add(m_currentType);
      return m_currentType;
    }

    /// <summary>
    /// Every built-in parameter asked for exists, named after its BuiltInParameter.
    /// </summary>
    public FamilyParameter get_Parameter(BuiltInParameter parameterId) {
      FamilyParameter parameter = get_Parameter(parameterId.ToString());
      if(parameter == null) {
        parameter = add(new Definition { m_name = parameterId.ToString() });
      }
      return parameter;
    }

    public FamilyParameter get_Parameter(String name) {
      foreach(FamilyParameter parameter in m_parameters) {
        if(parameter.Definition.Name == name) {
          return parameter;
        }
      }
      return null;
    }

    public FamilyParameter get_Parameter(ExternalDefinition definition) {
      foreach(FamilyParameter parameter in m_parameters) {
        ExternalDefinition shared = parameter.Definition as ExternalDefinition;
        if((shared != null) && (shared.m_guid == definition.m_guid)) {
          return parameter;
        }
      }
      return null;
    }

    /// <summary>
    /// The group and isInstance arguments are ignored, and a definition already added is added
    /// again. Revit records both and refuses a parameter name that is already in the family.
    /// </summary>
    public FamilyParameter AddParameter(ExternalDefinition familyDefinition, BuiltInParameterGroup parameterGroup, bool isInstance) {
      return add(familyDefinition);
    }

    public IList<FamilyParameter> GetParameters() {
      return new List<FamilyParameter>(m_parameters);
    }

    public void Set(FamilyParameter familyParameter, String value) {
      m_currentType.m_values[familyParameter] = value;
    }

    public void Set(FamilyParameter familyParameter, int value) {
      m_currentType.m_values[familyParameter] = value;
    }

    public void Set(FamilyParameter familyParameter, double value) {
      m_currentType.m_values[familyParameter] = value;
    }

    public void Set(FamilyParameter familyParameter, ElementId value) {
      m_currentType.m_values[familyParameter] = value.m_value;
    }

    private FamilyParameter add(Definition definition) {
      FamilyParameter parameter = new FamilyParameter { m_definition = definition };
      m_parameters.Add(parameter);
      return parameter;
    }
  }

  public class FamilyType {
    internal String m_name;
    internal Dictionary<FamilyParameter, Object> m_values = new Dictionary<FamilyParameter, Object>();
  }

  public class FamilyParameter {
    internal Definition m_definition;

    public Definition Definition {
      get { return m_definition; }
    }

    /// <summary>
    /// This is always false in the stub, while Revit gives true for a parameter driven by a
    /// formula.
    /// </summary>
    public bool IsDeterminedByFormula {
      get { return false; }
    }
  }

  public class Definition {
    internal String m_name;

    public String Name {
      get { return m_name; }
    }
  }

  public class ExternalDefinition : Definition {
    internal Guid m_guid;
    internal ParameterType m_type;
    internal bool m_visible;
  }

  public class ExternalDefinitionCreationOptions {
    internal String m_name;
    internal ParameterType m_type;

    public ExternalDefinitionCreationOptions(String name, ParameterType type) {
      m_name = name;
      m_type = type;
      Visible = true;
    }

    public bool Visible { get; set; }
  }

  /// <summary>
  /// A shared parameter file: a line for each group ("GROUP", name) and for each definition
  /// ("PARAM", guid, name, type, group, visible), tab-separated; every change is written at once.
  /// </summary>
  public class DefinitionFile {
    private String m_filename;
    private DefinitionGroups m_groups;

    internal DefinitionFile(String filename) {
      m_filename = filename;
      m_groups = new DefinitionGroups { m_file = this };
      foreach(String line in File.ReadAllLines(filename)) {
        String[] fields = line.Split('\t');
        if(fields[0] == "GROUP") {
          m_groups.add(fields[1]);
        } else if(fields[0] == "PARAM") {
          m_groups[fields[4]].Definitions.add(new ExternalDefinition {
            m_guid = new Guid(fields[1]), m_name = fields[2],
            m_type = (ParameterType)Enum.Parse(typeof(ParameterType), fields[3]), m_visible = (fields[5] == "1")
          });
        }
      }
    }

    public DefinitionGroups Groups {
      get { return m_groups; }
    }

    internal void save() {
      List<String> lines = new List<String>();
      foreach(DefinitionGroup group in m_groups.m_groups) {
        lines.Add("GROUP\t" + group.m_name);
        foreach(ExternalDefinition definition in group.Definitions.m_definitions) {
          lines.Add(String.Join("\t", "PARAM", definition.m_guid, definition.m_name, definition.m_type, group.m_name, definition.m_visible ? "1" : "0"));
        }
      }
      File.WriteAllLines(m_filename, lines);
    }
  }

  public class DefinitionGroups {
    internal DefinitionFile m_file;
    internal List<DefinitionGroup> m_groups = new List<DefinitionGroup>();

    public DefinitionGroup this[String name] {
      get { return m_groups.Find(group => group.m_name == name); }
    }

    public DefinitionGroup Create(String name) {
      DefinitionGroup group = add(name);
      m_file.save();
      return group;
    }

    internal DefinitionGroup add(String name) {
      DefinitionGroup group = new DefinitionGroup { m_name = name };
      group.Definitions.m_file = m_file;
      m_groups.Add(group);
      return group;
    }
  }

  public class DefinitionGroup {
    internal String m_name;
    private Definitions m_definitions = new Definitions();

    public Definitions Definitions {
      get { return m_definitions; }
    }
  }

  public class Definitions {
    internal DefinitionFile m_file;
    internal List<ExternalDefinition> m_definitions = new List<ExternalDefinition>();

    public Definition this[String name] {
      get { return m_definitions.Find(definition => definition.m_name == name); }
    }

    public Definition Create(ExternalDefinitionCreationOptions options) {
      ExternalDefinition definition = add(new ExternalDefinition {
        m_guid = Guid.NewGuid(), m_name = options.m_name, m_type = options.m_type, m_visible = options.Visible
      });
      m_file.save();
      return definition;
    }

    internal ExternalDefinition add(ExternalDefinition definition) {
      m_definitions.Add(definition);
      return definition;
    }
  }
}
