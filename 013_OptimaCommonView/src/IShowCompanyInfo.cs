/*
 * Declares a single action that shows the company information view.
 */
namespace Optima.Common.View
{
    public interface IShowCompanyInfo
    {
        void ShowCompanyInfoView();
    }
}
