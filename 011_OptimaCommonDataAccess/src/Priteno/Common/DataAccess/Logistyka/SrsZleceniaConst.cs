/*
 * Holds the table, prefix and key names of cdn.SrsZlecenia as constants.
 */
namespace Optima.Common.DataAccess.Logistyka
{
	public class SrsZleceniaConst
	{
		#region Constanty

		public const string TableName = "cdn.SrsZlecenia";
		public const string TablePrefix = "SrZ";
		public const string KeyField = "SrZ_SrZId";
		#endregion

		/// <summary>
		/// Builds a key condition; for example, 5 gives SrZ_SrZId=5.
		/// </summary>
		public static string SetKeyField(int id)
		{
			return string.Format("{0}={1}", KeyField, id);
		}
	}
}
