/*
 * Fixed opaque ARGB colors for flat-style selection highlighting; each getter builds a new Color
 * value.
 */
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public static class FlatStyleColors {
		public static Color Highlight {
			get { return Color.FromArgb(unchecked((int)0xFF316AC5)); }
		}
		public static Color HideSelection {
			get { return Color.FromArgb(unchecked((int)0xFF7A96df)); }
		}
	}
}
