/*
 * Copies the current row of an ADO recordset, read from its SKN_ fields, into a read-only item for
 * lookups. A null recordset gives a placeholder with ID 0, an angle-bracketed resource text as
 * Symbol, and empty text fields.
 */
using System;
using ADODB;
using Optima.Common.View.Properties;
using Optima.Common.View.Presenters.Lookups;

namespace Optima.Common.View.Presenters.Lookups
{
    public class SchematItem
    {
        public SchematItem(Recordset ARecordset)
        {
            _symbol = "";
            _nazwa = "";
            _uwagi = "";
            _dziennik = "";
            if (ARecordset != null)
            {
                // The field's text must parse as an Int32, or int.Parse throws. The string fields
                // use the value's ToString, so each holds the column's text form.
                _id = int.Parse(ARecordset.Fields["SKN_SKNID"].Value.ToString());
                _symbol = ARecordset.Fields["SKN_Symbol"].Value.ToString();
                _nazwa = ARecordset.Fields["SKN_Nazwa"].Value.ToString();
                _uwagi = ARecordset.Fields["SKN_Uwagi"].Value.ToString();
                _dziennik = ARecordset.Fields["SKN_Dziennik"].Value.ToString();
            }
            else
            {
                this._id = 0;
                // The angle brackets set this placeholder apart from real symbols in the lookup
                // list.
                _symbol = "<" + Optima.Common.View.Properties.Resources.Brak + ">";
                _nazwa = "";
                _uwagi = "";
                _dziennik = "";
            }
        }

        int _id;
        string _symbol;
        string _nazwa;
        string _uwagi;
        string _dziennik;

        public int ID
        {
            get { return _id; }
        }

        public Int64? DziennikID
        {
            get { return (Int64?)0; }
        }

        public string Dziennik
        {
            get { return _dziennik; }
        }

        public string Symbol
        {
            get { return _symbol; }
        }

        public string Nazwa
        {
            get { return _nazwa; }
        }

        public string Uwagi
        {
            get { return _uwagi; }
        }
    }
}
