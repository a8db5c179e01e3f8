/*
 * Reader row describing a VAT document as three strings: the counterparty name, the document
 * number and the amount. ColumnValues lists them in that order.
 */
namespace Optima.Common.Logic.AiAssistant.Commands.PostRps {
    using Optima.Common.Logic.AiAssistant;
    using Optima.Common.Logic.DataReaders;

    class VatDocumentRow : ReaderRow {
    #region ReaderFields

        public string kontrahent_nazwa { get; set; }
        public string numer_dokumentu { get; set; }
        public string kwota { get; set; }

    #endregion

        protected override object[] ColumnValues => new object[] { kontrahent_nazwa, numer_dokumentu, kwota };
    }
}
