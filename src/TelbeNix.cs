/*
 * Shared helpers for the plug-in. Remark collects leveled messages in one static list that
 * commands clear and settings loading fills. RevitUtils wraps Revit calls for element lookup,
 * creating shared parameter definitions, saving a document and creating an oriented isometric 3D
 * view. The save and view helpers turn failures into false or null instead of throwing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelbeNix {
  public enum RemarkLevel {
    Information = 0,
    Warning = 1,
    Error = 2,
  }

  internal class Remark {
    /// <summary>
    /// One list shared by the whole process. Nothing here locks it, and it holds remarks until
    /// clearRemarks is called.
    /// </summary>
    static List<Remark> m_remarks = new List<Remark>();

    private RemarkLevel m_level;
    private String m_id;
    private String m_message;

    public RemarkLevel Level {
      get { return m_level; }
    }

    public String Id {
      get { return m_id; }
    }

    public String Message {
      get { return m_message; }
    }

    private Remark(RemarkLevel level, String id, String message) {
      m_level = level;
      m_id = id;
      m_message = message;
    }

    public static void clearRemarks() {
      m_remarks.Clear();
    }

    public static void addRemark(RemarkLevel level, String id, String message) {
      m_remarks.Add(new Remark(level, id, message));
    }

    /// <summary>
    /// Returns the live list itself, so later addRemark calls show up in it and callers can change
    /// it.
    /// </summary>
    public static List<Remark> remarks() {
      return m_remarks;
    }

    public override String ToString() {
      return String.Format("{0}: {1} / {2}", m_level.ToString(), m_id, m_message);
    }
  }

  internal class RevitUtils {

    public static Element getElement(Document document, ElementId id) {
      return document.GetElement(id);
    }

    public static Definition createDefinition(DefinitionGroup group, String name, ParameterType type, bool visible) {
      Autodesk.Revit.DB.ExternalDefinitionCreationOptions createOptions = new Autodesk.Revit.DB.ExternalDefinitionCreationOptions(name, type);
      createOptions.Visible = visible;
      return group.Definitions.Create(createOptions);
    }

    /// <summary>
    /// Only Revit ApplicationException is turned into false; any other exception still reaches the
    /// caller.
    /// </summary>
    public static bool saveDocumentAs(Document document, String filename, bool overwriteExisting) {
      bool ret = false;
      try {
        SaveAsOptions options = new SaveAsOptions();
        options.OverwriteExistingFile = overwriteExisting;
        document.SaveAs(filename, options);
        ret = true;
      } catch(Autodesk.Revit.Exceptions.ApplicationException) {
        ret = false;
      }
      return ret;
    }

    public static Autodesk.Revit.DB.View create3DView(Document document, XYZ direction) {
      Autodesk.Revit.DB.View view = null;
      try {
        Autodesk.Revit.DB.FilteredElementCollector collector = new FilteredElementCollector(document);
        IList<Element> viewFamilies = collector.OfClass(typeof(Autodesk.Revit.DB.ViewFamilyType)).ToElements();
        // Stays -1 if the document has no 3D view family type. The creation call then fails, and
        // the catch below returns null.
        ElementId id3dViewTypeId = new ElementId(-1);
        foreach(Element elem in viewFamilies) {
          ViewFamilyType viewFamilyType = (ViewFamilyType)elem;
          if(viewFamilyType.ViewFamily == ViewFamily.ThreeDimensional) {
            id3dViewTypeId = elem.Id;
            break;
          }
        }
        view = View3D.CreateIsometric(document, id3dViewTypeId);

        // The direction points from the model to the eye, 5 away; +Z projected onto the view
        // plane is up, or +Y when looking along Z, so (0, 0, 1) gives a top view.
        XYZ forward = direction.Normalize().Negate();
        // Worked example for direction (1,1,1): forward is about (-0.577,-0.577,-0.577), and up
        // comes out as (-1/3,-1/3,2/3) before normalizing.
        XYZ up = forward.CrossProduct(XYZ.BasisZ).CrossProduct(forward);
        if(up.IsZeroLength()) {
          up = XYZ.BasisY;
        }
        // With direction (1,1,1) the eye sits at about (2.89,2.89,2.89) and looks toward the
        // origin.
        ViewOrientation3D orientation = new ViewOrientation3D(forward.Negate().Multiply(5), up.Normalize(), forward);
        (view as View3D).SetOrientation(orientation);
      } catch(System.Exception) {
        // Any failure in finding the type, creating the view or orienting it gives null.
        view = null;
      }
      return view;
    }

    public static Autodesk.Revit.DB.View create2DView(Document document) {
      Autodesk.Revit.DB.View view = null;
      return view;
    }
  }
}
