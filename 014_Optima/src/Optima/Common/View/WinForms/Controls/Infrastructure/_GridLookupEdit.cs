/*
 * Defines a calc-edit repository item that registers itself with the editor registry under
 * "OpCalcEdit" when the class is first used. It gives the editor a numeric mask and keeps an
 * error-text helper attached to whichever editor owns it. It also raises an AfterEditValueChanged
 * event after the base edit-value notification has run. The file also defines a grid whose default
 * view is created by name from a lookup list view registration added to its available views.
 */
#region using
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.Utils.Internal;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid;

using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.Helpers;

#endregion

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// A shell over DevExpress implementation of calc edit control.
	/// </summary>
	[UserRepositoryItem("Register")]
	public class OpCalcEditRepositoryItem : DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit, IGridColumnRepositoryItem
	{
	    /// <summary>
	    /// Created in the constructor with this item. It is reattached each time the owner editor
	    /// changes, so error text follows the current editor.
	    /// </summary>
	    private readonly ErrorTextHelper _errorTextHelper;

		static OpCalcEditRepositoryItem()
		{
		    // Running registration from the static constructor makes "OpCalcEdit" resolvable
		    // before any instance is used by the designer or a grid.
		    Register();
		}

		public OpCalcEditRepositoryItem()
		{
		    _columnForBestFit = null;
		    _errorTextHelper = new ErrorTextHelper(this);
		}

        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();
            _errorTextHelper.Retatch();
        }

        protected override DevExpress.XtraEditors.Mask.MaskProperties CreateMaskProperties()
        {
            // The Numeric default comes from OpNumericMaskProperties.
            return new OpNumericMaskProperties();
        }

		public static void Register()
		{
			// The name here must match EditorTypeName, which the editor registry uses to find this
			// entry.
			EditorRegistrationInfo.Default.Editors.Add(
				new EditorClassInfo(
					"OpCalcEdit", typeof(OpCalcEdit), typeof(OpCalcEditRepositoryItem),
					typeof(OpCalcEditViewInfo), new OpButtonEditPainter(), true,
					EditImageIndexes.CalcEdit, typeof(PopupEditAccessible)));
		}

		public override string EditorTypeName
		{
			get { return "OpCalcEdit"; }
		}

		#region Copy & Clone

		public override void Assign(DevExpress.XtraEditors.Repository.RepositoryItem item)
		{
			base.Assign(item);
			var source = item as OpCalcEditRepositoryItem;
			if (source != null)
			{
				// AfterEditValueChanged handlers are kept in the Events list, not in a field, so
				// they are copied by adding the source's delegate. It is added to any handlers
				// already here rather than replacing them.
				Events.AddHandler(_EventAfterEditValueChanged, source.Events[_EventAfterEditValueChanged]);
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// This is the key for AfterEditValueChanged in the Events list. It is static so every
		/// instance and Assign use the same key.
		/// </summary>
		private static readonly object _EventAfterEditValueChanged = new object();

		[Browsable(false)]
		public OpCalcEdit OwnerEdit
		{
			get { return base.OwnerEdit as OpCalcEdit; }
		}

		[DefaultValue(false)]
		public override bool ReadOnly
		{
			get { return base.ReadOnly; }
			// The base value is set first so that the tab-stop update on the owner editor sees the
			// new ReadOnly state.
			set { base.ReadOnly = value; ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit); }
		}

		public event EventHandler AfterEditValueChanged
		{
			add { Events.AddHandler(_EventAfterEditValueChanged, value); }
			remove { Events.RemoveHandler(_EventAfterEditValueChanged, value); }
		}

		public void OnAfterEditValueChanged(EventArgs e)
		{
			// The delegate is read at call time, so handlers added by Assign or the event accessor
			// are included. With none, nothing happens.
			var handler = Events[_EventAfterEditValueChanged] as EventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected override void RaiseEditValueChangedCore(EventArgs e)
		{
			base.RaiseEditValueChangedCore(e);
			// Base notification runs first, so EditValueChanged subscribers finish before
			// AfterEditValueChanged subscribers see the new value.
			OnAfterEditValueChanged(e);
		}

		#endregion

		#region IGridColumnRepositoryItem Members

		/// <summary>
		/// This is explicit interface storage for the column that best-fit uses. It is null until a
		/// grid column assigns itself.
		/// </summary>
		IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit
		{
            get { return _columnForBestFit; }
            set { _columnForBestFit = value; }
		}

        private IBestFittableGridColumn _columnForBestFit;
		#endregion
	}
}

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// This is a grid used for lookup popups. Its default view is a lookup list view instead of the
	/// base default.
	/// </summary>
	internal class OpGridLookupControl2 : Optima.Common.View.WinForms.Controls.Infrastructure.OpGridBase
	{
		protected override bool HandleViewCreation
		{
			get { return false; }
		}

		protected override DevExpress.XtraGrid.Views.Base.BaseView CreateDefaultView()
		{
			// The view is created by its registered name, so it relies on the registration added
			// in RegisterAvailableViewsCore.
			return CreateView("OpGridLookupListView");
		}

		protected override void RegisterAvailableViewsCore(DevExpress.XtraGrid.Registrator.InfoCollection collection)
		{
			base.RegisterAvailableViewsCore(collection);
			// The base registrations are kept, and the lookup list view registrator is added after
			// them.
			collection.Add(new OpGridLookupListViewInfoRegistrator());
		}
	}
}
