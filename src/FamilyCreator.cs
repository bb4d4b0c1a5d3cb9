/*
 * Builds a Revit family from settings placed in a folder under the user temp directory, then
 * reports the outcome back through files in that folder. createFromXml is the entry point: it
 * writes a progress marker, loads Settings from settings.xml, asks the user for a family name, and
 * then either creates a new family or reuses an existing family of that name. A new family is made
 * from a template, given one type, an imported DWG and parameters, saved as an .rfa file and
 * loaded into the active document. Every run ends in endCommunication, which writes complete.xml
 * with a status and the collected remarks and then removes the progress marker. m_settings and
 * m_familyDocument are shared between the steps, so they only work in the order createFromXml
 * calls them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Xml;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Microsoft.Win32;
using View = Autodesk.Revit.DB.View;


namespace TelbeNix
{
    /// <summary>
    /// Holds state for one run. m_settings stays null until createFromXml has run, so
    /// getFamilySymbol can only be used after that.
    /// </summary>
    class FamilyCreator
    {
        /// <summary>
        /// Folder under Path.GetTempPath() that holds settings.xml, progress.tmp, complete.xml and
        /// the saved .rfa file.
        /// </summary>
        private const string s_communicationSubDir = "LanleViaRevitInterface";
        private const string s_communicationXmlFilename = "settings.xml";

        /// <summary>
        /// progress.tmp marks a run that is under way; complete.xml holds the final status and
        /// remarks.
        /// </summary>
        private const string s_progressFilename = "progress.tmp";
        private const string s_completeFilename = "complete.xml";

        private string m_communicationDirectory = null;

        private UIApplication m_revitApp = null;
        /// <summary>
        /// Created by createDocument. createFamilyType closes it when a step fails; otherwise
        /// loadFamily closes it after saving.
        /// </summary>
        private Autodesk.Revit.DB.Document m_familyDocument = null;
        private Settings m_settings = null;

        /// <summary>
        /// Set by loadFamily or setFromExistingFamily, and returned by createFromXml only when
        /// success is true.
        /// </summary>
        private string m_categoryBrowserName = null;

        public FamilyCreator(UIApplication revitApp)
        {
            m_revitApp = revitApp;
            m_communicationDirectory = Path.Combine(Path.GetTempPath(), s_communicationSubDir);
        }

        /// <summary>
        /// Returns the browser path "Category/Family - Type" on success, or null on failure or
        /// cancel. canceled is true only when the user dismissed the name prompt. Every exception
        /// is caught here and reported as a failed status with the exception as a remark.
        /// </summary>
        public string createFromXml(Document document, out bool canceled)
        {
            // success starts true so that the && chain below runs each step until the first one
            // fails. For example, if createDocument returns false, createFamilyType and loadFamily
            // are never called.
            bool success = true;
            canceled = false;
            try
            {
                // Clearing first means complete.xml lists only the remarks from this run.
                Remark.clearRemarks();
                startCommunication();

                // For example, %TEMP%\LanleViaRevitInterface\settings.xml.
                m_settings = new Settings(Path.Combine(m_communicationDirectory, s_communicationXmlFilename));
                if (m_settings.IsValid)
                {
                    // promptFamilyName may overwrite m_settings.FamilyName and FamilyTypeName with
                    // the name the user entered.
                    if (promptFamilyName(document))
                    {
                        // The check is repeated after the prompt. A name the user confirmed with
                        // Yes despite it already existing goes to the else branch.
                        if (!familyNameInUse(document, m_settings.FamilyName))
                        {
                            success = success && createDocument();
                            success = success && createFamilyType();
                            success = success && loadFamily();
                        }
                        else
                        {
                            // Nothing is created or loaded here; only the browser path of the
                            // existing family is looked up.
                            success = setFromExistingFamily(document, m_settings.FamilyName);
                        }
                    }
                    else
                    {
                        // success is left true here, so endCommunication writes status "success"
                        // for a cancel.
                        canceled = true;
                    }
                }
                else
                {
                    // Invalid settings produce a failed status without any step having run.
                    success = false;
                }
            }
            catch (Exception e)
            {
                // ToString includes the stack trace, and all of it goes into the remark message.
                string message = e.ToString();
                Remark.addRemark(RemarkLevel.Error, e.GetType().Name, message);
                success = false;
            }
            finally
            {
                // Because this runs in finally, complete.xml is written and progress.tmp removed
                // even when an exception was caught.
                endCommunication(success);
            }

            if (success)
            {
                return m_categoryBrowserName;
            }

            return null;
        }

        /// <summary>
        /// Returns the first FamilySymbol whose Name equals m_settings.FamilyName, or null if there
        /// is none. This finds a new family's type because promptFamilyName gives the type the same
        /// name as the family.
        /// </summary>
        public Autodesk.Revit.DB.FamilySymbol getFamilySymbol(Autodesk.Revit.DB.Document document)
        {
            Autodesk.Revit.DB.FamilySymbol familySymbol = null;

            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(Autodesk.Revit.DB.FamilySymbol));
            IEnumerable<Autodesk.Revit.DB.Element> elements =
                from element in collector
                where (element.Name == m_settings.FamilyName)
                select element;
            List<Element> list = elements.ToList<Element>();
            if (list.Count > 0)
            {
                familySymbol = list[0] as FamilySymbol;
            }

            return familySymbol;
        }

        /// <summary>
        /// Loops on the input dialog. OK with an unused name accepts it. OK with a used name asks
        /// Yes/No/Cancel: Yes accepts the existing name, No shows the input dialog again, and
        /// Cancel returns false. Cancelling the input dialog also returns false.
        /// </summary>
        protected bool promptFamilyName(Document document)
        {
            bool familyNameSelected = false;

            Translations translations = PlugIn.Instance.Translations;

            InputDialog dlg = new InputDialog();
            dlg.Text = translations.get("BCL.ApplicationName");
            dlg.Prompt = translations.get("BCL.FamilyCreator.Prompt.Family Name");
            // The dialog is prefilled with the family name from the settings.
            dlg.Value = m_settings.FamilyName;
            while (!familyNameSelected)
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    break;
                }

                string familyName = dlg.Value;
                if (familyNameInUse(document, familyName))
                {
                    DialogResult result = MessageBox.Show(
                        translations.get("BCL.FamilyCreator.Message FamilyExists"),
                        translations.get("BCL.ApplicationName"),
                        MessageBoxButtons.YesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        familyNameSelected = true;
                    }
                    else if (result == DialogResult.No)
                    {
                        //stay in loop
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    familyNameSelected = true;
                }

                if (familyNameSelected)
                {
                    // The type name is made equal to the family name, so for "Chair" the browser
                    // path becomes "Category/Chair - Chair".
                    m_settings.FamilyName = familyName;
                    m_settings.FamilyTypeName = familyName;
                }
            }

            return familyNameSelected;
        }

        /// <summary>
        /// Linear scan of all Family elements using ordinal, case-sensitive string equality; stops
        /// at the first match.
        /// </summary>
        private bool familyNameInUse(Document document, string familyName)
        {
            bool familyInUse = false;

            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(Autodesk.Revit.DB.Family));

            foreach (Autodesk.Revit.DB.Family family in collector)
            {
                if (family.Name == familyName)
                {
                    familyInUse = true;
                    break;
                }
            }

            return familyInUse;
        }

        /// <summary>
        /// Same scan as familyNameInUse, but it returns the first matching Family, or null.
        /// </summary>
        private Autodesk.Revit.DB.Family findFamily(Document document, string familyName)
        {
            Autodesk.Revit.DB.Family findFamily = null;

            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(Autodesk.Revit.DB.Family));

            foreach (Autodesk.Revit.DB.Family family in collector)
            {
                if (family.Name == familyName)
                {
                    findFamily = family;
                    break;
                }
            }

            return findFamily;
        }

        /// <summary>
        /// Creates the family document from the template path given by familyTemplate(). On failure
        /// it shows a dialog naming the template and returns false.
        /// </summary>
        protected bool createDocument()
        {
            string familyTemplate = this.familyTemplate();
            m_familyDocument = m_revitApp.Application.NewFamilyDocument(familyTemplate);

            if (null == m_familyDocument)
            {
                Translations translations = PlugIn.Instance.Translations;
                string message = String.Format(translations.get("BCL.CreateFromFamilyTemplateFailed"), familyTemplate);
                TaskDialog.Show(translations.get("BCL.ApplicationName"), message);
            }

            return (null != m_familyDocument);
        }

        /// <summary>
        /// Runs the type, import and parameter steps inside one transaction with ErrorHandler as
        /// the failures preprocessor. The transaction is committed even when a step returned false;
        /// only an exception causes a rollback.
        /// </summary>
        protected bool createFamilyType()
        {
            bool success = false;

            Transaction transaction = new Transaction(m_familyDocument, "createFamilyType");
            transaction.Start();

            try
            {
                FailureHandlingOptions failureHandlingOptions = transaction.GetFailureHandlingOptions();
                failureHandlingOptions.SetFailuresPreprocessor(new ErrorHandler());
                transaction.SetFailureHandlingOptions(failureHandlingOptions);

                // The new type must exist before addParameters runs, because FamilyManager.Set
                // writes values to the current family type.
                m_familyDocument.FamilyManager.NewType(m_settings.FamilyTypeName);

                // The view is found before the import because the DWG is placed in this view.
                View view = getView();
                // Each later step runs only if the previous one returned true.
                success = importDWG(view);
                success = success && addParameters();
                success = success && setFamilyParameters(view);

                transaction.Commit();

            }
            catch (Exception e)
            {
                TaskDialog.Show("Revit", e.Message);
                // The rollback discards every change from this transaction before success is set
                // to false.
                transaction.RollBack();
                success = false;
            }

            // A failed family document is not saved or loaded, so it is closed here.
            if (!success)
            {
                m_familyDocument.Close(false);
            }

            return success;
       }

        /// <summary>
        /// The family parameters are set only when the import view is a View3D. The method always
        /// returns true.
        /// </summary>
        protected bool setFamilyParameters(View view)
        {
            if (typeof(View3D).IsInstanceOfType(view))
            {
                Autodesk.Revit.DB.Family family = m_familyDocument.OwnerFamily;
                ParameterUtils.SetParameter(family, (BuiltInParameter)(-1012833), 1);
                ParameterUtils.SetParameter(family, (BuiltInParameter)(-1012808), 0);
            }

            return true;
        }

        protected bool importDWG(View view)
        {
            bool success = false;

            //settings
            ElementId importElementId = null;
            // Only the DWG for the Fine detail level is imported.
            string dwgFilename = m_settings.getDwgFilename(Settings.Detailing.Fine);
            FileInfo importFile = new FileInfo(dwgFilename);
            DWGImportOptions dwgOptions = new DWGImportOptions();

            //import at view
            if (importFile.Exists)
            {
                // Import returns whether it succeeded, and importElementId gives the created
                // element.
                success = m_familyDocument.Import(dwgFilename, dwgOptions, view, out importElementId);
            }
            else
            {
                Remark.addRemark(RemarkLevel.Error, "FileNotFound", String.Format("File not found: {0}", dwgFilename));
            }

            if (success)
            {
                Element element = RevitUtils.getElement(m_familyDocument, importElementId);
                // The rotation applies only if the imported element is an ImportInstance.
                if (typeof(ImportInstance).IsInstanceOfType(element))
                {
                    AppSettings appSettings = PlugIn.Instance.AppSettings;

                    //rotation
                    if (appSettings.EnableRotation)
                    {
                        AppSettings.RotationType rotationType = appSettings.Rotation;
                        XYZ rotationAxisEndPoint = null;
                        if (rotationType == AppSettings.RotationType.XAxis)
                        {
                            // The axis runs through the origin; its length of 10 only sets its
                            // direction.
                            rotationAxisEndPoint = new XYZ(10, 0, 0);
                        }
                        else if (rotationType == AppSettings.RotationType.YAxis)
                        {
                            rotationAxisEndPoint = new XYZ(0, 10, 0);
                        }
                        else
                        {
                            rotationAxisEndPoint = new XYZ(0, 0, 10);
                        }

                        Line axis = Line.CreateBound(XYZ.Zero, rotationAxisEndPoint);
                        ImportInstance instance = (ImportInstance)element;
                        // The instance is unpinned for the rotation and its previous pin state is
                        // restored afterwards.
                        bool isPinned = instance.Pinned;
                        instance.Pinned = false;
                        // RotationAngle is passed as is, and Revit API rotation angles are in
                        // radians.
                        instance.Location.Rotate(axis, appSettings.RotationAngle);
                        instance.Pinned = isPinned;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// success is never set to false, so the method always returns true. Text entries become
        /// custom parameters named by Label. Internal entries are matched by Name, and any
        /// unmatched name is ignored.
        /// </summary>
        protected bool addParameters()
        {
            bool success = true;
            Autodesk.Revit.DB.FamilyManager familyManager = m_familyDocument.FamilyManager;
            Autodesk.Revit.DB.DefinitionFile definitionFile = 
                ParameterUtils.OpenSharedParameterFile(m_revitApp, m_settings.ParameterFilename, true);
            List<ParameterSettings> parameterSettings = m_settings.getParameters();
            foreach (ParameterSettings setting in parameterSettings)
            {
                if (setting.ParameterType == ParameterSettings.Type.Text)
                {
                    setCustomParameter(familyManager, definitionFile, setting.Label, setting.Value);
                }
                else if (setting.ParameterType == ParameterSettings.Type.Internal)
                {
                    if (setting.Name.Equals("vendor"))
                    {
                        setInternalParameter(familyManager, BuiltInParameter.ALL_MODEL_MANUFACTURER, setting.Value);
                    }
                    else if (setting.Name.Equals("description"))
                    {
                        setInternalParameter(familyManager, BuiltInParameter.ALL_MODEL_DESCRIPTION, setting.Value);
                        setInternalParameter(familyManager, (BuiltInParameter)(-1010105), setting.Value);
                    }
                    else if (setting.Name.Equals("itemNumber"))
                    {
                        setInternalParameter(familyManager, BuiltInParameter.ALL_MODEL_MODEL, setting.Value);

                        //settings
                        string parameterName = string.Format("{0} {1}", m_settings.vendor(), "Artikel Nummer");
                        setCustomParameter(familyManager, definitionFile, parameterName, setting.Value);
                    }
                    else if (setting.Name.Equals("url"))
                    {
                        setInternalParameter(familyManager, BuiltInParameter.ALL_MODEL_URL, setting.Value);
                    }
                }

            }

            return success;
        }

        /// <summary>
        /// Does nothing when the built-in parameter is absent from the family or is driven by a
        /// formula, so the existing value stays.
        /// </summary>
        protected void setInternalParameter(FamilyManager familyManager, BuiltInParameter builtInParam, string value)
        {
            FamilyParameter instanceParameter = familyManager.get_Parameter(builtInParam);
            if ((null != instanceParameter) && (!instanceParameter.IsDeterminedByFormula))
            {
                familyManager.Set(instanceParameter, value);
            }
        }

        /// <summary>
        /// Sets the value on the first family parameter whose definition name matches. Only if none
        /// matches is a new parameter added from the shared definition in
        /// Globals.ParameterDefinitionGroup.
        /// </summary>
        protected void setCustomParameter(FamilyManager familyManager, DefinitionFile definitionFile, string parameterName, string value)
        {
            //ackquire parameter definition
            ParameterUtils.FindDefinition(definitionFile, Globals.ParameterDefinitionGroup, parameterName, ParameterType.Text, true);

            //find family parameter
            IList<FamilyParameter> familyParameters = familyManager.GetParameters();
            foreach (FamilyParameter familyParameter in familyParameters)
            {
                if (familyParameter.Definition.Name == parameterName)
                {
                    //set family parameter
                    familyManager.Set(familyParameter, value);

                    // Returning here skips adding a parameter with the same name a second time.
                    return;
                }
            }

            //else, add family parameter
            {
                // The definition is looked up again by name; the result of the earlier
                // FindDefinition call is discarded.
                ExternalDefinition externalDefinition = ParameterUtils.FindDefinition(definitionFile, Globals.ParameterDefinitionGroup, parameterName);
                ParameterUtils.SetParameter(familyManager, externalDefinition, (BuiltInParameterGroup)(-5000100), value);
            }
        }

        /// <summary>
        /// Saves the family to the communication folder and loads it into the active UI document.
        /// Returns true only when the load succeeds and gives back a Family.
        /// </summary>
        protected bool loadFamily()
        {
            Autodesk.Revit.DB.Family family = null;

            // For example, FamilyName "Chair" gives %TEMP%\LanleViaRevitInterface\Chair.rfa.
            string familyFilename = m_communicationDirectory + "\\" + m_settings.FamilyName + ".rfa";
            bool success = RevitUtils.saveDocumentAs(m_familyDocument, familyFilename, true);

            if (success)
            {
                Autodesk.Revit.DB.Category category = m_familyDocument.OwnerFamily.FamilyCategory;
                // The browser path is built before Close because it reads OwnerFamily from the
                // family document.
                m_categoryBrowserName = String.Format("{0}/{1} - {2}", category.Name, m_settings.FamilyName, m_settings.FamilyTypeName);
                m_familyDocument.Close();
                // The family is loaded into the active UI document's Document, which is not
                // necessarily the document passed to createFromXml.
                success = m_revitApp.ActiveUIDocument.Document.LoadFamily(familyFilename, out family);
            }
            else
            {
                m_familyDocument.Close(false);
            }

            return (success && (null != family));
        }

        /// <summary>
        /// Uses the category of the existing family together with the type name from settings. The
        /// existing family's actual type names are not checked.
        /// </summary>
        protected bool setFromExistingFamily(Document document, string familyName)
        {
            Autodesk.Revit.DB.Family family = findFamily(document, familyName);
            if (null != family)
            {
                Autodesk.Revit.DB.Category category = family.FamilyCategory;
                m_categoryBrowserName = String.Format("{0}/{1} - {2}", category.Name, m_settings.FamilyName, m_settings.FamilyTypeName);
            }

            return (null != family);
        }

        protected string familyTemplate()
        {
            // The template is looked up in the folder that contains the PlugIn assembly.
            string assemblyDirectory = Path.GetDirectoryName(Assembly.GetAssembly(typeof(PlugIn)).Location);
            return Path.Combine(assemblyDirectory, m_settings.FamilyTemplateFilename);
        }

        /// <summary>
        /// Tries a 3D view first, then a plan view, then any non-template view. Returns null if all
        /// three fail.
        /// </summary>
        private Autodesk.Revit.DB.View getView()
        {
            Autodesk.Revit.DB.View view = get3DView();
            if (null == view)
            {
                view = get2DView();
            }

            if (null == view)
            {
                view = getAnyView();
            }

            return view;
        }

        /// <summary>
        /// Returns the first non-template View3D. If there is none, it tries to create one with
        /// direction (0,0,1). A failed creation is caught and gives null, so getView moves on to
        /// the next fallback.
        /// </summary>
        private Autodesk.Revit.DB.View get3DView()
        {
            Autodesk.Revit.DB.View view = null;

            List<Element> viewElements = new List<Element>();

            FilteredElementCollector collector = new FilteredElementCollector(m_familyDocument);
            IEnumerable<Autodesk.Revit.DB.Element> views =
                from elem in collector.OfClass(typeof(View3D))
                    let viewElem = elem as View3D
                where (viewElem != null) && (!viewElem.IsTemplate)
                select elem;

            viewElements = views.ToList<Element>();
            if (viewElements.Count == 0)
            {
                try
                {
                    view = RevitUtils.create3DView(m_familyDocument, new XYZ(0, 0, 1));
                }
                catch (Exception)
                {
                    view = null;
                }
            }
            else
            {
                view = (View3D)viewElements[0];
            }

            return view;
        }

        /// <summary>
        /// Same as get3DView but for ViewPlan, creating a 2D view when none exists. A creation
        /// exception is caught and gives null.
        /// </summary>
        private Autodesk.Revit.DB.View get2DView()
        {
            Autodesk.Revit.DB.View view = null;

            List<Element> viewElements = new List<Element>();

            FilteredElementCollector collector = new FilteredElementCollector(m_familyDocument);
            IEnumerable<Autodesk.Revit.DB.Element> views =
                from elem in collector.OfClass(typeof(ViewPlan))
                    let viewElem = elem as ViewPlan
                where (viewElem != null) && (!viewElem.IsTemplate)
                select elem;

            viewElements = views.ToList<Element>();
            if (viewElements.Count == 0)
            {
                try
                {
                    view = RevitUtils.create2DView(m_familyDocument);
                }
                catch (Exception)
                {
                    view = null;
                }
            }
            else
            {
                view = (ViewPlan)viewElements[0];
            }

            return view;
        }

        /// <summary>
        /// The loop does not stop at a match, so this returns the last non-sheet view in collector
        /// order. It returns null if every view is a ViewSheet.
        /// </summary>
        private Autodesk.Revit.DB.View getAnyView()
        {
            Autodesk.Revit.DB.View view = null;

            List<Element> viewElements = new List<Element>();

            FilteredElementCollector collector = new FilteredElementCollector(m_familyDocument);
            IEnumerable<Autodesk.Revit.DB.Element> views =
                from elem in collector.OfClass(typeof(Autodesk.Revit.DB.View))
                    let viewElem = elem as Autodesk.Revit.DB.View
                where (viewElem != null) && (!viewElem.IsTemplate)
                select elem;

            viewElements = views.ToList<Element>();
            if (viewElements.Count == 0)
            {
                try
                {
                    view = RevitUtils.create2DView(m_familyDocument);
                }
                catch (Exception)
                {
                    view = null;
                }
            }
            else
            {
                for (int i = 0; i < viewElements.Count; ++i)
                {
                    if (!typeof(ViewSheet).IsInstanceOfType(viewElements[i]))
                    {
                        view = (Autodesk.Revit.DB.View)viewElements[i];
                    }
                }
            }

            return view;
        }

        /// <summary>
        /// Deletes any earlier complete.xml and then writes an empty Progress element to
        /// progress.tmp.
        /// </summary>
        private void startCommunication()
        {
            deleteFile(s_completeFilename);

            string progressFile = Path.Combine(m_communicationDirectory, s_progressFilename);

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Encoding = Encoding.UTF8;
            xmlWriterSettings.Indent = true;
            xmlWriterSettings.IndentChars = "  ";
            xmlWriterSettings.NewLineOnAttributes = false;
            XmlWriter writer = XmlWriter.Create(progressFile, xmlWriterSettings);
            writer.WriteStartElement("Progress");
            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// complete.xml is written before progress.tmp is removed.
        /// </summary>
        private void endCommunication(bool success)
        {
            createCompleteFile(success);

            deleteFile(s_progressFilename);
        }

        /// <summary>
        /// The filename is resolved inside the communication folder; a missing file is left alone.
        /// </summary>
        private void deleteFile(string filename)
        {

            FileInfo fileInfo = new FileInfo(Path.Combine(m_communicationDirectory, filename));
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }
        }

        /// <summary>
        /// Writes &lt;RevitImport status="success" or "failed"&gt; with an optional Remarks child.
        /// </summary>
        private void createCompleteFile(bool success)
        {
            string completeFilename = Path.Combine(m_communicationDirectory, s_completeFilename);

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Encoding = Encoding.UTF8;
            xmlWriterSettings.Indent = true;
            xmlWriterSettings.IndentChars = "  ";
            xmlWriterSettings.NewLineOnAttributes = false;
            XmlWriter writer = XmlWriter.Create(completeFilename, xmlWriterSettings);
            writer.WriteStartElement("RevitImport");
            if (success)
            {
                writer.WriteAttributeString("status", "success");
            }
            else
            {
                writer.WriteAttributeString("status", "failed");
            }

            writeRemarks(writer, Remark.remarks());

            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// The Remarks element is left out when there are no remarks. Each Remark has level, id and
        /// message attributes.
        /// </summary>
        private void writeRemarks(XmlWriter writer, List<Remark> remarks)
        {
            if (remarks.Count > 0)
            {
                writer.WriteStartElement("Remarks");

                foreach (Remark remark in remarks)
                {
                    writer.WriteStartElement("Remark");
                    writer.WriteAttributeString("level", remark.Level.ToString());
                    writer.WriteAttributeString("id", remark.Id);
                    writer.WriteAttributeString("message", remark.Message);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }
   }
}
