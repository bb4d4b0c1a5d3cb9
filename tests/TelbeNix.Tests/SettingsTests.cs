/*
 * Drives the Settings dialog through its ribbon button. An answer reads every shown value, changes
 * the controls and then clicks OK or Cancel, after which the test reads the AppSettings singleton.
 * The values first shown are rotation on, the Y axis, 270 degrees and the Specialty Equipment
 * category; a second opening shows what the first one saved.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Xunit;

namespace TelbeNix.Tests {
  public class SettingsTests {
    [Fact]
    public void okKeepsTheChosenSettings() {
      Host host = Revit.start();
      String message;
      String[] shown = null;
      // It starts true, so the assertion fails if the answer never runs.
      bool axisOrAngleEnabledWithoutRotation = true;
      Result result = Revit.click(host, "Settings", out message, dialog => {
        shown = show(dialog);
        CheckBox rotation = Dialogs.control<CheckBox>(dialog, "cbEnableRotation");
        rotation.Checked = false;
        // Unchecking rotation must disable both the axis combo box and the angle box.
        axisOrAngleEnabledWithoutRotation = Dialogs.control<TextBox>(dialog, "txtAngle").Enabled || Dialogs.control<ComboBox>(dialog, "puRotation").Enabled;
        rotation.Checked = true;
        // Index 0 is the X axis: it is saved as XAxis and later shown as "X Axis".
        Dialogs.control<ComboBox>(dialog, "puRotation").SelectedIndex = 0;
        // The angle is typed in degrees and stored in radians, so 90 becomes π/2, compared to 12
        // decimal places.
        Dialogs.control<TextBox>(dialog, "txtAngle").Text = "90";
        ComboBox category = Dialogs.control<ComboBox>(dialog, "puFamilyCategory");
        // The category is picked by its text, so the order of the items does not matter.
        category.SelectedIndex = category.Items.IndexOf(category.Items.Cast<Object>().First(item => item.ToString() == "Furniture"));
        Dialogs.click(dialog, "OK");
      });

      Assert.Equal(Result.Succeeded, result);
      // The values appear in the order show collects them; the template filename is the category
      // name plus ".rft".
      Assert.Equal(new[] { "Settings", "Import Rotation:", "True", "Y Axis", "270.0", "Specialty Equipment", "Specialty Equipment.rft", "Furniture, Specialty Equipment" }, shown);
      Assert.False(axisOrAngleEnabledWithoutRotation);
      AppSettings settings = PlugIn.Instance.AppSettings;
      Assert.True(settings.EnableRotation);
      Assert.Equal(AppSettings.RotationType.XAxis, settings.Rotation);
      Assert.Equal(Math.PI / 2, settings.RotationAngle, 12);
      // TemplateFilename holds the category name without the .rft extension.
      Assert.Equal("Furniture", settings.TemplateFilename);

      // Reopening and cancelling shows the saved values, with the angle written to one decimal
      // place.
      Revit.click(host, "Settings", out message, dialog => {
        shown = show(dialog);
        Dialogs.click(dialog, "Cancel");
      });
      Assert.Equal(new[] { "Settings", "Import Rotation:", "True", "X Axis", "90.0", "Furniture", "Furniture.rft", "Furniture, Specialty Equipment" }, shown);
    }

    [Fact]
    public void anInvalidAngleOrCancelChangesNothing() {
      Host host = Revit.start();
      String message;
      String warning = null;
      bool stillOpen = false;
      Form settingsDialog = null;
      // Three answers in turn. An invalid angle with OK opens a message box; dismissing it returns
      // to the same settings dialog, which is then cancelled.
      Revit.click(host, "Settings", out message,
        dialog => {
          settingsDialog = dialog;
          Dialogs.control<CheckBox>(dialog, "cbEnableRotation").Checked = false;
          Dialogs.control<TextBox>(dialog, "txtAngle").Text = "abc";
          Dialogs.click(dialog, "OK");
        },
        messageBox => {
          warning = messageBox.Text;
          Dialogs.click(messageBox, "OK");
        },
        dialog => {
          stillOpen = (dialog == settingsDialog);
          Dialogs.control<TextBox>(dialog, "txtAngle").Text = "45";
          Dialogs.click(dialog, "Cancel");
        });

      // The message box's caption is the add-in name.
      Assert.Equal("TelbeNix", warning);
      Assert.True(stillOpen);
      AppSettings settings = PlugIn.Instance.AppSettings;
      // Nothing was saved, not even the unchecked rotation, because the dialog was cancelled after
      // the invalid angle.
      Assert.True(settings.EnableRotation);
      Assert.Equal(AppSettings.RotationType.YAxis, settings.Rotation);
      Assert.Equal(Math.PI * 1.5, settings.RotationAngle);
      Assert.Equal("Specialty Equipment", settings.TemplateFilename);
    }

    /// <summary>
    /// The category items are sorted before joining, so the result does not depend on their order
    /// in the list.
    /// </summary>
    private static String[] show(Form dialog) {
      ComboBox category = Dialogs.control<ComboBox>(dialog, "puFamilyCategory");
      return new[] {
        dialog.Text, Dialogs.control<GroupBox>(dialog, "groupRotation").Text,
        Dialogs.control<CheckBox>(dialog, "cbEnableRotation").Checked.ToString(),
        Dialogs.control<ComboBox>(dialog, "puRotation").Text, Dialogs.control<TextBox>(dialog, "txtAngle").Text,
        category.Text, Dialogs.control<TextBox>(dialog, "txtTemplateFilename").Text,
        String.Join(", ", category.Items.Cast<Object>().Select(item => item.ToString()).OrderBy(item => item))
      };
    }
  }
}
