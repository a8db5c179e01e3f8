/*
 * Event data holding an object value and a primary marker, both fixed once the constructor runs.
 */
namespace Events.ValueArgs {

	internal class ValueChangedEventArgs : System.EventArgs {
		private readonly object value_;
		private readonly bool isPrimary;
		/// <summary>
		/// This is the only mutable field: it starts true, and SetActive lets a receiver change it.
		/// </summary>
		private bool active;

		internal ValueChangedEventArgs(object value,bool primary) {
			value_ = null;
			isPrimary = false;
			active = true;
			value_ = value;
			isPrimary = primary;
		}

		internal bool GetActive() {
			return active;
		}

		internal void SetActive(bool value) {
			active = value;
		}

		internal object Value {
			get {
				return value_;
			}
		}

		internal bool GetIsPrimary() {
			return isPrimary;
		}
	}

}
