/*
 * Reaches JPK.JpkOptimaStorage in the dynamically loaded "JPK" library by reflection. The
 * constructor creates the storage object with the login and two connection factories, and Upload
 * forwards calls to it by method name. The UpdateAssemblyVersion override first runs a COM
 * operation that fetches the library. It then skips the base version update when a JPK row already
 * exists in CDN.DaneBinarne.
 */
using OP_DBIMPLib;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicAssembly;
using System;
using System.ComponentModel;
using System.Data;

namespace JpkStorageLoader
{
  [Localizable(false)]
  internal class JpkStorageHandler : DynamicAssemblyHandler
  {
    private System.Reflection.Assembly assembly;
    private Type storageType;
    private object storageInstance;

    public JpkStorageHandler(
      IDataContext dataContext,
      object login,
      Func<IDbConnection> companyConnectionFactory,
      Func<IDbConnection> configConnectionFactory)
      : base(dataContext, "JPK")
    {
      this.assembly = this.GetAssembly(false);
      if (this.assembly == null)
        return;
      this.storageType = this.assembly.GetType("JPK.JpkOptimaStorage");
      this.storageInstance = Activator.CreateInstance(this.storageType, new object[3]
      {
        login,
        companyConnectionFactory,
        configConnectionFactory
      });
    }

    public bool Upload(int jpkId, int uploadMethod, object revenueAmount = null)
    {
      // nameof(Upload) makes the looked-up method name follow this wrapper's name, so renaming the
      // wrapper changes which method is called. An omitted revenueAmount is sent as null.
      return DynamicObject<bool>.Invoke(this.storageInstance, this.storageType, nameof (Upload), new object[3]
      {
        jpkId,
        uploadMethod,
        revenueAmount
      });
    }

    protected override void UpdateAssemblyVersion()
    {
      PobierzBibliotekeUslugi operation = new PobierzBibliotekeUslugiClass();
      operation.Login = OptimaContext.Instance.LoginData.Login;
      operation.NazwaBiblioteki = "JPK";
      try
      {
        operation.Wykonaj();
      }
      catch (Exception ex)
      {
        // A failure of Wykonaj is only shown to the user and logged, so execution still goes on to
        // the database check below.
        OptimaContext.Instance.MessageShower.ShowMessage(OptimaMessageId.JpkNieZaktualizowanoDefinicjiEksportowIeKsie);
        log4net.LogManager.GetLogger(typeof (Exception)).Error("Błąd aktualizacji definicji eksportu plików JPK", ex);
      }
      // The query returns 1 when a type-12 row named JPK exists, and the method returns early.
      // When it returns 0, the base update runs.
      if (Convert.ToInt32(OptimaContext.Instance.Data.SqlUtils.GetSql("IF EXISTS(SELECT * FROM CDN.DaneBinarne WHERE DAB_Typ=12 AND DAB_Nazwa='JPK') SELECT 1 ELSE SELECT 0", true)) != 0)
        return;
      base.UpdateAssemblyVersion();
    }
  }
}
