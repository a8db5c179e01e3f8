/*
 * COM-visible interface with two calls keyed by server name and database name, and a read-only
 * bool flag.
 */
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.IBard24.Backup
{
    [Guid("93100F47-C34C-4599-90CC-9E724C4C467A")]
    [ComVisible(true)]
    public interface IBackupIBard
    {
        void WlaczDomyslnyHarmonogram(string nazwaSerwera, string nazwaBazy);
        void WylaczAutomatycznaKopie(string nazwaSerwera, string nazwaBazy);
        bool WlaczajDlaNowychFirm { get; }
    }
}
