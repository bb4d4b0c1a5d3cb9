// Stands in for Revit: transactions and the failures posted while one is open.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB {
  /// <summary>
  /// Changes are made in memory as they come: RollBack drops the posted failures and undoes
  /// nothing.
  /// </summary>
  public class Transaction : IDisposable {
    private Document m_document;
    private FailureHandlingOptions m_failureHandlingOptions = new FailureHandlingOptions();
    internal List<FailureMessage> m_failures = new List<FailureMessage>();

    public Transaction(Document document, String name) {
      m_document = document;
    }

    public void Start() {
      // A second Start replaces the open transaction, while Revit throws when another transaction
      // is already open.
      m_document.m_transaction = this;
    }

    public FailureHandlingOptions GetFailureHandlingOptions() {
      return m_failureHandlingOptions;
    }

    public void SetFailureHandlingOptions(FailureHandlingOptions options) {
      m_failureHandlingOptions = options;
    }

    /// <summary>
    /// The failures preprocessor sees the failures posted since Start; the warnings it leaves
    /// stay with the document.
    /// </summary>
    public void Commit() {
      if(m_failureHandlingOptions.m_preprocessor != null) {
        m_failureHandlingOptions.m_preprocessor.PreprocessFailures(new FailuresAccessor(m_failures));
      }
      m_document.m_warnings.AddRange(m_failures);
      close();
    }

    public void RollBack() {
      close();
    }

    public void Dispose() {
      if(m_document.m_transaction == this) {
        RollBack();
      }
    }

    private void close() {
      m_failures.Clear();
      m_document.m_transaction = null;
    }
  }

  public class FailureHandlingOptions {
    internal IFailuresPreprocessor m_preprocessor;

    public void SetFailuresPreprocessor(IFailuresPreprocessor preprocessor) {
      m_preprocessor = preprocessor;
    }
  }

  public interface IFailuresPreprocessor {
    FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
  }

  public enum FailureProcessingResult {
    Continue,
  }

  public class FailuresAccessor {
    private List<FailureMessage> m_failures;

    internal FailuresAccessor(List<FailureMessage> failures) {
      m_failures = failures;
    }

    public IList<FailureMessageAccessor> GetFailureMessages() {
      return new List<FailureMessageAccessor>(m_failures);
    }

    public void DeleteWarning(FailureMessageAccessor failure) {
      m_failures.Remove((FailureMessage)failure);
    }
  }

  public class FailureMessageAccessor {
    internal FailureDefinitionId m_id;

    public FailureDefinitionId GetFailureDefinitionId() {
      return m_id;
    }
  }

  internal class FailureMessage : FailureMessageAccessor {
    internal FailureMessage(FailureDefinitionId id) {
      m_id = id;
    }
  }

  public class FailureDefinitionId {
    private Guid m_guid;

    internal FailureDefinitionId(Guid guid) {
      m_guid = guid;
    }
  }

  public static class BuiltInFailures {
    public static class ImportFailures {
      public static readonly FailureDefinitionId LostAcisObjectsOnImport = new FailureDefinitionId(new Guid("5d2c8a4e-0f61-4b8e-9a3c-7e1d6b2f4a90"));
    }
  }
}
