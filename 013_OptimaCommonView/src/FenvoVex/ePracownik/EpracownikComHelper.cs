/*
 * Exposes an ePracownik synchronization entry point to COM clients: DoSynchro returns 0 when the
 * synchronizer is inactive, and otherwise runs the Company job and then the CooperateCompany job,
 * weighting their results.
 */
using System.Runtime.InteropServices;
using Optima.Common.Enums;

namespace Optima.Common.View.FenvoVex.ePracownik
{
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("CDN.EpracownikComHelper")]
    [Guid("4257D1D0-F0A4-4550-9F7D-14AEBF14767D")]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(IEpracownikComHelper))]
	public class EpracownikComHelper : IEpracownikComHelper
	{
		public int DoSynchro(bool fullMode)
		{
			var sync = new EPracownikSynchro(Logic.OptimaContext.Instance, null);
            if (!sync.IsActive())
            {
                return 0;
            }
			int ret1 = sync.DoSynchronization(OptimaJobType.Company, fullMode);
			int ret2 = sync.DoSynchronization(OptimaJobType.CooperateCompany, fullMode);
			// The two results are combined with weights 2 and 4; for example, ret1 1 and ret2 1
			// give 6.
			return 2 * ret1 + 4 * ret2;
		}
	}
}
