/*
 * Backup sheet built on IBaseSheet: a WizardBackupConfig flag, the CDNBase application, and backup
 * calls taking either firm details or a main view object.
 */
using Optima.Common.View.Presenters;
namespace Optima.Common.View
{
    public interface IBackupSheet : IBaseSheet
    {
        bool WizardBackupConfig { get; set; }

        CDNBase.IApplication Application { get; }

        void BackupFirm(string _name, string _nip, string _HASPKeyNumberEx, int _convertFirm);

        void BackupFirm(object _mainView, string _name);

        void BackupConfig(object _mainView);
    }
}
