/*
 * Edit view contract whose email-template hooks each take a control name string. In
 * CanChangeEmailSzablonId, controlName is optional, and its default value is compiled into each
 * calling site.
 */
using System;

namespace Optima.Common.View.Logistyka
{
	public interface IViewWithEmailSzablon : IEditView, IProceduralView, IView, global::System.IDisposable, IChangeableSessionView, ISessionView, ISavableView, IExtendedInitialableView, IInitialableView, IComplexView, IAfterLoadView, IIdentifiedView, ISupportLogView, IContextualView, ICanTrackSession, IValidatingView
	{
		void OnResetSzablonId(string controlName);

		void Szablon_SetBindingValue(string controlName);

		void Szablon_ReadBindingValue(string controlName);

		bool CanChangeEmailSzablonId(int id, string controlName = "");

		void AfterEmailSzablonChanged();
	}
}
