namespace Optima.Common.Helpers
{
	public partial class IdAndDate
	{
		/// <summary>Empty: Id 0 and no date (filled by an object initializer).</summary>
		public IdAndDate()
		{
		}
	}
}
