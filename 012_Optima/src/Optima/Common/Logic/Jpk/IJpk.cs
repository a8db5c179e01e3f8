/*
 * COM-visible JPK generator holding a config and a business object; GenerujV7 instead takes a
 * login, a date, two connection factories and a log as arguments.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.JPK
{
    [ComVisible(true)]
    [Guid("9074DE1B-06F3-4138-B99C-CBCB6C527D8C")]
    public interface IJpk
    {
        /// <summary>
        /// Returns an int version for the named file.
        /// </summary>
        int JpkVatFileVersion(string fileName);
        IJpkConfig Config { get; set; }
        Object BussinesObject { get; set; }

        void Generuj();
        void GenerujV7(object login, DateTime date, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> ConfigConnectionFactory, object optimaProcessLog);
        string GetSchema(int documentJpkType);
    }
}
