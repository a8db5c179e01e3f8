/*
 * Loads the dynamically stored "JPK" library through the base handler and hands e-UPO reception to
 * its JPK.JpkUpoReceiverOptima type by reflection. When GetAssembly returns null, the type and
 * instance fields stay null.
 */
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicAssembly;
using System;
using System.Data;

namespace JpkReceiverLoader
{
    [System.ComponentModel.Localizable(false)]
    class JpkReceiverHandler : DynamicAssemblyHandler
    {
        System.Reflection.Assembly assembly;
        System.Type t;
        object inst;

        public JpkReceiverHandler(IDataContext dataContext, object login, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory)
            : base(dataContext, "JPK")
        {
            this.assembly = this.GetAssembly(false);
            if (this.assembly != null)
            {
                this.t = this.assembly.GetType("JPK.JpkUpoReceiverOptima");
                // The argument array must match a constructor of the target type in count and
                // order: login, then the company connection factory, then the config connection
                // factory.
                this.inst = Activator.CreateInstance(this.t, new object[] { login, companyConnectionFactory, configConnectionFactory });
            }
        }

        /// <summary>
        /// Odbiera zawartość e-UPO z MF
        /// </summary>
        /// <param name="jpkId">Id naszego JPK</param>
        public bool Receive(int jpkId)
        {
            // The method is looked up by the name "Receive", and the jpkId is passed as its only
            // argument.
            return DynamicObject<bool>.Invoke(this.inst, this.t, "Receive", new object[] { jpkId });
        }
    }
}
