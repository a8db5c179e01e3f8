using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using Optima.Common.ViewResources;

namespace Optima.Common.DataAccess.Main
{
    /// <summary>
    /// Definiuje klucz dla klasy GenRapFOListaDataProvider (tylko odczyt)
    /// </summary>
    public class GenRapFOKey
    {
        /// <summary>
        /// Typ przetwarzania
        /// </summary>
        public int FIL_ProcID { get; }


        /// <summary>
        /// Identyfikator operatora (0 - oznacza dane wspólne)
        /// </summary>
        public int FIL_ListaID { get; }


        /// <summary>
        /// Kolejny numer zestawu parametrów dla adnotacji FO
        /// </summary>
        public int FIL_Lp { get; }

        
        /// <summary>
        /// Typ dokumentu źródłowego
        /// </summary>
        public int FIL_StaTyp { get; }


        /// <summary>
        /// Firma dokumentu źródłowego
        /// </summary>
        public int FIL_StaFirma { get; }


        /// <summary>
        /// Numer dokumentu źródłowego
        /// </summary>
        public int FIL_StaNumer { get; }


        /// <summary>
        /// Lp and StaTyp are taken from short columns in ProcessRow and widened to int here.
        /// </summary>
        public GenRapFOKey(int filProcId, int filListaId, int filLp, int filStaTyp, int filStaFirma, int filStaNumer)
        {
            FIL_ProcID = filProcId;
            FIL_ListaID = filListaId;
            FIL_Lp = filLp;
            FIL_StaTyp = filStaTyp;
            FIL_StaFirma = filStaFirma;
            FIL_StaNumer = filStaNumer;
        }


        public override bool Equals(object obj)
        {
            GenRapFOKey objStaKey = obj as GenRapFOKey;
            if (objStaKey == null)
            {
                return false;
            }
            else
            {
                return (objStaKey.FIL_ListaID == this.FIL_ListaID) &&
                    (objStaKey.FIL_Lp == this.FIL_Lp) &&
                    (objStaKey.FIL_ProcID == this.FIL_ProcID) &&
                    (objStaKey.FIL_StaFirma == this.FIL_StaFirma) &&
                    (objStaKey.FIL_StaNumer == this.FIL_StaNumer) &&
                    (objStaKey.FIL_StaTyp == this.FIL_StaTyp);
            }
        }


        public override int GetHashCode()
        {
            // Each field is mixed in with the multiplier 431 and XOR; int overflow wraps without
            // error because the project is not shown using checked arithmetic.
            return (((((this.FIL_ProcID * 431 ^ this.FIL_ListaID) * 431 ^ this.FIL_Lp) * 431 ^ this.FIL_StaTyp) * 431 ^
                        this.FIL_StaFirma) * 431 ^ this.FIL_StaNumer);
        }


    }


    /// <summary>
    /// Definiuje sposób pobierania rekordów z tabeli definicji filtrów raportów system, dla potrzeb modułu adnotacji do sum kontrolnych JPK
    /// </summary>
    public class GenRapFOListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Tworzy obiekt klasy GenRapFOListaDataProvider
        /// </summary>
        /// <param name="dataContext">Dostawca danych</param>
        public GenRapFOListaDataProvider(IDataContext dataContext) : base(dataContext, true)
        {
            // The table has no single key; the six fields are combined into a GenRapFOKey object
            // per row.
            KeyFields = new[] {
                "FIL_ProcID",
                "FIL_ListaID",
                "FIL_Lp",
                "FIL_StaTyp",
                "FIL_StaFirma",
                "FIL_StaNumer",
                };

            AddFields("FIL_Nazwa", "FIL_FiltrSym");

            // pobranie symbolu operatora
            AddExpression("(SELECT Ope_Kod From CDN.Operatorzy " + 
                           "WHERE CDN.Operatorzy.Ope_OpeId = FIL_ListaID)", "sOperatorKod");
            // sOperator is computed per row in ProcessRow from FIL_ListaID and sOperatorKod.
            DeclareCustomFields("sOperator");

            // Without this, ProcessRow would not run and GenRapFOKey and sOperator would stay
            // empty.
            EnableRowProcessing = true;
        }

