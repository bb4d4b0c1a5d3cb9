/*
 * Static helpers for Revit shared parameters. They open or create a shared parameter file, find or
 * create groups and definitions in it, bind definitions to a category in a project, and set values
 * on family or family-type parameters. The file-level FindDefinition overloads chain FindGroup
 * into the group-level FindDefinition. Whether missing items get created depends on the overload
 * or flag used.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelbeNix {
  public class ParameterUtils {
    private const string LanleViaParamFilename = "LanleViaSharedParams.txt";

    /// <summary>
    /// Builds the path of a parameter file kept in the same folder as this assembly.
    /// </summary>
    public static string SharedParameterFilenameForLanleVia() {
      string path = System.IO.Path.GetDirectoryName(typeof(ParameterUtils).Assembly.Location);
      string filename = System.IO.Path.Combine(path, LanleViaParamFilename);
      return filename;
    }

    /// <summary>
    /// Returns null only when the file is missing and createIfNotExists is false. Otherwise a
    /// missing file is first created empty.
    /// </summary>
    public static DefinitionFile OpenSharedParameterFile(UIApplication revitApp, string filename, bool createIfNotExists) {
      System.IO.FileInfo pfi = new System.IO.FileInfo(filename);
      if(!pfi.Exists) {
        if(!createIfNotExists)
          return null;

        System.IO.FileStream fs = System.IO.File.Create(filename);
        // The stream is closed at once so that Revit can open the file itself.
        fs.Close();
      }

      // This switches the application's shared parameter file, and the new setting stays in effect
      // after the method returns.
      revitApp.Application.SharedParametersFilename = filename;
      return revitApp.Application.OpenSharedParameterFile();
    }

    /// <summary>
    /// A null file yields null. A missing group yields null unless createIfNotExists is set, in
    /// which case the group is added to the file.
    /// </summary>
    public static DefinitionGroup FindGroup(DefinitionFile file, string name, bool createIfNotExists) {
      DefinitionGroup group = null;
      if(file != null) {
        group = file.Groups[name];
        if(group == null) {
          if(createIfNotExists) {
            group = file.Groups.Create(name);
          }
        }
      }
      return group;
    }

    /// <summary>
    /// Look-up only: a null group or an unknown name both give null.
    /// </summary>
    public static Definition FindDefinition(DefinitionGroup group, string name) {
      Definition definition = null;
      if(group != null) {
        definition = group.Definitions[name];
      }
      return definition;
    }

    /// <summary>
    /// Like the look-up overload, but a missing name is created with the given type and visibility.
    /// A null group still gives null.
    /// </summary>
    public static Definition FindDefinition(DefinitionGroup group, string name, ParameterType type, bool visible) {
      Definition definition = null;
      if(group != null) {
        definition = group.Definitions[name];
        if(definition == null) {
          definition = RevitUtils.createDefinition(group, name, type, visible);
        }
      }
      return definition;
    }

    /// <summary>
    /// This overload creates both the group and the definition when they are missing. The cast
    /// yields null for a definition that is not an ExternalDefinition.
    /// </summary>
    public static ExternalDefinition FindDefinition(DefinitionFile file, string group, string name, ParameterType type, bool visible) {
      DefinitionGroup defgroup = FindGroup(file, group, true);
      Definition def = FindDefinition(defgroup, name, type, visible);
      return def as ExternalDefinition;
    }

    /// <summary>
    /// The pure look-up counterpart: nothing is created, and a missing group or name yields null.
    /// </summary>
    public static ExternalDefinition FindDefinition(DefinitionFile file, string group, string name) {
      DefinitionGroup defgroup = FindGroup(file, group, false);
      Definition def = FindDefinition(defgroup, name);
      return def as ExternalDefinition;
    }

    /// <summary>
    /// If the definition is already bound to anything, true is returned and nothing is changed, so
    /// a later call with another category does not extend the binding.
    /// </summary>
    public static bool BindParameterToType(Document document, Definition definition, BuiltInCategory category) {
      BindingMap bindingMap = document.ParameterBindings;
      if(!bindingMap.Contains(definition)) {
        CategorySet categories = document.Application.Create.NewCategorySet();
        Category cat = document.Settings.Categories[category];
        categories.Insert(cat);
        Autodesk.Revit.DB.TypeBinding binding = document.Application.Create.NewTypeBinding(categories);
        // The result is whatever the binding map reports, placed under the Data parameter group.
        return bindingMap.Insert(definition, binding, BuiltInParameterGroup.PG_DATA);
      }
      return true;
    }

    /// <summary>
    /// The same as BindParameterToType, but each element of the category gets its own value.
    /// </summary>
    public static bool BindParameterToInstance(Document document, Definition definition, BuiltInCategory category) {
      BindingMap bindingMap = document.ParameterBindings;
      if(!bindingMap.Contains(definition)) {
        CategorySet categories = document.Application.Create.NewCategorySet();
        Category cat = document.Settings.Categories[category];
        categories.Insert(cat);
        Autodesk.Revit.DB.InstanceBinding binding = document.Application.Create.NewInstanceBinding(categories);
        return bindingMap.Insert(definition, binding, BuiltInParameterGroup.PG_DATA);
      }
      return true;
    }

    /// <summary>
    /// A missing parameter is added as a type parameter (the false argument) and then looked up
    /// again so that the value can be set.
    /// </summary>
    public static void SetParameter(FamilyManager familyManager, ExternalDefinition def, BuiltInParameterGroup builtInGroup, int value) {
      FamilyParameter parameter = familyManager.get_Parameter(def);
      if(parameter == null) {
        familyManager.AddParameter(def, builtInGroup, false);
        parameter = familyManager.get_Parameter(def);
      }
      familyManager.Set(parameter, value);
    }

    /// <summary>
    /// String counterpart of the overload above, with the same add-if-missing behavior.
    /// </summary>
    public static void SetParameter(FamilyManager familyManager, ExternalDefinition def, BuiltInParameterGroup builtInGroup, string value) {
      FamilyParameter parameter = familyManager.get_Parameter(def);
      if(parameter == null) {
        familyManager.AddParameter(def, builtInGroup, false);
        parameter = familyManager.get_Parameter(def);
      }
      familyManager.Set(parameter, value);
    }

    /// <summary>
    /// Set by name only: an unknown name is skipped without notice and nothing is added.
    /// </summary>
    public static void SetParameter(FamilyManager familyManager, string parameterName, string value) {
      FamilyParameter parameter = familyManager.get_Parameter(parameterName);
      if(parameter != null) {
        familyManager.Set(parameter, value);
      }
    }

    public static void SetParameter(FamilyManager familyManager, string parameterName, Material material) {
      FamilyParameter parameter = familyManager.get_Parameter(parameterName);
      if(parameter != null) {
        familyManager.Set(parameter, material.Id);
      }
    }

    /// <summary>
    /// Parameters whose value comes from a formula are skipped, along with unknown names.
    /// </summary>
    public static void SetParameter(FamilyManager familyManager, string parameterName, double value) {
      FamilyParameter parameter = familyManager.get_Parameter(parameterName);
      if((parameter != null) && (!parameter.IsDeterminedByFormula)) {
        familyManager.Set(parameter, value);
      }
    }

    /// <summary>
    /// Sets a built-in parameter on the family element itself. A parameter the family lacks is
    /// skipped.
    /// </summary>
    public static void SetParameter(Family family, BuiltInParameter parameter, int value) {
      Autodesk.Revit.DB.Parameter param = family.get_Parameter(parameter);
      if(param != null) {
        param.Set(value);
      }
    }
  }
}
