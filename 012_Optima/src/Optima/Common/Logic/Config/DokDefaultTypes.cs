/*
 * Replaces one document-definition id with another in stored settings. It first updates cdn.Firma
 * rows whose value equals the old id, but only for the parameter numbers in the fixed list. It
 * then relinks cdn.DokDefinicje rows whose DdF_PowDdfID is the old id. Both statements run one
 * after another through the shared OptimaContext SqlUtils, and neither result is checked.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Config;

public class DokDefaultTypes
{
    /// <summary>
    /// These are the Fir_Numer values whose Fir_Wartosc may be rewritten; cdn.Firma rows outside
    /// this list keep the old id.
    /// </summary>
    private readonly IList<int> _documentTypes = new List<int>
    {   262,279,1269,1271,1273,1278,1280,1282,1284,1286,1291,1293,1295,1297,1301,1303,1305,1307,1309,1311,1313,1315,1317,1319,1321,1325,1329,1331,
        1333,1337,1339,1341,1343,1345,1347,1395,1398,1401,1404,1411,1416,1419,1422,1425,1428,1436,1440,1443,1447,1450,1453,1486,1500,1503,1510,1514,1530,
        1543,1546,1567,1570,1638,1641,1644,1650,1670,1673,1676,1680,1694,1697,1700,1703,1706,1709,1712,1715,1718,1727,1730,1736,1738,1749,1752,1755,1781,
        1797,1811,1814,1819,1850,1857,1865,1868,1871,2095,2097,2119,2144,2147,2174,3060,3063,3066,3069,3072,3174
    };

    /// <summary>
    /// Zmienia wartości domślnego typu dokumentu DefaultSDDIDSzablonu na dokumentów z szablonów faktur w parametrach referencyjnych systemu oraz ich powiązania 
    /// </summary>
    /// <param name="oldDokDefId">Stary identyfikator szablonu</param>
    /// <param name="newDokDefId">Nowy identyfikator który ma zostać przypisany</param>
    public void ChangeDefaults(int oldDokDefId, int newDokDefId)
    {
        var inClause = _documentTypes.ToListWithComma();

        var sql = $"UPDATE cdn.Firma SET Fir_Wartosc={newDokDefId.ToString().ToSql()} WHERE Fir_Wartosc={oldDokDefId.ToString().ToSql()} AND Fir_Numer IN ({inClause})";
        var sqlUtils = OptimaContext.Instance.Data.SqlUtils;
        sqlUtils.ExecuteSqlQuery(sql, false);

        // This second update is not limited by the list, so every definition linked to the old id
        // is moved to the new one.
        sql = $"UPDATE cdn.DokDefinicje SET DdF_PowDdfID={newDokDefId.ToString().ToSql()} WHERE DdF_PowDdfID={oldDokDefId.ToString().ToSql()}";
        sqlUtils.ExecuteSqlQuery(sql, false);
    }
}
