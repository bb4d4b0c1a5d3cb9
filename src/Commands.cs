using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Ionic.Zip;
using System.Diagnostics;
using System.Resources;

namespace TelbeNix
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    class LanleViaCommand : Autodesk.Revit.UI.IExternalCommand
    {
        /// <summary>
        /// Creates a family from the prepared data and loads it into the active project.
        /// </summary>
        /// <remarks>
        /// If a new family was created, the user is prompted to place an instance of it.
        /// </remarks>
        /// <param name="revit">data to be used by the command</param>
        /// <param name="message">description of any error messages that may need to be processed</param>
        /// <param name="elements">Revit elements</param>
        /// <returns>Succeeded or Failed</returns>
        public Result Execute(
            ExternalCommandData revit,
            ref string message,
            ElementSet elements)
        {
            Translations translations = PlugIn.Instance.Translations;

            UIApplication revitApp = revit.Application;

            UIDocument revitDoc = revitApp.ActiveUIDocument;

            Document proDoc = revitDoc.Document;

            // Placing a loaded family requires a project, so the command refuses to run inside a
            // family editor document.
            if (proDoc.IsFamilyDocument)
            {
                message = translations.get("BLC.Command not allowed in Family Document");
                return Result.Failed;
            }

            FamilyCreator familyCreator = null;
            string familyName = null;
            bool canceled = false;

            // Manual transaction mode on this command requires the family creation to run inside
            // an explicit transaction.
            using (Transaction spNormalTransaction = new Transaction(proDoc, "Load Marker Symbol"))
            {
                spNormalTransaction.Start();

                try
                {
                    FailureHandlingOptions failOpt = spNormalTransaction.GetFailureHandlingOptions();
                    // The preprocessor is attached before creation so import warnings raised
                    // during the commit pass through it.
                    failOpt.SetFailuresPreprocessor(new ErrorHandler());
                    spNormalTransaction.SetFailureHandlingOptions(failOpt);

                    familyCreator = new FamilyCreator(revit.Application);
                    familyName = familyCreator.createFromXml(proDoc, out canceled);
                    spNormalTransaction.Commit();
                }
                catch (Exception e)
                {
                    spNormalTransaction.RollBack();
                    message = e.Message;
                    return Result.Failed;
                }
            }

            // When the user cancelled the name prompt, a null name is not an error because
            // nothing was to be created.
            if ( (!canceled) && (familyName == null) )
            {
                message = translations.get("BLC.Family could not be created");
                return Result.Failed;
            }
            
            /*
             * If the user cancelled, there is no family
             * to place
             */
            if (!canceled)
            {
                /* If it is a new library item, then we prompt the user to place their family */
                try
                {
                    // Placement runs after the transaction is closed, because the prompt cannot
                    // run while a transaction is open; cancelling the prompt throws, which is
                    // ignored.
                    revitApp.ActiveUIDocument.PromptForFamilyInstancePlacement(familyCreator.getFamilySymbol(proDoc));
                }
                catch (Exception)
                {
                    /* We just want to silently fail */
                }
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }

    [Transaction(TransactionMode.Automatic)]
    class BIMCADLibraryCommand : IExternalCommand
    {
        public Result Execute(
            ExternalCommandData revit,
            ref string message,
            ElementSet elements)
        {
            // The library address comes from the assembly's embedded resources and is opened with
            // the system's default handler for that URL.
            ResourceManager resmgr = new ResourceManager("TelbeNix.Properties.Resources",
                                               typeof(TelbeNix.PlugIn).Assembly);

            string url = resmgr.GetString("URL_BimCAD_Library");

            System.Diagnostics.Process.Start(url);
            return Result.Succeeded;
        }


    }


    class ErrorHandler : IFailuresPreprocessor
    {

        #region IFailuresPreprocessor Members

        /// <summary>
        /// Only lost ACIS object warnings from import are removed; every other failure is left for
        /// normal processing.
        /// </summary>
        public FailureProcessingResult PreprocessFailures(FailuresAccessor accessor)
        {
            IList<FailureMessageAccessor> failureMessages = accessor.GetFailureMessages();
            foreach (FailureMessageAccessor failureMessage in failureMessages)
            {
                FailureDefinitionId failId = failureMessage.GetFailureDefinitionId();
                // How to deal with specific messages

                if (failId == BuiltInFailures.ImportFailures.LostAcisObjectsOnImport)
                {
                    accessor.DeleteWarning(failureMessage);
                }
            }
            return FailureProcessingResult.Continue;
        }

        #endregion
    }
}
