/*
 * Event data holding two independent boolean flags; both start false, and handlers can read or
 * change each one through its get/set pair.
 */
namespace Events.FlagArgs {

	internal class FlagChangedEventArgs : System.EventArgs {
		private bool firstFlag;
		private bool secondFlag;

		internal bool GetFirstFlag()
		{
			return firstFlag;
		}

		internal void SetFirstFlag(bool value)
		{
			firstFlag = value;
		}

		internal bool GetSecondFlag()
		{
			return secondFlag;
		}

		internal void SetSecondFlag(bool value)
		{
			secondFlag = value;
		}

		public FlagChangedEventArgs() {
			firstFlag = false;
			secondFlag = false;
		}
	}

}
