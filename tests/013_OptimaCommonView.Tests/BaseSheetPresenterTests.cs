using Moq;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Xunit;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// The database wizards' server check (BaseSheetPresenter.CheckServerFirm -> SqlServerChecker) really connects:
    /// a server where nothing listens is refused quietly when no error is to be shown, with the reason kept.
    /// </summary>
    public class BaseSheetPresenterTests
    {
        [Fact]
        public void ServerThatDoesNotAnswerIsRefused()
        {
            var presenter = new BaseSheetPresenter(new Mock<IBaseSheet>().Object);
            presenter.DataBaseServer = "localhost,1";
            presenter.SAOperator = false;
            presenter.User = "optima";
            presenter.Password = "x";

            Assert.False(presenter.CheckServerFirm(false));
            Assert.False(string.IsNullOrEmpty(presenter.ErrorMessage));
        }
    }
}
