/*
 * Extension methods that color a DevExpress control's text with the skin's information, warning,
 * critical or control-text foreground color. Each sets UseForeColor so the assigned color is
 * applied, and the success variant uses the information color.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls
{
	public static class BaseStyleControlExtensions
	{
		public static void SetFontColorSuccess(this BaseStyleControl control)
		{
			control.Appearance.ForeColor = DXSkinColors.ForeColors.Information;
			control.Appearance.Options.UseForeColor = true;
		}

		public static void SetFontColorWarning(this BaseStyleControl control)
		{
			control.Appearance.ForeColor = DXSkinColors.ForeColors.Warning;
			control.Appearance.Options.UseForeColor = true;
		}

		public static void SetFontColorError(this BaseStyleControl control)
		{
			control.Appearance.ForeColor = DXSkinColors.ForeColors.Critical;
			control.Appearance.Options.UseForeColor = true;
		}

		public static void SetFontColorDefault(this BaseStyleControl control)
		{
			control.Appearance.ForeColor = DXSkinColors.ForeColors.ControlText;
			control.Appearance.Options.UseForeColor = true;
		}
	}
}
