// Contract of Optima.Core (not in this repository) that DesktopAccountingOfficeInfoProvider implements: whether this
// installation is an accounting office.
namespace Optima.Core.Abstractions
{
    public interface IAccountingOfficeInfoProvider
    {
        bool IsAccountingOffice { get; }
    }
}
