using Optima.Common.DataAccess;

namespace Optima.Common.View
{
    /// <summary>
    /// Określa właściwości kontrolki wyboru adresu email podmiotu
    /// </summary>
    public interface IPodmiotEmailDropDownView
    {
        /// <summary>
        /// Fills the drop-down using the given data context.
        /// </summary>
        void InitializeDropDown(IDataContext dataContext);
    }
}
