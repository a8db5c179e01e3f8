/*
 * Wraps AdditionalSettingsForOperatorManager with file dialogs and a confirmation question,
 * building it from the ViewManager's repository and root view. Export writes the manager's XML
 * text to the chosen file. Import reads a chosen file and hands its whole text to the manager.
 * Reset asks the user first.
 */
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Common;
using System.IO;

using ICustomizableMainView = Optima.Common.View.WinForms.Settings.Customization.ICustomizableMainView;
namespace Optima.Common.View.WinForms.Settings.AdditionalStorage
{
    public class AdditionalSettingsForOperatorManagerWithUI
    {
        private readonly ViewManager _viewManager;
        private readonly AdditionalSettingsForOperatorManager _additionalSettingsForOperatorManager;

        public AdditionalSettingsForOperatorManagerWithUI(OptimaContext optimaContext, ViewManager viewManager)
        {
            // The root view is taken with an 'as' cast, so a root view that is not an
            // ICustomizableMainView reaches the manager as null.
            _additionalSettingsForOperatorManager = new AdditionalSettingsForOperatorManager(optimaContext, viewManager.AdditionalSettingsRepository,
                                                                     viewManager.RootView as ICustomizableMainView);
            _viewManager = viewManager;
        }

        public void Export(int operatorID)
        {

            SaveOpenFileChooser chooser = new SaveOpenFileChooser(false);
            string fileName = chooser.GetXmlFileName();
            File.WriteAllText(fileName,
                _additionalSettingsForOperatorManager.Export(operatorID));
        }

        public void Import(int operatorID)
        {

            SaveOpenFileChooser chooser = new SaveOpenFileChooser(true);
            string fileName = chooser.GetXmlFileName();
            _additionalSettingsForOperatorManager.Import(operatorID, File.ReadAllText(fileName));
        }

        public void Reset(int operatorID)
        {
            // The reset runs only when the yes/no question returns a positive answer; otherwise
            // nothing changes.
            if (_viewManager.ShowMessage(Optima.Common.Messages.MessageType.Question, ViewResources.DesignViewResources.ResetQuestion, ViewResources.DesignViewResources.ResetTitle, Optima.Common.Messages.MessageButtons.YesNo).IsPositive())
            {
                _additionalSettingsForOperatorManager.Reset(operatorID);
            }
        }
    }
}
