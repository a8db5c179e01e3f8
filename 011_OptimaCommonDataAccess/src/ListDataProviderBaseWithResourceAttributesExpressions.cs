/*
 * Supplies the SQL parts that the attribute-expression base class combines for TwrAtrybuty values.
 * Each value comes from TwrAtrybuty left-joined to DaneBinarne and is correlated to the outer row
 * through Twr_TwrId and the attribute definition id. Values are ordered by TwA_Lp, and DAB_DABID
 * is exposed as the binary key.
 */
namespace Optima.Common.DataAccess
{
    /// <summary>
    /// Dostawca danych listy z wyrażeniami atrybutów towarów, w tym atrybutów binarnych
    /// </summary>
    public abstract class ListDataProviderBaseWithResourceAttributesExpressions : ListDataProviderBaseWithAttributesExpressions
    {

        protected ListDataProviderBaseWithResourceAttributesExpressions(IDataContext dataContext) : this(dataContext, false)
        {
        }

        protected ListDataProviderBaseWithResourceAttributesExpressions(IDataContext dataContext, bool useConfigDatabase) : base(dataContext, useConfigDatabase)
        {
        }


        protected override string CreateAttributeExpressionField(int attributeId)
        {
            // With no joined DaneBinarne row, DAB_DABID is NULL and the stored text value is
            // returned; otherwise the binary item's DAB_Nazwa replaces it.
            return "CASE \r\nWHEN DAB_DABID IS NULL \r\nTHEN TwA_WartoscTxt \r\nELSE DAB_Nazwa \r\nEND";
        }

        protected override string CreateAttributeExpressionFrom(int attributeId)
        {
            return "CDN.TwrAtrybuty LEFT OUTER JOIN CDN.DaneBinarne ON TwA_DABID = DAB_DABID";
        }

        protected override string CreateAttributeExpressionWhere(int attributeId)
        {
            return string.Format("TwA_TwrId = Twr_TwrId AND TwA_DeAId = {0}", attributeId);
        }

        protected override string GetAttributeOrderField()
        {
            return "TwA_Lp";
        }

        protected override string GetBinaryAttributeKeyField()
        {
            return "DAB_DABID";
        }
    }
}
