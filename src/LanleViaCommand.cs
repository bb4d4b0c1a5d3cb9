/*
 * Runs the import command. It attaches the active Revit document to the shared BCLApplication,
 * checks that a data exchange connection exists, and fetches the exchange info. It then starts
 * processing that info while a wait dialog is shown. The steps pass state to each other through
 * BCLApplication properties rather than local variables.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

namespace TelbeNix {
  [TransactionAttribute(TransactionMode.Manual)]
  class LanleViaCommand : IExternalCommand {
    public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements) {
      BCLApplication bclApp = BCLApplication.Instance;

      try {
        // Remarks live in one static list, so they are cleared first to keep messages from earlier
        // runs out of this one.
        Remark.clearRemarks();
        bclApp.UiDocument = revit.Application.ActiveUIDocument;

        if(bclApp.DataExchange == null) {
          // Without a connection, the document is detached before the error dialog so that the
          // singleton does not keep it.
          bclApp.UiDocument = null;
          new WarningsDialog(
              PlugIn.Instance.Translations.get("BCL.FailedToEstablishConnection"),
              PlugIn.Instance.Translations.get("BCL.ErrorCouldNotConnect"),
              PlugIn.Instance.Translations.get("BCL.RemarkCouldNotConnect"),
              PlugIn.Instance.Translations.get("BCL.RemarkInvalidSecret"),
              PlugIn.Instance.Translations.get("BCL.RemarkNoConnection"),
              null,
              RemarkLevel.Error).ShowDialog();
          return Result.Failed;
        }

        bclApp.ExchangeInfo = bclApp.DataExchange.fetchExchangeInfo();

        // A null exchange info ends the command as cancelled rather than failed, and no dialog is
        // shown.
        if(bclApp.ExchangeInfo == null) {
          return Result.Cancelled;
        }

        WaitDialog waitDialog = new WaitDialog();
        waitDialog.show();

        // Processing is handed to the wait dialog's worker. The result below depends only on
        // whether ExchangeInfo is still set when this call returns.
        bclApp.DataExchange.processExchangeAsync(bclApp.ExchangeInfo, waitDialog.bwProcessExchange);

        if(bclApp.ExchangeInfo != null) {
          return Result.Succeeded;
        } else {
          return Result.Cancelled;
        }
      } catch(Exception ex) {
        // Any exception is reported to Revit through message and fails the command.
        message = ex.Message;
        return Result.Failed;
      }
    }
  }
}
