using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>Informacje o wygenerowanym interfejsie OpRadioGroupItem</summary>
	public class OpRadioGroupItemViewInfo : RadioGroupItemViewInfo
	{
		/// <summary>Konstruktor</summary>
		public OpRadioGroupItemViewInfo(RadioGroupItem item, AppearanceObject style)
			: base(item, style) {}

		/// <summary>Element</summary>
		public new OpRadioGroupItem Item => base.Item as OpRadioGroupItem;

		/// <summary>Czy element jest widoczny</summary>
		public bool Visible => Item.Visible;
	}
}
