/*
 * Reader row pairing a document number with a schema name, which it turns into a sentence for the
 * AI. RegisteredSchema() selects the success or failure wording. A null field is concatenated as
 * empty text.
 */
namespace Optima.Common.Logic.DataReaders.Ksiegowosc {
    using Optima.Common.Logic.AiAssistant;
    using Optima.Common.Logic.DataReaders;

    class RegisteredDocumentRow : ReaderRow {
    #region ReaderFields

        public string DocumentNumber { get; set; }

        public string DocumentSchemaName { get; set; }

    #endregion

        public override string DescriptionForAi() {
            if (RegisteredSchema()) {
                return "Zaksięgowano dokument " + DocumentNumber + " schematem " + DocumentSchemaName;
            } else {
                return "Nie udało się zaksiegować dokumentu " + DocumentNumber + " schematem " + DocumentSchemaName;
            }
        }
    }
}
