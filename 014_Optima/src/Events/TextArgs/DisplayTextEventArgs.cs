/*
 * Event data carrying one string, which the constructor stores and the property exposes read-only.
 */
using System;

namespace Events.TextArgs {

	internal class DisplayTextEventArgs : System.EventArgs {

		private string displayValue;

		public DisplayTextEventArgs(string value) {
			displayValue = string.Empty;
			displayValue = value;
		}

		public string DisplayValue {
			get {
				return displayValue;
			}
		}
	}
}
