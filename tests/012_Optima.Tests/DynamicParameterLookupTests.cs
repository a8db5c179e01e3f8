using System.Collections.Generic;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// A dynamic parameter's lookup "(module|PROCEDURE(p1,p2,p3))" runs through the list CallRegistry holds for the
    /// procedure (the screens' lookups): the window's call manager gets the list, the choice comes back as ID/Code; an
    /// unknown procedure falls back to a plain list, which refuses to open without a table.
    /// </summary>
    public class DynamicParameterLookupTests
    {
        private sealed class Manager : ICallManager
        {
            public readonly List<CallLookupList> Inited = new List<CallLookupList>();
            public void Init(CallLookupList callLookup) { Inited.Add(callLookup); }
            public void PerformLookup(CallLookupList callLookup) { }
            public void Init(CallView callView) { }
            public void CallView(CallView callView) { }
            public void Dispose() { }
        }

        private sealed class ChosenList : CallLookupList
        {
            public string[] InitArgs;
            public ChosenList(string p1, string p2, string p3) : base(p1, p2, p3) { }
            public override void Init(params string[] paramList) { InitArgs = paramList; }
            public override bool ActionSelectItem(string code, int id)
            {
                Code = "KNT-" + Param1;
                ID = 42;
                return true;
            }
        }

        [Fact]
        public void RegisteredProcedureListChoosesAndUnknownOneRefuses()
        {
            ChosenList created = null;
            CallRegistry.Instance.RegisterCallLookup("TESTS012LOOKUP", (a, b, c) => created = new ChosenList(a, b, c));

            var lookup = new DynamicParameterLookup("(OP_LIST|tests012lookup(ABC,'x,y',1))");
            var manager = new Manager();
            lookup.AttatchManager(manager);

            Assert.Same(created, Assert.Single(manager.Inited));
            Assert.Equal(new[] { "OP_LIST" }, created.InitArgs);
            Assert.Equal("'x,y'", created.Param2);
            Assert.True(lookup.ActionSelectItem(lookup.Code, lookup.ID));
            Assert.Equal(42, lookup.ID);
            Assert.Equal("KNT-ABC", lookup.Code);

            var unknown = new DynamicParameterLookup("(OP_LIST|NOSUCHLOOKUP())");
            unknown.AttatchManager(manager);
            Assert.False(unknown.ActionSelectItem(string.Empty, 0));
            Assert.Equal(0, unknown.ID);
        }
    }
}
