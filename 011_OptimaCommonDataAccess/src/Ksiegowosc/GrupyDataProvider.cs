/*
 * Lists groups from CDN.Grupy. MandatoryFilter builds its condition from two optional parts. The
 * group type is matched only when a type was given. For non-administrators, groups with a
 * CDN.GrupaZakazy entry for the logged-in operator are excluded, and the administrator flag and
 * operator id are read from the login data each time the filter is built.
 */
using System;
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
  public class GrupyDataProvider : ListDataProviderBase
  {
    /// <summary>
    /// -1 means no type condition.
    /// </summary>
    private int _typGrupy = -1;

    public GrupyDataProvider(IDataContext dataContext) : base(dataContext)
    {
      InitFields();
    }

    /// <summary>
    /// The parameter shares the field's name, so this.\_typGrupy is needed. InitFields does not
    /// read the field, so assigning it afterwards is harmless.
    /// </summary>
    public GrupyDataProvider(IDataContext dataContext, int _typGrupy) : base(dataContext)
    {
      InitFields();
      this._typGrupy = _typGrupy;
    }

    protected override string From
    {
      get
      {
        return "CDN.Grupy A";
      }
    }

    protected void InitFields()
    {
      KeyField = "Gru_GruID";
      AddFields("Gru_Typ", "Gru_Nazwa", "Gru_Opis", "Gru_Flaga", "Gru_NazwaPEF", "Gru_KontoWn", "Gru_KontoMa",
        "Gru_OpeZalID", "Gru_StaZalId", "Gru_TS_Zal", "Gru_OpeZalKod", "Gru_OpeZalNazwisko",
        "Gru_OpeModID", "Gru_StaModId", "Gru_TS_Mod", "Gru_OpeModKod", "Gru_OpeModNazwisk");
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("Gru_Flaga");
    }
    
    protected override string MandatoryFilter
    {
      get
      {
        // For type 2 and a non-administrator with operator 8, the condition holds Gru_typ equal to
        // 2 and a not exists check on Grz_OpeId = 8. With type -1 and an administrator, neither
        // part is appended.
        return DataContext.Where.Condition().
          And.Equals("Gru_typ", _typGrupy, AppendIf.IsTrue, _typGrupy != -1).
          And.Condition(String.Format("not exists (select * from CDN.GrupaZakazy where Grz_gruid = Gru_GruId and Grz_OpeId = {0})", OperatorId), AppendIf.IsTrue, !Administrator).ToString();
      }
    }

    public bool Administrator
    {
      get
      {
        return Context.LoginData.IsAdmin;
      }
    }

    public int OperatorId
    {
      get
      {
        return Context.LoginData.OperatorId;
      }
    }
    
  }

}
