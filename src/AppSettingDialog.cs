/*
 * Fills and applies the import settings dialog. On load, control captions are replaced with
 * translated text. The two drop lists are then filled: the rotation list gets three axis entries,
 * and the category list gets one item per .rft template in the plug-in's Resources folder. Next,
 * the controls are set from the shared PlugIn.Instance.AppSettings object, and the rotation
 * controls are enabled or disabled. OK parses the angle and writes the values back to that same
 * settings object. An unparseable angle keeps the dialog open and leaves the settings unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace TelbeNix
{
    /// <summary>
    /// A form for showing program settings
    /// </summary>
    public partial class AppSettingDialog : Form
    {
        /// <summary>
        /// Static, so the list is shared by every dialog instance and built only on the first load
        /// in the process. Building it opens each template in Revit, which is slow. Templates added
        /// to the folder later are not picked up until the process restarts.
        /// </summary>
        static List<RevitTemplateListItem> m_cachedListItems;
        UIApplication m_revitApp;

        /// <summary>
        /// Constructor with the Revit application used to read the family templates
        /// </summary>
        public AppSettingDialog(UIApplication revitApp)
        {
            // Stored for getCategoryFromTemplateFile, which needs the Revit application to open
            // each template.
            m_revitApp = revitApp;
            InitializeComponent();
        }

        #region Form Methods

        private void AppSettingDialog_Load(object sender, EventArgs e)
        {
            Translations translations = PlugIn.Instance.Translations;

            /* Form Name */
            this.Text = translations.get("BCL.AppSettingsDialog.title");

            /* Button Text */
            bnOK.Text = translations.get("BCL.Dialog.OK");
            bnCancel.Text = translations.get("BCL.Dialog.Cancel");

            /* Form Controls */
            groupRotation.Text = translations.get("BCL.AppSettingsDialog.groupRotation");
            cbEnableRotation.Text = translations.get("BCL.AppSettingsDialog.cbEnableRotation");
            lblRotationType.Text = translations.get("BCL.AppSettingsDialog.lblRotationType");
            lblAngle.Text = translations.get("BCL.AppSettingsDialog.lblAngle");
            groupFamilyCategory.Text = translations.get("BCL.AppSettingsDialog.groupFamilyCategory");
            lblCategory.Text = translations.get("BCL.AppSettingsDialog.lblCategory");
            lblTemplateFilename.Text = translations.get("BCL.AppSettingsDialog.lblTemplateFilename");

            /* Form Values */
            fillControls();
            // Must run after fillControls because it selects items by index into the filled lists.
            // enableControls comes last so the checkbox value loaded from settings decides which
            // controls are enabled.
            setFromObject();
            enableControls();
        }

        private void fillControls()
        {
            /* Fill Values in Drop List */
            fillRotationDropList();
            fillFamilyCategoryDropList();
        }

        private void fillRotationDropList()
        {
            Translations translations = PlugIn.Instance.Translations;
            puRotation.Items.Clear();
            // Items are added in RotationType order (X=0, Y=1, Z=2) so SelectedIndex casts
            // straight to and from the enum. Reordering these lines would silently change the
            // saved axis.
            puRotation.Items.Add(translations.get("BCL.AppSettingsDialog.Rotation.XAxis"));
            puRotation.Items.Add(translations.get("BCL.AppSettingsDialog.Rotation.YAxis"));
            puRotation.Items.Add(translations.get("BCL.AppSettingsDialog.Rotation.ZAxis"));
        }

        private void fillFamilyCategoryDropList()
        {
            puFamilyCategory.Items.Clear();
            updateCachedListItems();
            foreach (RevitTemplateListItem item in m_cachedListItems)
            {
                puFamilyCategory.Items.Add(item);
            }
        }

        private void updateCachedListItems()
        {
            // A null check alone guards the build. A list that was built empty stays empty for the
            // rest of the process.
            if (m_cachedListItems == null)
            {
                m_cachedListItems = new List<RevitTemplateListItem>();

                string[] filenames = collectTemplateFilenames();
                foreach (string filename in filenames)
                {
                    // The stored Filename is the name without its extension, e.g. "Specialty
                    // Equipment.rft" becomes "Specialty Equipment". The list shows the category
                    // instead, through ToString.
                    FileInfo fileinfo = new FileInfo(filename);

                    /* Use the Filename w/o Extension as the Display */
                    m_cachedListItems.Add(new RevitTemplateListItem(fileinfo.Name.Substring(0, fileinfo.Name.Length - fileinfo.Extension.Length), getCategoryFromTemplateFile(filename)));
                }
            }
        }

        private string[] collectTemplateFilenames()
        {
            string RESOURCES_FOLDER = Path.Combine(PlugIn.assemblyPath(), "Resources");
            // Only the top folder is searched. An empty result leaves the category list empty.
            return Directory.GetFiles(RESOURCES_FOLDER, "*.rft");
        }

        private string getCategoryFromTemplateFile(string filename)
        {
            string category = null;

            // Each template is opened as a new family document only to read its category, then
            // closed without saving.
            Document document = m_revitApp.Application.NewFamilyDocument(filename);
            if (document != null)
            {
                category = document.OwnerFamily.FamilyCategory.Name;
                document.Close(false);
            }

            return category;
        }

        private void setFromObject()
        {
            AppSettings settings = PlugIn.Instance.AppSettings;
            cbEnableRotation.Checked = settings.EnableRotation;
            // With the default YAxis this selects index 1.
            puRotation.SelectedIndex = (int)settings.Rotation;
            // Settings hold radians and the box shows degrees to one decimal, e.g. the default
            // 1.5π gives "270.0". The format uses the current culture, as does the parse in
            // setToObject.
            txtAngle.Text = string.Format("{0:F1}", settings.RotationAngle / Math.PI * 180.0);

            /* Selected Template Filename */
            for (int i = 0; i < puFamilyCategory.Items.Count; i++)
            {
                RevitTemplateListItem item = (RevitTemplateListItem)puFamilyCategory.Items[i];
                // The match ignores case. If no template matches, nothing is selected and the
                // filename box stays empty.
                if (item.Filename.Equals(settings.TemplateFilename, StringComparison.CurrentCultureIgnoreCase))
                {
                    // Setting SelectedIndex also raises SelectedIndexChanged, which writes the
                    // same filename text.
                    puFamilyCategory.SelectedIndex = i;
                    txtTemplateFilename.Text = string.Format("{0}.rft", item.Filename);
                    break;
                }
            }
        }

        private bool setToObject()
        {
            double angle = 0;
            Translations translations = PlugIn.Instance.Translations;

            // Parsing uses the current culture. On failure the method returns before touching any
            // setting, so a bad angle changes nothing.
            if (!double.TryParse(txtAngle.Text, out angle))
            {
                PlugIn.Instance.showMessage(translations.get("BCL.ApplicationName"), translations.get("BCL.AngleInvalid") );
                return false;
            }

            AppSettings settings = PlugIn.Instance.AppSettings;
            settings.EnableRotation = cbEnableRotation.Checked;
            settings.Rotation = (AppSettings.RotationType)puRotation.SelectedIndex;
            // Degrees back to radians, e.g. 90 becomes π/2.
            settings.RotationAngle = (angle / 180.0) * Math.PI;
            // With no category selected, the previously stored TemplateFilename is kept.
            if (puFamilyCategory.SelectedItem != null)
            {
                settings.TemplateFilename = ((RevitTemplateListItem)puFamilyCategory.SelectedItem).Filename;
            }

            return true;
        }

        private void enableControls()
        {
            bool areRotationControlsEnabled = cbEnableRotation.Checked;
            puRotation.Enabled = areRotationControlsEnabled;
            txtAngle.Enabled = areRotationControlsEnabled;
        }

        #endregion

        #region Button Callbacks

        private void bnOK_Click(object sender, EventArgs e)
        {
            // When setToObject fails, the dialog stays open so the angle can be corrected.
            if (setToObject())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void bnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        #region Combo Drop List Callbacks

        /// <summary>
        /// Keeps the read-only filename box in step with the chosen category by adding the .rft
        /// extension back.
        /// </summary>
        private void puFamilyCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            /* Update the Template Filename */
            if (puFamilyCategory.SelectedItem != null)
            {
                RevitTemplateListItem item = (RevitTemplateListItem)puFamilyCategory.SelectedItem;
                txtTemplateFilename.Text = string.Format("{0}.rft", item.Filename);
            }
        }

        #endregion

        #region Checkbox Callbacks

        /// <summary>
        /// Enables or disables the axis and angle controls as the box is checked or cleared.
        /// </summary>
        private void cbEnableRotation_CheckedChanged(object sender, EventArgs e)
        {
            enableControls();
        }

        #endregion
    }

    /// <summary>
    /// A class to for template selection that displays the category by 
    /// showing it as a string representation. It stores the filenames in
    /// the list dropdown.
    /// </summary>
    public class RevitTemplateListItem
    {
        string m_categoryName = null;
        string m_filename = null;

        /// <summary>
        /// Revit category name
        /// </summary>
        public
        string CategoryName
        {
            get { return m_categoryName; }
        }

        /// <summary>
        /// Filename associated to chosen family template
        /// </summary>
        public
        string Filename
        {
            get { return m_filename; }
        }

        /// <summary>
        /// Constructor with Filename and Category
        /// </summary>
        /// <param name="filename">Associated Template Filename</param>
        /// <param name="categoryName">Revit Category Name</param>
        public RevitTemplateListItem(string filename, string categoryName)
        {
            m_filename = filename;
            m_categoryName = categoryName;
        }

        /// <summary>
        /// Display the class as a string is the Category.
        ///
        /// The items are sent to a drop list, where the string representation
        /// shows up, whereas we want to map the filename to the category.
        /// </summary>
        /// <returns>The category name</returns>
        public
        override string ToString()
        {
            // The drop list shows this value, so items display their category while Filename is
            // read back by casting the selected item.
            return m_categoryName;
        } // end ToString
    } // end RevitTemplateListItem
}
