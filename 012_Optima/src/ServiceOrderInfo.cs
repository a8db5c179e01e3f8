/*
 * Reads details of one service order by its id through SQL: the name of the linked device and the
 * gross amount as formatted text. An id of 0 gives empty strings without querying.
 */
using System;

internal class ServiceOrderInfo : SingleRecordBase
{
    public ServiceOrderInfo(CDNBase.ILogin login, int numererId) : base(login, numererId)
    { }

    public string DeviceName()
    {
        if (this._Id == 0) return "";

        string sql = String.Format("SELECT TOP 1 SrU_Nazwa FROM cdn.SrsUrzadzenia WHERE SrU_SrUId IN (SELECT TOP 1 SrZ_SruId FROM cdn.SrsZlecenia WHERE SrZ_SrZId = {0})", this._Id);
        return GetStringValue(sql, false);
    }

    public string GrossAmountText()
    {
        if (this._Id == 0) return "";

        string sql = String.Format("SELECT TOP 1 SrZ_WartoscBruttoDoFA FROM cdn.SrsZlecenia WHERE SrZ_SrZId = {0}", this._Id);
        string kwota = GetStringValue(sql, false);

        decimal d = 0;
        Decimal.TryParse(kwota, out d);

        // An empty or unparseable amount stays 0. "n2" formats with two decimals and group
        // separators in the current culture.
        return d.ToString("n2");
    }
}
