/*
 * Carries the ribbon that was replaced and the one replacing it, either of which may be null. Both
 * are fixed at construction and exposed read-only.
 */
using System;
using DevExpress.XtraBars.Ribbon;

namespace Optima.Common.View.WinForms.Components
{
	public class RibbonChangedEventArgs : EventArgs
	{
		private readonly RibbonControl _oldRibbon;
		private readonly RibbonControl _newRibbon;

		public RibbonChangedEventArgs(RibbonControl oldRibbon, RibbonControl newRibbon)
		{
			_oldRibbon = null;
			_newRibbon = null;
			_oldRibbon = oldRibbon;
			_newRibbon = newRibbon;
		}

		public RibbonControl OldRibbon => _oldRibbon;

		public RibbonControl NewRibbon => _newRibbon;
	}
}
