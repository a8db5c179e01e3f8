/*
 * Records what triggered adding a list item; Unknown shares value 0 with Other, so Enum.ToString
 * on 0 may give either name.
 */
namespace Optima.Common.View.Presenters.ListEventArgs
{
	public enum AddCause
	{
		Other = 0,
		Button = 1,
		InsertKey = 2,
		MenuItem = 3,
		DoubleClick = 4,
		EnterKey = 5,
		InsertShiftKey = 6,
		AddSerial = 7,
		ButtonWithShiftKey = 8,
		Unknown = Other // the name 014's CauseMapper uses
	}
}
