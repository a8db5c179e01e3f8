/*
 * Creates the JpkOptimaStorage object from the assembly the base handler loads for "JPK" and
 * forwards upload calls to it by reflection. Before any base version update, it first runs the
 * library download service.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicAssembly;
using OP_DBIMPLib;

namespace Optima.Common.Logic.Jpk {
    [Localizable(false)]
    class JpkDynamicAssemblyHandler : DynamicAssemblyHandler {
        readonly Assembly _assembly;
        readonly Type _type;
        readonly object _instance;

        public JpkDynamicAssemblyHandler(IDataContext context, object user, Func<IDbConnection> connectionGetter, Func<IDbConnection> connectionGetterNew) : base(context, "JPK") {
            _assembly = GetAssembly(false);
            // If no assembly is loaded, _type and _instance stay null.
            if(_assembly != null) {
                _type = _assembly.GetType("JPK.JpkOptimaStorage");
                _instance = Activator.CreateInstance(_type, user, connectionGetter, connectionGetterNew);
            }
        }

        public bool Upload(int jpkId, int uploadMethod, object revenueAmount = null) {
            // The argument order must match the Upload method on the loaded type, and
            // revenueAmount is passed even when it is null.
            return DynamicObject<bool>.Invoke(_instance, _type, "Upload", new object[] { jpkId, uploadMethod, revenueAmount });
        }

        protected override void UpdateAssemblyVersion() {
            var pobierzBibliotekeUslugi = new PobierzBibliotekeUslugiClass {
                Login = OptimaContext.Instance.LoginData.Login,
                NazwaBiblioteki = "JPK",
            };
            try {
                pobierzBibliotekeUslugi.Wykonaj();
            } catch (Exception ex) {
                OptimaContext.Instance.MessageShower.ShowMessage(Optima.Common.OptimaMessageId.CouldNotCheckAppUpdateError);
                log4net.LogManager.GetLogger(typeof(Exception)).Error("Błąd aktualizacji definicji eksportu plików JPK", ex);
            }
            // The base update runs only when CDN.DaneBinarne holds no row of type 12 named JPK.
            if(Convert.ToInt32(OptimaContext.Instance.Data.SqlUtils.GetSql("IF EXISTS(SELECT * FROM CDN.DaneBinarne WHERE DAB_Typ=12 AND DAB_Nazwa='JPK') SELECT 1 ELSE SELECT 0", true)) == 0) {
                base.UpdateAssemblyVersion();
            }
        }
    }
}
