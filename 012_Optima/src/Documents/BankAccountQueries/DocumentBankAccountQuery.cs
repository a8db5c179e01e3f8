/*
 * Looks up the bank account number tied to a document's payment form and returns it as display
 * text. GetBankAccountNumber asks GetValueFromAny for a T-SQL batch, runs it through the base
 * class's GetValueByQuery, and turns the first carriage return into a full line break. The batch
 * is built only for the object types "TRN" and "BZD"; any other type gives an empty string and no
 * query is run. The document id comes from the base class's DbId.
 */
using System.ComponentModel;
using System.Text;
using CDNBase;
using Services.ServiceOrderQueries;
using Optima.Common.Helpers;

namespace Documents.BankAccountQueries
{
    internal class DocumentBankAccountQuery : DataProviderBase
    {
        public DocumentBankAccountQuery(ILogin login, int id) : base(login, id)
        {
        }

        [Localizable(false)]
        public string GetBankAccountNumber(string objectTypeName)
        {
            // A zero id means there is no document, so no SQL is built or run.
            if (DbId == 0)
                return string.Empty;

            string value = GetValueFromAny(objectTypeName, DbId);
            // GetValueFromAny returns an empty string for an unsupported object type, and that
            // empty result is passed through instead of being queried.
            string retValue = value.IsNullOrEmpty() ? string.Empty : GetValueByQuery(value, false);
            // The batch separates two account lines with CHAR(13) only. The first bare CR is
            // swapped for Environment.NewLine, so "A\rB" becomes "A\r\nB" on Windows. Later CRs
            // are left as they are.
            int pntNL = retValue.IndexOf("\r", System.StringComparison.Ordinal);
            if (pntNL > -1)
            {
                retValue = retValue.Sub(0, pntNL) + System.Environment.NewLine + retValue.Substring(pntNL + 1);
            }
            return retValue;
        }

        [Localizable(false)]
        private string GetValueFromAny(string objectTypeName, int dbId)
        {
            StringBuilder sb = new StringBuilder();
            // The id is formatted into the SQL text as an integer. The system currency is the
            // first three characters of Fir_Wartosc in the cdn.Firma row numbered 3.
            sb.AppendFormat(" DECLARE @dokID INT, @fplID INT,  @walutaSys VARCHAR(3), @walutaDok VARCHAR(3), @rachNr NVARCHAR(255)\r\n                                  SET @walutaSys = ( SELECT TOP 1 SUBSTRING(Fir_Wartosc,1,3) FROM cdn.Firma WHERE Fir_Numer = 3 )\r\n                                  SET @dokID =  {0}", dbId);

            // The object type picks the header table that gives the document's currency and
            // payment form id.
            if (objectTypeName.EqualsIC("TRN"))
                sb.AppendLine(" SELECT @walutaDok = TrN_Waluta, @fplID = TrN_FPlId FROM cdn.TraNag WHERE TrN_TrNID = @dokID");
            else if (objectTypeName.EqualsIC("BZD"))
                sb.AppendLine(" SELECT @walutaDok = BzD_Waluta, @fplID = BZd_FPlId FROM cdn.BnkZdarzenia WHERE BZd_BZdID = @dokID");
            else
                return string.Empty;

            // If the document currency is empty or equals the system currency, the account is
            // taken from the payment form itself. Otherwise it comes from the per-currency
            // mapping, limited to accounts in the document currency. Both paths require Fpl_Typ =
            // 2. The ELSE block's BEGIN is closed only by the END appended further down.
            sb.AppendLine(@" IF @walutaDok = '' OR @walutaDok = @walutaSys 
                                BEGIN 
                                    SELECT  TOP 1 @rachNr = BrA_RachunekNr FROM cdn.BnkRachunki JOIN cdn.FormyPlatnosci ON FPl_BRaId = BRa_BRaID WHERE FPl_FPlId = @fplID AND Fpl_Typ = 2
                                END
                                ELSE
                                BEGIN
                                    SELECT TOP 1 @rachNr = BRa_RachunekNr FROM CDN.FormyPlatnWaluty 
                                                                          JOIN CDN.BnkRachunki    ON BrA_BraID = FPW_BraID  AND BrA_Waluta = @walutaDok
                                                                          JOIN cdn.FormyPlatnosci ON FPl_FPlId = FPW_FPlID 
                                    WHERE FPl_FPlId = @fplID AND Fpl_Typ = 2 ");

            if (objectTypeName.EqualsIC("TRN"))
            {
                // This is inside the foreign-currency branch. When TrN_VatDlaDokWal = 1 and a
                // system-currency account exists, the result becomes "SYS: acct" CHAR(13) "DOC:
                // acct", with each account prefixed by its currency code.
                sb.AppendLine(@" DECLARE @VatDlaDokWal INT, @walutaSysRachNr NVARCHAR(100) 
                                    SELECT TOP 1 @VatDlaDokWal = TrN_VatDlaDokWal FROM cdn.TraNag WHERE TrN_TrNID = @dokID
                                    IF @VatDlaDokWal = 1
                                    BEGIN
                                        SELECT  TOP 1 @walutaSysRachNr = BrA_RachunekNr FROM cdn.BnkRachunki JOIN cdn.FormyPlatnosci ON FPl_BRaId = BRa_BRaID WHERE FPl_FPlId = @fplID AND Fpl_Typ = 2
                                        IF @walutaSysRachNr IS NULL SET @walutaSysRachNr = ''
                                        IF @walutaSysRachNr <> ''
                                        BEGIN
                                            SET @walutaSysRachNr =  @walutaSys + ': ' + @walutaSysRachNr
                                            SET @rachNr =  @walutaDok + ': ' + @rachNr
                                            SET @rachNr =  @walutaSysRachNr + CHAR(13) + @rachNr
                                        END
                                    END");
            }

            // Closes the ELSE block opened above. Without it the batch does not parse.
            sb.AppendLine(" END");
            // This single scalar is the value the query returns.
            sb.AppendLine(" SELECT @rachNr");
            return sb.ToString();
        }
    }
}
