
/*
 * Lists VAT declarations from CDN.DeklNag with three CDN.DeklElem values, B, C and D, joined on
 * DkE_Numer. The constructor exposes B and C as columns and derives Wersja from them. The
 * overrides replace the e-declaration status, correction and status expressions with versions that
 * branch on DkN_TypDeklar 1, 402 and 403. TypDeklaracji chooses what MandatoryFilter returns, and
 * its setter calls OnTypDeklaracjiChanged. UpdateSchema raises the schema-changed notification.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    public class VAT7ListaDataProvider : DeklaracjeCommonDataProvider
    {
        /// <summary>
        /// Protected so that subclasses can read it; the constructor sets it to 1.
        /// </summary>
        protected int typDeklaracji;

        public VAT7ListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            typDeklaracji = 1;
            // For DkN_Wersja of 10 or more, B decides: 0 keeps the version, 1 subtracts 9 and 2
            // subtracts 6. Any other B value, or NULL, gives NULL because that inner CASE has no
            // ELSE. Below 10, a C value of 2 subtracts 6 and anything else keeps the version.
            // Examples: version 12 with B 1 gives 3, and version 8 with C 2 gives 2.
            var wersjaExp = string.Format(@"
                CASE WHEN DkN_Wersja >= {0} THEN
                    CASE B.DkE_WartoscL
                        WHEN 0 THEN DkN_Wersja
                        WHEN 1 THEN DkN_Wersja - 9
                        WHEN 2 THEN DkN_Wersja - 6
                    END
                ELSE
                    CASE C.DkE_WartoscL
                        WHEN 2 THEN DkN_Wersja - 6
                        ELSE DkN_Wersja
                    END
                END", 10);
            AddExpression("C.DkE_WartoscL", "C");
            AddExpression("B.DkE_WartoscL", "B");
            AddExpression(wersjaExp, "Wersja");
        }

        protected override void AddExpressionStatusEDeklaracji()
        {
            // Types 1 and 403 take CDN.StatusEDeklaracji, type 402 gets the fixed text 'nie
            // dotyczy', and any other type yields NULL.
            string expression = @"case DkN_TypDeklar when 1 then CDN.StatusEDeklaracji(DkN_DkNID) when 402 then 'nie dotyczy' when 403 then CDN.StatusEDeklaracji(DkN_DkNID) END";
            AddExpression(expression, ("StatusEDeklaracji"));
        }

        protected override void AddExpressionKorekta()
        {
            // DkN_Numer 0 gives '' for type 1, 'Z' for type 402 and 'S' for type 403. A nonzero
            // number is appended as text, e.g. type 402 with number 2 gives 'Z2'. Any other type
            // yields NULL.
            string expression = @"case DkN_Finalna when 0 then  " +
                "case DkN_TypDeklar when 1 then (CASE DkN_Numer WHEN 0 THEN '' ELSE CAST(DkN_Numer AS VARCHAR(3)) END) " +
                "when 402 then (CASE DkN_Numer WHEN 0 THEN 'Z' ELSE 'Z'+CAST(DkN_Numer AS VARCHAR(3)) END) " +
                "when 403 then (CASE DkN_Numer WHEN 0 THEN 'S' ELSE 'S'+CAST(DkN_Numer AS VARCHAR(3)) END) END " +
                "else " +
                " case DkN_TypDeklar when 1 then (CASE DkN_Numer WHEN 0 THEN '' ELSE CAST(DkN_Numer AS VARCHAR(3)) END) " +
                "when 402 then (CASE DkN_Numer WHEN 0 THEN 'Z' ELSE 'Z'+CAST(DkN_Numer AS VARCHAR(3)) END) " +
                "when 403 then (CASE DkN_Numer WHEN 0 THEN 'S' ELSE 'S'+CAST(DkN_Numer AS VARCHAR(3)) END) END end";
            AddExpression(expression, ("Korekta"));
        }

        /// <summary>
        /// Type 1 shows Obliczona when unlocked and Zamknięta when locked. Other types also show
        /// Obliczona when unlocked. When locked, a nonzero CDN.VATZD_JestZapisKorekcyjny result
        /// adds '/' and the Korekta text after Zamknięta.
        /// </summary>
        protected override void AddExpressionStatus()
        {
            string expression = "case DkN_TypDeklar";
            expression += string.Format(@" when 1 then (CASE DkN_Zablokowana WHEN 0 THEN '{0}' ELSE '{1}' END)", Properties.Resources.Obliczona, Properties.Resources.Zamknięta);
            expression += string.Format(@" else (CASE DkN_Zablokowana WHEN 0 THEN '{0}' ELSE " +
                @" (case CDN.VATZD_JestZapisKorekcyjny(DkN_DkNId) when 0 then '{1}'" +
                @" else '{1}/{2}' END) END)", Properties.Resources.Obliczona, Properties.Resources.Zamknięta, Properties.Resources.Korekta);
            expression += @" END";
            this.AddExpression(expression, ("Status"));
        }

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.DeklElem AS B ON B.DkE_DkNID = A.DkN_DkNID AND B.DkE_Numer=10000 LEFT OUTER JOIN CDN.DeklElem AS C ON C.DkE_DkNID = A.DkN_DkNID AND C.DkE_Numer=10005 " +
                                                                "LEFT OUTER JOIN CDN.DeklElem AS D ON D.DkE_DkNID = A.DkN_DkNID AND D.DkE_Numer=1 ";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                // Types 402 and 403 are listed together, whichever of the two is set, and without
                // the version limit. Any other type gets only its own rows with DkN_Wersja below
                // 21, e.g. the default 1 gives "DkN_Wersja < 21 and DkN_TypDeklar = 1".
                if (typDeklaracji == 402 || typDeklaracji == 403)
                {
                    return "DkN_TypDeklar in (402, 403)";
                }
                return "DkN_Wersja < 21 and DkN_TypDeklar = " + typDeklaracji;
            }
        }

        public int TypDeklaracji
        {
            get { return typDeklaracji; }
            // The value is stored before OnTypDeklaracjiChanged runs, so an override already sees
            // the new type.
            set
            {
                typDeklaracji = value;
                OnTypDeklaracjiChanged();
            }
        }

        /// <summary>
        /// Empty here; a subclass can override it to react after typDeklaracji has changed.
        /// </summary>
        protected virtual void OnTypDeklaracjiChanged()
        {
        }

        public void UpdateSchema()
        {
            this.RaiseSchemaChanged(true);
        }
    }
}
