/*
 * Loads the settings XML that describes a drawing, a family and a list of named parameters, and
 * reports problems as Remarks instead of throwing. The constructor parses the file and then uses
 * the required vendor parameter to choose the shared parameter file, creating its folder. IsValid
 * is true only if parsing finished and the vendor exists. Accessors then expose the family data,
 * the drawing path resolved against the settings folder, and the parameters.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace TelbeNix {
  internal class Settings {
    private const String tokenSettings = "Settings";
    private const String tokenDrawing = "Drawing";
    private const String tokenFamily = "Family";
    private const String tokenParameters = "Parameters";
    private const String tokenParameter = "Parameter";
    private const String tokenFilename = "filename";
    private const String tokenName = "name";
    private const String tokenLabel = "label";
    private const String tokenType = "type";
    private const String tokenTemplate = "template";
    private const String tokenValue = "value";

    public enum Detailing {
      Rough = 0,
      Medium = 1,
      Fine = 2,
    }

    private String m_settingsPath;

    /// <summary>
    /// Keyed by parameter name. A later duplicate of a name is ignored, so the first definition
    /// wins.
    /// </summary>
    private Dictionary<String, ParameterSettings> m_parameters = new Dictionary<String, ParameterSettings>();
    private String m_dwgFilename;
    private String m_familyname;
    private String m_familyTypeName;
    private String m_familyTemplateName;
    private String m_parameterFilename;
    /// <summary>
    /// Set by the constructor and never changed afterwards. Callers should check it before using
    /// the other values.
    /// </summary>
    private bool m_isValid;

    public String FamilyName { 
      get { return m_familyname; } 
      set { m_familyname = value; }
    }

    public String FamilyTypeName {
      get { return m_familyTypeName; }
      set { m_familyTypeName = value; }
    }

    public String FamilyTemplateName {
      get { return m_familyTemplateName; }
    }

    /// <summary>
    /// Builds a path relative to the plug-in folder, for example template "Metric" gives
    /// Resources\Metric.rft.
    /// </summary>
    public String FamilyTemplateFilename {
      get { return String.Format("Resources\\{0}.rft", m_familyTemplateName); }
    }

    public String ParameterFilename {
      get { return m_parameterFilename; }
    }

    public bool IsValid {
      get { return m_isValid; }
    }

    public Settings(String xmlFilename) {
      m_settingsPath = Path.GetDirectoryName(xmlFilename);
      // Relative drawing paths are later resolved against this folder.
      m_isValid = import(xmlFilename);

      // The vendor value picks the folder for shared parameters, for example
      // %APPDATA%\\<vendor>\\LanleVia\\SharedParameters.txt.
      if(m_isValid) {
        // determine where to store parameters
        if(m_parameters.Keys.Contains("vendor")) {
          String vendor = parameterValue("vendor", "unknown");
          m_parameterFilename = Path.Combine(appDataPath(), vendor);
          m_parameterFilename = Path.Combine(m_parameterFilename, "LanleVia");
          m_parameterFilename = Path.Combine(m_parameterFilename, "SharedParameters.txt");
          // The folder is created at once so that the parameter file can be written there later.
          ensureDirectoryExists(m_parameterFilename);
        } else {
          m_isValid = false;
          Remark.addRemark(RemarkLevel.Error, "MissingVendor", "Parameter 'vendor' is required in the settings.xml!");
        }
      }
    }

    /// <summary>
    /// A rooted path is returned as it is. A relative name such as "a.dwg" is joined onto the
    /// folder holding the settings XML.
    /// </summary>
    public String getDwgFilename(Detailing detailing) {
      String filename = null;
      if(Path.IsPathRooted(m_dwgFilename)) {
        filename = m_dwgFilename;
      } else {
        filename = Path.Combine(m_settingsPath, m_dwgFilename);
      }
      return filename;
    }

    public String vendor() {
      return parameterValue("vendor", "");
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown name, unlike parameterValue, which falls back to
    /// a default.
    /// </summary>
    public ParameterSettings parameter(String name) {
      return m_parameters[name];
    }

    /// <summary>
    /// Returns a new list, so changing it leaves the stored parameters untouched.
    /// </summary>
    public List<ParameterSettings> getParameters() {
      List<ParameterSettings> list = new List<ParameterSettings>();

      foreach(String key in m_parameters.Keys) {
        list.Add(m_parameters[key]);
      }

      return list;
    }

    public static String appDataPath() {
      return Environment.GetEnvironmentVariable("APPDATA");
    }

    /// <summary>
    /// Takes a file path, not a folder path: only its directory is created. Returns whether that
    /// directory exists afterwards.
    /// </summary>
    public static bool ensureDirectoryExists(String filename) {
      String folder = Path.GetDirectoryName(filename);
      if(!Directory.Exists(folder))
        Directory.CreateDirectory(folder);


      return Directory.Exists(folder);
    }

    /// <summary>
    /// Success needs three things: the Settings end tag was reached without an exception, and both
    /// Drawing and Family were seen. Each missing entry adds its own error remark.
    /// </summary>
    private bool import(String xmlFilename) {
      bool success = false;
      bool hasDrawing = false;
      bool hasFamily = false;

      System.Xml.XmlReader reader = null;
      try {
        System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
        settings.IgnoreComments = true;
        settings.IgnoreWhitespace = true;
        reader = System.Xml.XmlReader.Create(xmlFilename, settings);

        // Content before the first Settings element is skipped. A file without one leaves success
        // false.
        if(reader.ReadToFollowing(tokenSettings)) {
          while(reader.Read()) {
            if(isEndElement(reader, tokenSettings)) {
              // Reaching the end tag is the only way success becomes true inside the loop. A
              // truncated file runs out of input and stays false.
              success = true;
              break;
            } else if(isStartElement(reader, tokenDrawing)) {
              hasDrawing = true;
              readDrawing(reader);
            } else if(isStartElement(reader, tokenFamily)) {
              hasFamily = true;
              readFamily(reader);
            } else if(isStartElement(reader, tokenParameters)) {
              readParameters(reader);
            }
          }
        }

      } catch(Exception ex) {
        Remark.addRemark(RemarkLevel.Error, ex.GetType().Name, string.Format("Could not import Settings file: {0}", xmlFilename));
        success = false;
      } finally {
        if(reader != null) {
          reader.Close();
        }
      }

      if(!hasDrawing) {
        Remark.addRemark(RemarkLevel.Error, "SettingsIncomplete", string.Format("Entry '{0}' missing in {1}", tokenDrawing, xmlFilename));
        success = false;
      }

      if(!hasFamily) {
        Remark.addRemark(RemarkLevel.Error, "SettingsIncomplete", string.Format("Entry '{0}' missing in {1}", tokenFamily, xmlFilename));
        success = false;
      }

      return success;
    }

    private void readDrawing(System.Xml.XmlReader reader) {
      m_dwgFilename = getAttribute(reader, tokenFilename, "");
    }

    private void readFamily(System.Xml.XmlReader reader) {
      // The family name is the name attribute with a fixed prefix. A missing name leaves just the
      // prefix.
      m_familyname = "Elteza " + getAttribute(reader, tokenName, "");
      m_familyTypeName = getAttribute(reader, tokenType, "Unnamed");
      // Without a template attribute, the template configured in the app settings is used.
      m_familyTemplateName = getAttribute(reader, tokenTemplate, PlugIn.Instance.AppSettings.TemplateFilename);
    }

    private void readParameters(System.Xml.XmlReader reader) {
      // The element's own name is kept so that the loop stops at its matching end tag.
      String name = reader.Name;
      // An empty element has no end tag to stop at.
      if(reader.IsEmptyElement) {
        return;
      }
      while(reader.Read()) {
        if(isEndElement(reader, name)) {
          return;
        } else if(isStartElement(reader, tokenParameter)) {
          readParameter(reader);
        }
      }
    }

    private void readParameter(System.Xml.XmlReader reader) {
      // The type defaults to "text" and the label defaults to the name. Entries without a name are
      // dropped without a remark.
      String parameterName = getAttribute(reader, tokenName, "");
      String parameterType = getAttribute(reader, tokenType, "text");
      String parameterLabel = getAttribute(reader, tokenLabel, parameterName);
      String parameterValue = getAttribute(reader, tokenValue, "");
      if(!String.IsNullOrEmpty(parameterName)) {
        addParameter(parameterName, parameterType, parameterLabel, parameterValue);
      }
    }

    private bool isStartElement(System.Xml.XmlReader reader, String name) {
      return reader.IsStartElement(name);
    }

    private bool isEndElement(System.Xml.XmlReader reader, String name) {
      return (reader.NodeType == System.Xml.XmlNodeType.EndElement) && (reader.Name == name);
    }

    private String getAttribute(System.Xml.XmlReader reader, String name, String defaultValue) {
      String value = reader.GetAttribute(name);
      if(value == null) {
        value = defaultValue;
      }
      return value;
    }

    private bool skipToEndElement(System.Xml.XmlReader reader, String name) {
      bool ret = false;
      while(reader.Read()) {
        if(isEndElement(reader, name)) {
          ret = true;
          break;
        }
      }
      return ret;
    }

    /// <summary>
    /// Only "text" and "internal" are accepted, compared case-sensitively. Any other type, or a
    /// repeated name, gives a warning and no entry.
    /// </summary>
    private void addParameter(String name, String type, String label, String value) {
      if(m_parameters.ContainsKey(name)) {
        Remark.addRemark(RemarkLevel.Warning, "DuplicateParameters", string.Format("Parameter '{0}' was already set - second parameter ignored!", name));
      } else {
        if(type.Equals("text")) {
          m_parameters.Add(name, new ParameterSettings(name, ParameterSettings.Type.Text, label, value));
        } else if(type.Equals("internal")) {
          m_parameters.Add(name, new ParameterSettings(name, ParameterSettings.Type.Internal, label, value));
        } else {
          Remark.addRemark(RemarkLevel.Warning, "UnknownParameterType", string.Format("Parameter type '{0}' is unknown - parameter {1} ignored!", type, name));
        }
      }
    }

    /// <summary>
    /// Falls back to defaultValue when the name is absent or maps to null. Used for vendor with
    /// "unknown" in the constructor and "" in vendor().
    /// </summary>
    private String parameterValue(String name, String defaultValue) {
      String value = defaultValue;
      ParameterSettings parameterSetting;
      if(m_parameters.TryGetValue(name, out parameterSetting) && parameterSetting != null) {
        value = parameterSetting.Value;
      }
      return value;
    }
  }
}
