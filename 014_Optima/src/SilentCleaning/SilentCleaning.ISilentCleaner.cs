/*
 * Contract with one method that cleans silently, given a read-only flag.
 */
using DevExpress.XtraEditors;

namespace SilentCleaning
{
    internal interface ISilentCleaner
    {
        void CleanSilently(bool isReadOnly);
    }
}
