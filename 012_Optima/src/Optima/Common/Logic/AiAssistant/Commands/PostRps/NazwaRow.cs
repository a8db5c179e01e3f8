/*
 * Reader row with a single Nazwa column, which is passed to the base class through ColumnValues.
 */
namespace Optima.Common.Logic.AiAssistant.Commands.PostRps {
    using Optima.Common.Logic.AiAssistant;
    using Optima.Common.Logic.DataReaders;

    class NazwaRow : ReaderRow {
    #region ReaderFields

        public string Nazwa { get; set; }

    #endregion

        protected override object[] ColumnValues => new object[] { Nazwa };
    }
}
