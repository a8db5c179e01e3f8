/*
 * Six read-write flags letting a view turn off adding, serial adding, editing, preview, deleting
 * and cloning.
 */
namespace Optima.Common.View
{
    public interface IModificationDisable
    {
        bool AddingDisabled { get; set; }

        bool AddingSerialDisabled { get; set; }

        bool EditingDisabled { get; set; }

        bool PreviewDisabled { get; set; }

        bool DeletingDisabled { get; set; }

        bool CloningDisabled { get; set; }
    }
}
