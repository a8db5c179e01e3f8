namespace Optima.Common.ProcedureIds
{
	/// <summary>
	/// Short names of the procedures the AI assistant's HR commands check (licence and operator
	/// permission), grouped by area as the commands name them.
	/// </summary>
	internal static class Shortcuts
	{
		internal static class HumanResource
		{
			public const ProcedureId WorkerAllowance_Insert = ProcedureId.HumanResourceWorkerAllowanceInsert;
			public const ProcedureId LeaveRecord_Insert = ProcedureId.HumanResourceLeaveRecordInsert;
			public const ProcedureId AccountingRecord_Insert = ProcedureId.HumanResourceAccountingRecordInsert;
		}
	}
}
