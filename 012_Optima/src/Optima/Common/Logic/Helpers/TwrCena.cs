/*
 * Describes one item price entry: its number and name are fixed at construction, while currency,
 * value, rounding, offset and a four-decimal flag can be changed later. FromDataReader fills the
 * number, name, currency and value from TwC_ and DfC_ columns and derives the flag from the value.
 * Equality and hashing use only the number and name, so two entries that differ only in value or
 * currency compare equal.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Helpers
{
    [Localizable(false)]
    [DebuggerDisplay("Numer = {Numer}, Nazwa = {Nazwa} ")]
    public class TwrCena : IEquatable<TwrCena>

    {
        #region Private fields

        private readonly Int32 _twcNumer;
        private readonly String _nazwa;
        private String _symbolWaluty;
        private Decimal _wartosc;
        private Decimal _zaokraglenie;
        private Decimal _offset;
        /// <summary>
        /// Set by FromDataReader from the precision of Wartosc; assigning Wartosc later through its
        /// setter does not update it.
        /// </summary>
        private Boolean _cenaZCzteremaMiejscami;
        #endregion

        #region Public Properties

        public Int32 Numer
        {
            get { return _twcNumer; }
        }

        public String Nazwa
        {
            get { return _nazwa; }
        }

        public String SymbolWaluty
        {
            get { return _symbolWaluty; }
            set { _symbolWaluty = value; }
        }

        public Decimal Wartosc
        {
            get { return _wartosc; }
            set { _wartosc = value; }
        }

        public Decimal Zaokraglenie
        {
            get { return _zaokraglenie; }
            set { _zaokraglenie = value; }
        }

        public Decimal Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        public Boolean CenaZCzteremaMiejscami
        {
            get { return _cenaZCzteremaMiejscami; }
            set { _cenaZCzteremaMiejscami = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The currency goes through the SymbolWaluty setter; Wartosc, Zaokraglenie and Offset
        /// start at zero and the flag at false until set.
        /// </summary>
        public TwrCena(Int32 numer, String nazwa, String waluta)
        {
            this._twcNumer = numer;
            this._nazwa = nazwa;
            this.SymbolWaluty = waluta;
        }

        #endregion

        #region Inne Properties

        public Boolean IsEmpty
        {
            // Currency and value play no part here, so a zero-priced entry with a number and name
            // is not empty.
            get { return Numer == 0 || Nazwa.IsNullOrDBNullOrZero(); }
        }

        public Boolean IsNotEmpty
        {
            get { return !IsEmpty; }
        }

        #endregion

        #region Inne

        public static TwrCena FromDataReader(IDataReader reader)
        {
            if (reader == null)
                return null;
            // Zaokraglenie and Offset are not read from the reader and stay at zero.
            var twc = new TwrCena(reader.GetSafeInt32("TwC_TwCNumer"), reader.GetSafeString("DfC_Nazwa"), reader.GetSafeString("TwC_Waluta"))
            {
                Wartosc = reader.GetSafeDecimal("TwC_Wartosc")
            };
            // True when the value has a significant third or fourth decimal: 12.3456 gives true,
            // 12.34 gives false.
            twc.CenaZCzteremaMiejscami = Math.Round(twc.Wartosc, 2) != Math.Round(twc.Wartosc, 4);
            return twc;
        }
       
        #endregion

        #region Equals

        public bool Equals(TwrCena other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // The static string.Equals compares ordinally and case-sensitively, and two null names
            // count as equal.
            return Numer == other.Numer && string.Equals(Nazwa, other.Nazwa);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as TwrCena);
        }

        public override int GetHashCode()
        {
            // A null name contributes 0, so an entry with number 3 and no name hashes to 3*521 =
            // 1563.
            return Numer*521 ^ (Nazwa != null ? Nazwa.GetHashCode() : 0);
        }

        public static bool operator ==(TwrCena left, TwrCena right)
        {
            // Object.Equals returns true for two nulls and false when only one is null, and
            // otherwise calls the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=(TwrCena left, TwrCena right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
