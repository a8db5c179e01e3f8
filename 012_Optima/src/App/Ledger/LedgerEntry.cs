/*
 * Stores one ledger record's fields and picks the number to show for it. Some values are public
 * properties and others are Get/Set method pairs, and both only read and write private members
 * without checks. ResolveNumber reads the display number and reference through those accessors, so
 * their setters must run first or it falls back to Id.
 */
using Optima.Base.Abstractions;

namespace App.Ledger
{
    class LedgerEntry
    {
        /// <summary>
        /// Each backing member is itself a private auto-property, and the public wrapper only
        /// passes the value through.
        /// </summary>
        private int id { get; set; }
        public int Id
        {
            get {return id;}
            set {id = value;}
        }
        private short typ { get; set; }
        public short Typ
        {
            get {return typ;}
            set {typ = value;}
        }
        private string waluta { get; set; }
        public string Waluta
        {
            get {return waluta;}
            set {waluta = value;}
        }
        private string name { get; set; }
        /// <summary>
        /// Name, series, reference, display number and note are reached only through method pairs
        /// like this one, not through properties.
        /// </summary>
        public string GetName()
        {
            return name;
        }
        public void SetName(string value)
        {
            name = value;
        }
        private string series { get; set; }
        public string GetSeries()
        {
            return series;
        }
        public void SetSeries(string value)
        {
            series = value;
        }
        private string reference { get; set; }
        public string GetReference()
        {
            return reference;
        }
        public void SetReference(string value)
        {
            reference = value;
        }
        private string displayNumber { get; set; }
        public string GetDisplayNumber()
        {
            return displayNumber;
        }
        public void SetDisplayNumber(string value)
        {
            displayNumber = value;
        }
        private string opis { get; set; }
        public string Opis
        {
            get {return opis;}
            set {opis = value;}
        }
        private int katId { get; set; }
        public int KatId
        {
            get {return katId;}
            set {katId = value;}
        }
        private int vaNId { get; set; }
        public int VaNId
        {
            get {return vaNId;}
            set {vaNId = value;}
        }
        private int trNId { get; set; }
        public int TrNId
        {
            get {return trNId;}
            set {trNId = value;}
        }
        private string note { get; set; }
        public string GetNote()
        {
            return note;
        }
        public void SetNote(string value)
        {
            note = value;
        }
        /// <summary>
        /// Returns the first non-empty value among the display number, the reference and Id, with
        /// null and "" both counting as empty. For example, if the display number is "" and the
        /// reference is "R-7", it returns "R-7". If both are null and Id is 42, it returns "42".
        /// </summary>
        public string ResolveNumber()
        {
            if (string.IsNullOrEmpty(GetDisplayNumber()))
            {
                if (string.IsNullOrEmpty(GetReference()))
                {
                    // Id.ToString() always gives text, so the result is never null or empty; an
                    // unset Id gives "0".
                    return Id.ToString();
                }
                else
                {
                    return GetReference();
                }
            }
            else
            {
                return GetDisplayNumber();
            }
        }
    }
}