        /// <summary>
        /// Dodaje do istniejącej struktury danych wyliczane (w C#) na podstawie innych - kolumny z listy requiredFields.
        /// </summary>
        /// <param name="table">Struktura danych, do której zostaną dodane nowe kolumny.</param>
        /// <param name="requiredFields">Wymagane kolumny.</param>
        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            // sztuczne klucze dla tabeli FIL - złożenie z 6-ciu pól - dla prostoty w metodzie GetRowKey i SetKeyFilters
            table.Columns.AddIfNotContains("GenRapFOKey", typeof(GenRapFOKey));

            if (requiredFields.Contains("sOperator"))
            {
                table.Columns.AddIfNotContains("sOperator", typeof(string));
                table.Columns.AddIfNotContains("sOperatorKod", typeof(string));
            }
        }

        /// <summary>
        /// Wypełnia oznaczony mianem custom kolumnę po uprzednim pobraniu danych.
        /// </summary>
        /// <param name="args">Parametry wywołania.</param>
        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);
            if (args.RequiredFields.Contains("sOperator"))
            {
                // NULL shows the "none" text, 0 means shared data and shows the "all" value, any
                // other id shows the operator code.
                if (args.Row["FIL_ListaID"].IsNullOrDBNull())
                {
                    args.Row["sOperator"] = CommonResources.Brak;
                }
                else if ((int)args.Row["FIL_ListaID"] == 0)
                {
                    args.Row["sOperator"] = AllItem.GetAllItemValue(AllItem.AllItemGenders.Masculine, true);
                }
                else
                {
                    args.Row["sOperator"] = args.Row["sOperatorKod"];
                }
            }
            // The casts must match the column types: Lp and StaTyp are short, the rest int; a NULL
            // in any of these fields throws.
            args.Row["GenRapFOKey"] = new GenRapFOKey((int)args.Row["FIL_ProcID"],
                (int)args.Row["FIL_ListaID"],
                (short)args.Row["FIL_Lp"],
                (short)args.Row["FIL_StaTyp"],
                (int)args.Row["FIL_StaFirma"],
                (int)args.Row["FIL_StaNumer"]);
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            if (fields.Contains("sOperator"))
            {
                // sOperator is built from sOperatorKod, so the code must be loaded too.
                fields.Add("sOperatorKod");
            }
        }

        /// <summary>
        /// Pobiera filtr zawierający ustawienie dla podanej wartości klucza głównego.
        /// </summary>
        /// <param name="value">Wartość klucza głównego.</param>
        /// <returns>Filtr.</returns>
        protected override IFilterBuilder CreateKeyFilter(object value)
        {
            GenRapFOKey key = (GenRapFOKey)value;

            return DataContext.Where.Equals("FIL_ListaID", key.FIL_ListaID)
                            .And.Equals("FIL_Lp", key.FIL_Lp)
                            .And.Equals("FIL_ProcID", key.FIL_ProcID)
                            .And.Equals("FIL_StaFirma", key.FIL_StaFirma)
                            .And.Equals("FIL_StaNumer", key.FIL_StaNumer)
                            .And.Equals("FIL_StaTyp", key.FIL_StaTyp);
        }

        /// <summary>
        /// Pobiera wartość klucza głównego wiersza.
        /// </summary>
        /// <param name="row">Wiersz danych.</param>
        /// <returns>Wartość klucza głównego.</returns>
        public override object GetRowKey(DataRow row)
        {
            return row["GenRapFOKey"];
        }

        protected override string From { get { return "CDN.Filtry A"; } }

        /// <summary>
        /// Zawsze zwraca błędne dane (klasa do odczytu i definiowania filtrów w kartotece)
        /// </summary>
        protected override string MandatoryFilter
        {
            get
            {
                // This filter makes the list always come back empty; rows are only read through
                // key filters and definitions.
                return "FIL_ProcID=-1";
            }
        }
    }
}
