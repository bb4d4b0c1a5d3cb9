/*
 * Loads UI strings from a zip file next to the assembly. It picks the XML entry whose name ends in
 * an LCID that best matches the current UI culture, falling back to en-US. It then reads Key/Value
 * pairs from that entry into a dictionary. get returns the key itself when there is no
 * translation, so missing entries show up as their keys.
 */
using System;
using System.IO;
using Ionic.Zip;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace TelbeNix {
  public class Translations {
    private const String tagDSTranslations = "DSTranslations";
    private const String tagTranslations = "Translations";
    private const String tagKey = "Key";
    private const String tagValue = "Value";

    private String m_filename;
    private Dictionary<String, String> m_dictionary = new Dictionary<String, String>();

    public Translations(String assemblyPath) {
      // Loading happens once, in the constructor. A missing or unreadable zip throws out of the
      // constructor.
      m_filename = Path.Combine(assemblyPath, "Translations.pat");
      loadTranslationFile(CultureInfo.CurrentUICulture);
    }

    public bool hasKey(String key) {
      return m_dictionary.ContainsKey(key);
    }

    /// <summary>
    /// An unknown key comes back unchanged, so get never returns null for a non-null key.
    /// </summary>
    public String get(String key) {
      if(m_dictionary.ContainsKey(key)) {
        return m_dictionary[key];
      }
      return key;
    }

    private void loadTranslationFile(CultureInfo curCulture) {
      m_dictionary.Clear();
      using(ZipFile zip = ZipFile.Read(m_filename)) {
        String translationFilename = selectTranslationFileFromZip(zip, curCulture);
        if(translationFilename == null) {
          // Falls back to en-US when the current culture has no entry. If that also fails, a
          // message box is shown and the dictionary stays empty.
          translationFilename = selectTranslationFileFromZip(zip, new CultureInfo("en-US"));
        }
        if(translationFilename != null) {
          MemoryStream memoryStream = new MemoryStream();
          zip[translationFilename].Extract(memoryStream);
          // The stream is rewound because extraction leaves its position at the end.
          memoryStream.Seek(0, SeekOrigin.Begin);
          loadTranslationFile(memoryStream);
        } else {
          System.Windows.Forms.MessageBox.Show("No Translation found - English should be available", "Error in Translation");
        }
      }
    }

    private bool loadTranslationFile(Stream stream) {
      bool ret = false;
      XmlReader reader = null;
      try {
        XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
        settings.IgnoreComments = true;
        reader = XmlReader.Create(stream);
        // Only Translations elements after the first DSTranslations element are read. Exceptions
        // still reach the caller once the reader is closed.
        if(reader.ReadToFollowing(tagDSTranslations)) {
          while(reader.Read()) {
            if(reader.IsStartElement(tagTranslations)) {
              readTranslation(reader);
            }
          }
        }
        ret = true;
      } finally {
        if(reader != null)
          reader.Close();
      }
      return ret;
    }

    private void readTranslation(XmlReader reader) {
      String key = null;
      String value = null;
      while(reader.Read()) {
        if(reader.IsStartElement(tagKey)) {
          // Key and Value may come in either order within a Translations element.
          key = reader.ReadString();
        } else if(reader.IsStartElement(tagValue)) {
          value = reader.ReadString();
        } else if((reader.NodeType == XmlNodeType.EndElement) && (reader.Name == tagTranslations)) {
          // A pair is stored at the end tag only if both parts were found. A repeated key keeps
          // its first value.
          if((key != null) && (value != null) && !m_dictionary.ContainsKey(key)) {
            m_dictionary.Add(key, value);
          }
          break;
        }
      }
    }

    /// <summary>
    /// An exact LCID match ends the search. Otherwise the first entry with the same two-letter
    /// language is kept, and a later one replaces it only when it is neutral and the kept one is
    /// specific.
    /// </summary>
    private String selectTranslationFileFromZip(ZipFile zip, CultureInfo curCulture) {
      String filename = null;
      CultureInfo foundCulture = null;
      foreach(ZipEntry entry in zip) {
        int lcid = getLCID(entry.FileName);
        if(lcid != 0) {
          CultureInfo entryCulture = new CultureInfo(lcid);
          if(lcid == curCulture.LCID) { // found exact match for current UI language
            filename = entry.FileName;
            break;
          } else {  // check for language match
            if((foundCulture == null) || (!foundCulture.IsNeutralCulture && entryCulture.IsNeutralCulture)) {                
              if(entryCulture.TwoLetterISOLanguageName == curCulture.TwoLetterISOLanguageName) {
                filename = entry.FileName;
                foundCulture = entryCulture;
              }
            }
          }
        }
      }
      return filename;
    }

    /// <summary>
    /// The LCID is the text after the first underscore of the base name, so "name_1033.xml" gives
    /// 1033. "a_b_1033.xml" gives 0 and is ignored.
    /// </summary>
    private int getLCID(String xmlFilename) {
      int lcid = 0;
      String basename = Path.GetFileNameWithoutExtension(xmlFilename);
      int idx = basename.IndexOf("_");
      if(idx >= 0) {
        // TryParse leaves 0 when the text is not a number, and 0 marks an entry to be skipped.
        int.TryParse(basename.Substring(idx + 1).Trim(), out lcid);
      }
      return lcid;
    }
  }
}
