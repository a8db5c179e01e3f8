/*
 * Exposes DoSynchro to COM under a fixed interface GUID, so changing the GUID or the signature
 * breaks existing COM callers.
 */
using System.Runtime.InteropServices;

namespace Optima.Common.View.FenvoVex.ePracownik
{
	[ComVisible(true)]
	[Guid("85AD684B-8B30-4A16-86DE-E68B90109E92")]
	public interface IEpracownikComHelper
	{
		int DoSynchro(bool fullMode);
	}
}
