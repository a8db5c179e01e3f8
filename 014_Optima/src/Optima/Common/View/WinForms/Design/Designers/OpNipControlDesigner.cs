/*
 * Designer for OpNipControl. Initialize hides chosen properties of the number editor and label
 * from the property grid, and makes the label, code drop-down and number editor separately
 * editable. It also adds snap lines for these three controls. A Load handler, removed again in
 * Dispose, gives the drop-down a default button if it has none.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
namespace Optima.Common.View.WinForms.Design.Designers
{
	[Localizable(false)]
	public class OpNipControlDesigner : OpBaseUserControlDesigner
	{
		OpNipControl _nip;
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);
			_nip = component as OpNipControl;

			drawAdornmentBorder = true;

			// Subscribed here and removed in Dispose, so the designer stops reacting after it is
			// disposed.
			_nip.Load += _nip_Load;

			(_nip.NumerEditor.Properties as Controls.Inner.ICustomDescriptorSupport).CustomRemoveProperties("MaxLength", "ValidateOnEnterKey");
			(_nip.Label as Controls.Inner.ICustomDescriptorSupport).CustomRemoveProperties("AutoSizeMode");

			// Each inner control becomes selectable and editable in the designer under the given
			// name.
			EnableDesignMode(_nip.Label, "Label");
			EnableDesignMode(_nip.KodDropDown, "KodDropDown");
			EnableDesignMode(_nip.NumerEditor, "NumerEditor");
		}

		public override IList SnapLines
		{
			get
			{
				IList snaplines = base.SnapLines;
				SnaplineHelper.AddSnaplinesForChildControl(snaplines, _nip, _nip.Label);
				SnaplineHelper.AddSnaplinesForChildControl(snaplines, _nip, _nip.KodDropDown);
				SnaplineHelper.AddSnaplinesForChildControl(snaplines, _nip, _nip.NumerEditor);

				return snaplines;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Runs after base.Dispose; _nip must still be set at this point.
			_nip.Load -= _nip_Load;
		}

		void _nip_Load(object sender, EventArgs e)
		{
			// Only adds a button when the list is empty, so buttons already there are left alone.
			if (_nip.KodDropDown.Properties.Buttons.Count == 0)
				_nip.KodDropDown.Properties.CreateDefaultButton();
		}
	}
}
