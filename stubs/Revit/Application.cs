// Stands in for Revit: the application, its object factory, its exceptions and attributes.
using System;
using System.IO;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices {
  public class Application {
    private Autodesk.Revit.Creation.Application m_create = new Autodesk.Revit.Creation.Application();

    public Autodesk.Revit.Creation.Application Create {
      get { return m_create; }
    }

    public String SharedParametersFilename { get; set; }

    /// <summary>
    /// Null while no shared parameter file is set or the file is missing.
    /// </summary>
    public DefinitionFile OpenSharedParameterFile() {
      if(!File.Exists(SharedParametersFilename)) {
        return null;
      }
      return new DefinitionFile(SharedParametersFilename);
    }

    /// <summary>
    /// A template is a text file whose first line is the family category's name; null when the
    /// file is missing.
    /// </summary>
    public Document NewFamilyDocument(String templateFileName) {
      if(!File.Exists(templateFileName)) {
        return null;
      }
      return new Document(this, File.ReadAllLines(templateFileName)[0]);
    }
  }
}

namespace Autodesk.Revit.Creation {
  public class Application {
    public CategorySet NewCategorySet() {
      return new CategorySet();
    }

    public TypeBinding NewTypeBinding(CategorySet categorySet) {
      return new TypeBinding { m_categories = categorySet };
    }

    public InstanceBinding NewInstanceBinding(CategorySet categorySet) {
      return new InstanceBinding { m_categories = categorySet };
    }
  }
}

namespace Autodesk.Revit.Exceptions {
  public class ApplicationException : System.ApplicationException {
    public ApplicationException(String message) : base(message) {
    }
  }

  public class ArgumentException : ApplicationException {
    public ArgumentException(String message) : base(message) {
    }
  }
}

namespace Autodesk.Revit.Attributes {
  public enum TransactionMode {
    Automatic,
    Manual,
  }

  /// <summary>
  /// The stand-in's host opens no transaction for a command: each command's own ones run.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class TransactionAttribute : Attribute {
    public TransactionAttribute(TransactionMode mode) {
    }
  }
}
