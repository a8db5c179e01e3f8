/*
 * Maps a procedure id to a type number; for example, 12 becomes 5000012.
 */
namespace Optima.Common.Logic.Helpers
{
	public static class OptimaObjectTypeHelper
	{
		public static int GetTypeForNonEditProc(ProcedureId procId)
		{
			return 5000000 + (int)procId;
		}
		
	}
}
