/*
 * Checks the SQL fragments and numbers that list definition classes supply: key field, FROM clause
 * with its joins, mandatory WHERE filter, procedure id and list id. The tests join the fragments
 * into a query and match pieces of its text. One test reflects over the assembly to build every
 * concrete list and checks that each has a defined, distinct procedure number and non-empty key
 * and FROM parts.
 */
using System;
using System.Linq;
using Optima.Base.Abstractions.ListDefinitions;
using Optima.Common;
using Optima.Common.ListDefinitions;
using Optima.Common.ListDefinitions.Handel;
using Optima.Common.ListDefinitions.Ksiegowosc;
using Xunit;

namespace OptimaCommonListDefinitions.Tests
{
    public class ListDefinitionTests
    {
        [Fact]
        public void InvoiceListGivesItsQueryPartsAndProcedure()
        {
            IListDefinition list = new FaListDefinition();

            // The keywords are added here between the fragments, so the checks below also show
            // that no fragment brings its own SELECT, FROM or WHERE.
            string sql = "SELECT " + list.GetKeyField() + " FROM " + list.GetFrom() + " WHERE " + list.GetMandatoryFilter();

            Assert.StartsWith("SELECT TrN_TrNID FROM CDN.TraNag A", sql);
            Assert.Contains("LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId", sql);
            Assert.EndsWith("WHERE TrN_TypDokumentu = 302", sql);
            // The providers look the list up under the grid's procedure number.
            Assert.Equal((int)ProcedureId.FakturyListaGridview, list.GetProcedureId());
            Assert.Equal(1, list.GetListId());
        }

        [Fact]
        public void FixedAssetListTakesPeopleAndPlacesValidToday()
        {
            IListDefinition list = new SrTListDefinition();
            // Today's date as yyyy-MM-dd inside a style 120 Convert, built at run time so the
            // expected FROM text matches on any day.
            string today = string.Format("Convert(DATETIME,'{0:yyyy-MM-dd}',120)", DateTime.Today);

            string from = list.GetFrom();

            Assert.StartsWith("CDN.Trwale A ", from);
            // IsNull fills an open start or end of the validity period with fixed far dates, so a
            // record with no limits still counts as valid today.
            Assert.Contains("AND " + today + " BETWEEN IsNull(O.SrOO_DataOd, Convert(DATETIME,'1900-01-02',120)) AND IsNull(O.SrOO_DataDo, Convert(DATETIME,'2100-12-30',120))", from);
            Assert.Contains("AND " + today + " BETWEEN IsNull(M.SrMU_DataOd,", from);
            // The filter is empty rather than null when a list has no mandatory condition.
            Assert.Equal(string.Empty, list.GetMandatoryFilter());
        }

        [Fact]
        public void EntryListLimitsToAPeriodOnlyWhenGiven()
        {
            // Period 0 means no period, so only the type condition is given; 5 appends the period
            // id.
            Assert.Equal("DeN_Typ=2", new DeNListDefinition(0).GetMandatoryFilter());
            Assert.Equal("DeN_Typ=2 AND DeN_OObId=5", new DeNListDefinition(5).GetMandatoryFilter());
        }

        [Fact]
        public void EveryListHasItsOwnKnownProcedure()
        {
            // Takes every concrete subclass of ListDefinitionBase in its assembly. Types without a
            // parameterless constructor are created with the argument 0, as the period-taking list
            // is, where 0 means no period.
            var lists = typeof(ListDefinitionBase).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(ListDefinitionBase).IsAssignableFrom(t))
                .Select(t => (IListDefinition)(t.GetConstructor(Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t)
                    : Activator.CreateInstance(t, 0)))
                .ToList();

            // The count is fixed, so adding or removing a list class fails here until this number
            // changes.
            Assert.Equal(31, lists.Count);
            Assert.All(lists, l => Assert.True(Enum.IsDefined(typeof(ProcedureId), l.GetProcedureId()), l.GetType().Name));
            Assert.All(lists, l => Assert.False(string.IsNullOrEmpty(l.GetKeyField()) || string.IsNullOrEmpty(l.GetFrom()), l.GetType().Name));
            // Equal counts mean no two lists share a procedure number.
            Assert.Equal(lists.Count, lists.Select(l => l.GetProcedureId()).Distinct().Count());
        }
    }
}
