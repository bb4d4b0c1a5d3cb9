/*
 * Opens the app settings dialog modally for the current Revit application and always reports
 * success when it closes.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

namespace TelbeNix {
  [TransactionAttribute(TransactionMode.Automatic)]
  class SettingsCommand : IExternalCommand {
    public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements) {
      AppSettingDialog dialog = new AppSettingDialog(revit.Application);
      dialog.ShowDialog();
      return Result.Succeeded;
    }
  }
}
