/*
 * Reports the outcome of VAT posting as a Polish message naming the document number and schema.
 * IsEnabled decides whether the success or failure text is used.
 */
using Optima.Common.Logic.AiAssistant;
using AiAssistantParameters;

namespace VatRegistrationResults
{
    class VatRegistrationResult : FormattedCommandResult
    {
        private string schemeName;

        public string DocumentNumber { get; set; }

        public string GetSchemeName()
        {
            return schemeName;
        }

        public void SetSchemeName(string value)
        {
            schemeName = value;
        }

        public override string Validate()
        {
            if (IsEnabled())
            {
                // A null document number or schema name is concatenated as empty text rather than
                // causing an error.
                return "Zaksięgowano dokument "+ DocumentNumber + " schematem "+ GetSchemeName();
            }

            return "Nie udało się zaksiegować dokumentu " + DocumentNumber + " schematem " + GetSchemeName();
        }
    }
}
