/*
 * Edit view contract in which OperatorName, OperatorId, OperatorHaslo and OperatorHasloChk are
 * read/write. NoweHasloText is read-only, StareHasloText is set-only, and TrySave returns a bool
 * result.
 */
using System;
using Optima.Common.View.Enums;

namespace Optima.Common.View.Login
{
	public interface IZmienHasloView : IEditView, IProceduralView, IView, IDisposable, IChangeableSessionView, ISessionView, ISavableView, IExtendedInitialableView, IInitialableView, IComplexView, IAfterLoadView, IIdentifiedView, ISupportLogView, IContextualView, ICanTrackSession, IValidatingView
	{
		bool PobierajDaneOperatora { get; set; }

		bool TylkoNowe { get; set; }

		bool RozneHasla { get; set; }

		bool ZablokujStareHaslo { get; set; }

		string OperatorName { get; set; }

		string OperatorHaslo { get; set; }

		string OperatorHasloChk { get; set; }

		int OperatorId { get; set; }

		string NoweHasloText { get; }

		string StareHasloText { set; }

		bool TrySave();
	}
}
