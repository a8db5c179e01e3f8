/*
 * Runs accounting statement calculations through the CDN.ZestWyliczanie object, each time in a
 * session of its own. Przelicz and PrzeliczOkres set the statement id, calculate, and save the
 * session only when results are to be kept. GetNumerWartoscDictionary turns the recordset from
 * PrzeliczOkres into a value for each top-level position number.
 */
using ADODB;

using CDNBase;
using CDNSchematy;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Optima.Common.Logic.ZestawieniaSchematy
{
    public class ZestawieniaKsiegowe
    {
        public void Przelicz(int IdZestawienia, int TypZestawienia, bool ZapiszWyniki = true)
        {
            IAdoSession sesja = OptimaContext.Instance.OptimaAccess.CreateSession();
            var oZetWyl_ = sesja.CreateObject<IZestWyliczanie>("CDN.ZestWyliczanie");
            // When results are not kept, the object's ZapiszWyniki flag is set to 0 and the
            // session is never saved.
            if (!ZapiszWyniki)
                oZetWyl_.ZapiszWyniki = 0;
            oZetWyl_.ZKNID = IdZestawienia;
            oZetWyl_.Oblicz();
            if (ZapiszWyniki)
                sesja.Save();
            sesja.Dispose();
        }

        public int GetZestawienieId(string symbol, int typZestawienia)
        {
            // Type and symbol are passed as parameters, and top 1 picks a single id when several
            // statements share them.
            return OptimaContext.Instance.Data.SqlUtils.GetSqlInt("select top 1 ZKN_ZKNID from cdn.zestksinag where ZKN_TypZest = @typZestawienia and ZKN_Symbol = @symbol", false,
                new SqlParameter("@typZestawienia", typZestawienia), new SqlParameter("@symbol", symbol));
        }

        public Recordset PrzeliczOkres(int IdZestawienia, int TypZestawienia, DateTime DataOd, DateTime DataDo, bool Bufor, bool ZapiszWyniki = true)
        {
            IAdoSession sesja = OptimaContext.Instance.OptimaAccess.CreateSession();
            IZestWyliczanie oZetWyl_ = null;
            Recordset rs = null;
            try
            {
                oZetWyl_ = sesja.CreateObject<IZestWyliczanie>("CDN.ZestWyliczanie");
                if (!ZapiszWyniki)
                    oZetWyl_.ZapiszWyniki = 0;
                oZetWyl_.ZKNID = IdZestawienia;
                // Bufor is passed as 1 or 0, and the recordset returned here is what the method
                // hands back.
                rs = oZetWyl_.ObliczOkres("RPD", DataOd, DataDo, Bufor ? 1 : 0);

                if (ZapiszWyniki)
                    sesja.Save();
            }
            finally
            {
                if (oZetWyl_ != null)
                    oZetWyl_ = null;
                // The session is disposed even if the calculation throws.
                // DebugCheckRecordsetFields then walks rs to EOF, which GetNumerWartoscDictionary
                // undoes with MoveFirst.
                sesja.Dispose();
                DebugCheckRecordsetFields(rs);
            }

            return rs;
        }

        public Dictionary<string, decimal> GetNumerWartoscDictionary(Recordset rs)
        {
            Dictionary<string, decimal> numerWartosc = new Dictionary<string, decimal>();

            // Only top-level positions, those with an empty zkp_parid, are kept. The first row for
            // a number wins, and a null value counts as 0. Example: rows (A, no parent, 10), (A,
            // no parent, 20) and (B, parent 5, 7) give {A: 10}.
            if (rs.RecordCount != 0)
            {
                rs.MoveFirst();

                while (!rs.EOF)
                {
                    if (rs.Fields["zkp_parid"].Value.IsNullOrDBNullOrStringEmpty())
                    {
                        var numer = rs.Fields["zkp_numer"].Value.ToString().Trim();

                        if (!numerWartosc.ContainsKey(numer))
                        {
                            decimal wartosc = 0;

                            if (!rs.Fields["zkw_wartosc"].Value.IsNullOrDBNullOrStringEmpty())
                                wartosc = Convert.ToDecimal(rs.Fields["zkw_wartosc"].Value);

                            numerWartosc[numer] = wartosc;
                        }

                    }
                    rs.MoveNext();
                }
            }
            return numerWartosc;
        }


        /// <summary>
        /// Moves the cursor through every record and leaves it at EOF; a null or empty recordset is
        /// left untouched.
        /// </summary>
        private void DebugCheckRecordsetFields(Recordset rs)
        {
            if (rs == null)
                return;
            if (rs.RecordCount == 0)
                return;

            rs.MoveFirst();
            while (!rs.EOF)
            {
                rs.MoveNext();
            }
        }
    }
}
