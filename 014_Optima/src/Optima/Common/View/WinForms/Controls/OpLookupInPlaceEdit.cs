/*
 * A DevExpress ButtonEdit used as an in-place lookup editor. Unless the repository item accepts
 * non-existing values, typed text is wrapped in a LookupInPlaceValue, resolved through the
 * repository item and replaced by its converted value. An invalid or inactive result cancels
 * validation. Enter, when the item needs it, as well as Alt+Up or Ctrl+Alt+Up start the lookup.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Lookups;

using LookupInPlaceValue = Priteno.Common.View.WinForms.Lookups.LookupInPlaceValue;
using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
namespace Optima.Common.View.WinForms.Controls
{
	[ToolboxItem(true)]
	public class OpLookupInPlaceEdit : ButtonEdit
	{
		private bool m_IsValid;

		/// <summary>
		/// Registers the repository item before any instance is created.
		/// </summary>
		static OpLookupInPlaceEdit()
		{
			OpLookupInPlaceEditRepositoryItem.Register();
		}

		public OpLookupInPlaceEdit()
		{
			m_IsValid = true;
			new PasteNativeWindow(this);
		}

		public override string EditorTypeName
		{
			get { return "OpLookupInPlaceEdit"; }
		}

		protected override Padding DefaultMargin
		{
			get { return OptimaLayout.DefaultEditorMargin; }
		}

		[Category("Properties")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new OpLookupInPlaceEditRepositoryItem Properties
		{
			get { return base.Properties as OpLookupInPlaceEditRepositoryItem; }
		}
		protected override object ExtractParsedValue(ConvertEditValueEventArgs e)
		{
			object result = base.ExtractParsedValue(e);

			// Only string input is resolved; other values keep the base parse result.
			if (e.Value is string && !Properties.GetAcceptNonExistingValues())
			{
				LookupInPlaceValue value = new LookupInPlaceValue(e.Value.ToString());
				Properties.ApplyLookupValue(value);
				Properties.ApplyValueToLookup(value);
				m_IsValid = value.Valid && !value.Inactive;
				result = value.ConvertedValue;
			}

			return result;
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Reset before base validation, which can run ExtractParsedValue and clear the flag
			// for text that fails to resolve.
			m_IsValid = true;
			base.OnValidating(e);
			if (!m_IsValid)
			{
				e.Cancel = true;
			}
		}

		protected override void OnEditorKeyDown(KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return && Properties.IsNeededKey(e.KeyData) ||
				e.KeyData.In(Keys.Control | Keys.Alt | Keys.Up, Keys.Alt | Keys.Up)
				)
			{
				e.Handled = true;
				if (Properties.CanPerformLookup) Properties.PerformLookupFromOwner();
			}
			// Each key except Tab and Shift+Tab is exposed as the lookup key code only during base
			// handling, then cleared back to None.
			Properties.SetLookupKeyCode(e.KeyData != Keys.Tab && e.KeyData != (Keys.Shift | Keys.Tab) ? e.KeyData : Keys.None);
			base.OnEditorKeyDown(e);
			Properties.SetLookupKeyCode(Keys.None);
		}
	}
}
