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
		Information = 5
	}
}
