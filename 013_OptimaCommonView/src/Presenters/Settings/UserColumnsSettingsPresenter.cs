/*
 * Binds BasicEditPresenter to the user column settings view and adds no behaviour of its own.
 */
using Optima.Common.View.Settings;

namespace Optima.Common.View.Presenters.Settings
{
    public class UserColumnsSettingsPresenter : BasicEditPresenter<IUserColumnsSettingsView>
    {
        public UserColumnsSettingsPresenter(IUserColumnsSettingsView view) : base(view)
        {
        }
    }
}
