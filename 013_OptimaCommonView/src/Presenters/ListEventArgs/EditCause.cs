namespace Optima.Common.View.Presenters.ListEventArgs
{
	public enum EditCause
	{
		/// <summary>
		/// Other is 0, matching AddCause, but other numbers differ: DoubleClick is 2 here and 4 in
		/// AddCause.
		/// </summary>
		Other = 0,
		Button = 1,
		DoubleClick = 2,
		EnterKey = 3,
		ControlEnterKey = 4,
		ShiftEnterKey = 5,
		MenuItem = 6,
		ButtonWithShiftKey = 7,
		ShowHidden = 8,
		EditSerial = 9,
		InPlace = 10 // edit started in place in the grid (014's provider list edits with it)
	}
}
