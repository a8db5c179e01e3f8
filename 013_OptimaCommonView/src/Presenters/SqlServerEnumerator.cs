/*
 * Builds a list of server names: the given server, then instances registered on this machine, then
 * those the network enumeration finds. Add ignores empty names and compares case-insensitively,
 * keeping the first spelling of each name, so the order of these steps decides which entry
 * survives.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Lists the SQL Servers the wizard offers: those answering on the network (System.Data.Sql.SqlDataSourceEnumerator)
    /// and the instances installed on this machine (registry). The server already given is listed first.
    /// </summary>
    public class SqlServerEnumerator
    {
        private readonly string server;

        public SqlServerEnumerator(string server)
        {
            this.server = server;
        }

        public List<String> GetSqlServersAsList()
        {
            var list = new List<string>();
            Add(list, server);
            foreach (var name in ListLocalSqlInstances())
                Add(list, name);
            DataTable sources;
            try
            {
                // If network enumeration throws, the given and local names are still returned.
                sources = SqlDataSourceEnumerator.Instance.GetDataSources();
            }
            catch (Exception)
            {
                return list;
            }
            foreach (DataRow row in sources.Rows)
            {
                // Convert.ToString turns a DBNull column into an empty string, so a default
                // instance yields only the host name, while host SRV with instance SQLEXPRESS
                // becomes SRV\SQLEXPRESS.
                string name = Convert.ToString(row["ServerName"]);
                string instance = Convert.ToString(row["InstanceName"]);
                Add(list, string.IsNullOrEmpty(instance) ? name : name + "\\" + instance);
            }
            return list;
        }

        public Task<List<String>> GetSqlServersAsListAsync()
        {
            // Runs the same blocking enumeration on the thread pool so a caller can await it.
            return Task.Run(() => GetSqlServersAsList());
        }

        public List<String> GetLocalSqlServersAsList()
        {
            var list = new List<string>();
            foreach (var name in ListLocalSqlInstances())
                Add(list, name);
            return list;
        }

        /// <summary>Instances installed here (HKLM\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL); the default one goes by the machine's name.</summary>
        public static IEnumerable<string> ListLocalSqlInstances()
        {
            var names = new List<string>();
            // Both registry views are read because 32-bit and 64-bit installations register their
            // instances in different views; names found in both are added once.
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                try
                {
                    using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                    using (var key = root.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL"))
                    {
                        if (key == null)
                            continue;
                        foreach (var instance in key.GetValueNames())
                            Add(names, instance.Equals("MSSQLSERVER", StringComparison.OrdinalIgnoreCase)
                                ? Environment.MachineName : Environment.MachineName + "\\" + instance);
                    }
                }
                catch (Exception)
                {
                }
            }
            return names;
        }

        private static void Add(List<string> list, string name)
        {
            if (!string.IsNullOrEmpty(name) && !list.Any(s => s.Equals(name, StringComparison.OrdinalIgnoreCase)))
                list.Add(name);
        }
    }
}
