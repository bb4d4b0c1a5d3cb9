// Stands in for Revit: the elements of a document, their geometry and the collector that finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.Revit.DB {
  public class ElementId {
    internal int m_value;

    public ElementId(int id) {
      m_value = id;
    }
  }

  public class Element {
    internal ElementId m_id;
    internal String m_name;
    private Dictionary<BuiltInParameter, Parameter> m_parameters = new Dictionary<BuiltInParameter, Parameter>();

    public ElementId Id {
      get { return m_id; }
    }

    public String Name {
      get { return m_name; }
    }

    /// <summary>
    /// Every built-in parameter asked for exists.
    /// </summary>
    public Parameter get_Parameter(BuiltInParameter parameterId) {
      if(!m_parameters.ContainsKey(parameterId)) {
        m_parameters.Add(parameterId, new Parameter());
      }
      return m_parameters[parameterId];
    }
  }

  public class Parameter {
    internal Object m_value;

    public bool Set(int value) {
      m_value = value;
      return true;
    }
  }

  public class Family : Element {
    internal Category m_category;

    public Category FamilyCategory {
      get { return m_category; }
    }
  }

  public class FamilySymbol : Element {
    internal Family m_family;
  }

  public class FamilyInstance : Element {
    internal FamilySymbol m_symbol;
  }

  public class Material : Element {
  }

  public class View : Element {
    public bool IsTemplate {
      // This is always false in the stub, while Revit gives true for a view template.
      get { return false; }
    }
  }

  public class View3D : View {
    internal ViewOrientation3D m_orientation;

    public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId) {
      ViewFamilyType type = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
      if((type == null) || (type.ViewFamily != ViewFamily.ThreeDimensional)) {
        throw new Autodesk.Revit.Exceptions.ArgumentException("Not a 3D view family type.");
      }
      return document.add(new View3D(), "{3D}");
    }

    public void SetOrientation(ViewOrientation3D orientation) {
      m_orientation = orientation;
    }
  }

  public class ViewPlan : View {
  }

  public class ViewSheet : View {
  }

  public enum ViewFamily {
    ThreeDimensional,
  }

  public class ViewFamilyType : Element {
    internal ViewFamily m_viewFamily;

    public ViewFamily ViewFamily {
      get { return m_viewFamily; }
    }
  }

  public class ViewOrientation3D {
    internal XYZ m_eyePosition;
    internal XYZ m_upDirection;
    internal XYZ m_forwardDirection;

    public ViewOrientation3D(XYZ eyePosition, XYZ upDirection, XYZ forwardDirection) {
      m_eyePosition = eyePosition;
      m_upDirection = upDirection;
      m_forwardDirection = forwardDirection;
    }
  }

  public class ImportInstance : Element {
    internal String m_file;
    private Location m_location = new Location();

    public bool Pinned { get; set; }

    public Location Location {
      get { return m_location; }
    }

    /// <summary>
    /// The line that SaveAs writes for the import: the file and, once rotated, axis and angle.
    /// </summary>
    public override String ToString() {
      if(m_location.m_axis == null) {
        return "import\t" + m_file;
      }
      return String.Format(CultureInfo.InvariantCulture, "import\t{0}\taxis\t{1}\tangle\t{2:R}", m_file, m_location.m_axis, m_location.m_angle);
    }
  }

  public class Location {
    internal Line m_axis;
    internal double m_angle;

    /// <summary>
    /// Each call replaces the axis and angle that an earlier call stored, so only the last rotation
    /// is written. In Revit, rotations add up.
    /// </summary>
    public bool Rotate(Line axis, double angle) {
      m_axis = axis;
      m_angle = angle;
      return true;
    }
  }

  public class Line {
    private XYZ m_start;
    private XYZ m_end;

    public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) {
      // The endpoints are stored without any check. Revit throws when they are too close together
      // to make a line.
      return new Line { m_start = endpoint1, m_end = endpoint2 };
    }

    public override String ToString() {
      return String.Format("{0}-{1}", m_start, m_end);
    }
  }

  public class XYZ {
    private static XYZ s_zero = new XYZ(0, 0, 0);

    private double m_x;
    private double m_y;
    private double m_z;

    public XYZ(double x, double y, double z) {
      m_x = x;
      m_y = y;
      m_z = z;
    }

    public static XYZ Zero {
      get { return s_zero; }
    }

    public static XYZ BasisY {
      get { return new XYZ(0, 1, 0); }
    }

    public static XYZ BasisZ {
      get { return new XYZ(0, 0, 1); }
    }

    public XYZ Multiply(double value) {
      return new XYZ(m_x * value, m_y * value, m_z * value);
    }

    public XYZ Negate() {
      return Multiply(-1);
    }

    public XYZ Normalize() {
      return Multiply(1 / Math.Sqrt(m_x * m_x + m_y * m_y + m_z * m_z));
    }

    public XYZ CrossProduct(XYZ source) {
      return new XYZ(m_y * source.m_z - m_z * source.m_y, m_z * source.m_x - m_x * source.m_z, m_x * source.m_y - m_y * source.m_x);
    }

    public bool IsZeroLength() {
      return (m_x == 0) && (m_y == 0) && (m_z == 0);
    }

    public override String ToString() {
      return String.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", m_x, m_y, m_z);
    }
  }

  /// <summary>
  /// OfClass keeps the elements of that class or one derived from it.
  /// </summary>
  public class FilteredElementCollector : IEnumerable<Element> {
    private Document m_document;
    /// <summary>
    /// A collector with no OfClass call yields every element here, whereas Revit throws when an
    /// unfiltered collector is iterated.
    /// </summary>
    private Type m_type = typeof(Element);

    public FilteredElementCollector(Document document) {
      m_document = document;
    }

    public FilteredElementCollector OfClass(Type type) {
      m_type = type;
      return this;
    }

    public IList<Element> ToElements() {
      return new List<Element>(this);
    }

    public IEnumerator<Element> GetEnumerator() {
      foreach(Element element in m_document.elements()) {
        if(m_type.IsInstanceOfType(element)) {
          yield return element;
        }
      }
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }
  }

  public enum BuiltInParameter {
    ALL_MODEL_MANUFACTURER,
    ALL_MODEL_DESCRIPTION,
    ALL_MODEL_MODEL,
    ALL_MODEL_URL,
  }

  public enum BuiltInParameterGroup {
    PG_DATA,
  }

  public enum ParameterType {
    Text,
  }
}
