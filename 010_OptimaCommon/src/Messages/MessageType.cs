namespace Optima.Common.Messages
{
	/// <summary>
	/// None is 0, so an unset value shows no type.
	/// </summary>
	public enum MessageType
	{
		None = 0,
		Info = 1,
		Warning = 2,
		Error = 3,
		Question = 4,
		Information = 5,
		// Named by 014's callers with no number (MessageButtonsHelper gives each its own buttons): in order after Information.
		OperationalError = 6,
		FatalError = 7,
		Query = 8,
		Validation = 9,
		YesNo = 10,
		OKOnly = 11,
		InformationWithoutCancel = 12
	}
}
