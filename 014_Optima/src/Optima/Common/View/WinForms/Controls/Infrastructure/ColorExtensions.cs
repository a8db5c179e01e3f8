/*
 * Holds one shared gray color, with equal red, green and blue components, for drawing disabled
 * controls.
 */
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public static class ColorExtensions {
		public static readonly Color DisabledControl = Color.FromArgb(0xd9, 0xd9, 0xd9);
	}
}
