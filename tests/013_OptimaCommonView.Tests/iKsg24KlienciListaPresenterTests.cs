using System;
using Moq;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Log;
using Optima.Common.View.iKsg24;
using Optima.Common.View.Presenters.iKsg24;
using Xunit;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// The accounting office's client list (iKsiegowosc24) when the office server cannot be reached (here it never can:
    /// stubs/iKsiegowosc24Service refuses every call): the list is not loaded (the view then shows its notice instead of
    /// rows) and deleting a client's order ends in the program's message, not in the server's exception.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class iKsg24KlienciListaPresenterTests : IDisposable
    {
        private readonly ILogManager logManagerBefore = Optima.Common.Logic.OptimaContext.Instance.LogManager;

        public void Dispose() => Optima.Common.Logic.OptimaContext.Instance.LogManager = logManagerBefore;

        private static iKsg24KlienciListaPresenter Open(Mock<IiKsg24KlienciListaView> view)
        {
            var context = LoginPresenterTests.Context(null, loggedIn: true);
            // the wait window runs its action at once
            var waits = new Mock<ILogManager>();
            waits.Setup(w => w.StartOpenWait(It.IsAny<string>(), It.IsAny<Action>())).Callback<string, Action>((text, action) => action());
            context.LogManager = waits.Object;
            context.OptimaAccess.GlobalVariables.iKsiegowosc24Service =
                new iKsiegowosc24Service.iKsiegowosc24Service(false, "http://127.0.0.1:9/?gtw=token", "http://127.0.0.1:9/", null, true, true);
            return new iKsg24KlienciListaPresenter(view.Object);
        }

        [Fact]
        public void ListIsNotLoadedWhenTheOfficeServerRefuses()
        {
            var view = new Mock<IiKsg24KlienciListaView>();
            var presenter = Open(view);

            Assert.Null(presenter.LoadOfficeClients());
            view.Verify(v => v.CheckRestartService(), Times.Once());
        }

        [Fact]
        public void DeletingAnOrderTheServerRefusesGivesTheProgramsMessage()
        {
            var presenter = Open(new Mock<IiKsg24KlienciListaView>());
            var deleting = new iKsgListaRowDeletingStrategy(presenter.Context, log4net.LogManager.GetLogger(typeof(iKsg24KlienciListaPresenterTests)));

            var error = Assert.Throws<OptimaMessageException>(() => deleting.DeleteOfficeClientOrder(12, 34));
            Assert.Equal(35251, (int)error.MessageId);
        }
    }
}
