/*
 * Tracks keys of rows written to four working tables (report selections, report queue, report temp
 * rows, warehouse selections) and deletes those rows when disposed. Callers register keys through
 * the Add methods, which skip duplicates, and then call Dispose, which runs one deletion pass per
 * list in a fixed order. Each key gets its own company connection from OptimaContext.Instance, and
 * any failure is swallowed so the remaining keys are still tried. The lists are not cleared, so
 * calling Dispose twice repeats the same deletes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.Helpers;


namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// Klasa zarządzająca czyszczeniem obiektów źródłowych na tabelach tymczasowych.
    /// </summary>
    public class DisposeTempSqlGuidManager:IDisposable
    {
        #region Pola

        /// <summary>
        /// Lista GUID-ów z kolejki RAPORTÓW.
        /// </summary>
        private IList<string> _idsGuidRpQ2;

        /// <summary>
        /// Lista GUID-ów z zaznaczeń RAPORTÓW.
        /// </summary>
        private IList<string> _idsGuidRpZ2;

        /// <summary>
        /// Lista ID plików RAPORTÓW.
        /// </summary>
        private IList<int> _idsRpT2;

        /// <summary>
        /// Lista GUID-ów z zaznaczeń tabeli WkrZaznaczenia2.
        /// </summary>
        private IList<string> _idsGuidWkZ2;

        #endregion

        #region Konstruktor

        /// <summary>
        /// All four lists start empty, so Dispose with no registered keys opens no connection at
        /// all.
        /// </summary>
        public DisposeTempSqlGuidManager()
        {
            _idsGuidRpQ2 = new List<string>(); 
            _idsGuidRpZ2 = new List<string>();
            _idsRpT2 = new List<int>();
            _idsGuidWkZ2 = new List<string>();
        }

        #endregion

        #region Metody publiczne

        /// <summary>
        /// Metoda dodaje GUID do listy obsługiwanych GUID-ów zaznaczeń z RAPORTÓW.
        /// </summary>
        /// <param name="_guid"></param>
        public void AddSelectionGuid(string _guid)
        {
            // The Contains check keeps each GUID, including null, in the list at most once, so
            // each is deleted once; the check is a linear scan over the list.
            if (!_idsGuidRpZ2.Contains(_guid))
            {
                _idsGuidRpZ2.Add(_guid);
            }
        }

        /// <summary>
        /// Metoda dodaje GUID do listy obsługiwanych GUID-ów kolejki z RAPORTÓW.
        /// </summary>
        /// <param name="_guid"></param>
        public void AddGuidRpQ2(string _guid)
        {
            if (!_idsGuidRpQ2.Contains(_guid))
            {
                _idsGuidRpQ2.Add(_guid);
            }
        }

        /// <summary>
        /// Metoda dodaje ID do listy obsługiwanych ID plików RAPORTÓW.
        /// </summary>
        /// <param name="id"></param>
        public void AddIdRpT2(int id)
        {
            // Same duplicate rule for integer IDs: registering 7 twice leaves one entry and
            // produces one DELETE.
            if (!_idsRpT2.Contains(id))
            {
                _idsRpT2.Add(id);
            }
        }


        /// <summary>
        /// Metoda dodaje GUID do listy obsługiwanych GUID-ów zaznaczeń z tabeli WkrZaznaczenia2.
        /// </summary>
        /// <param name="_guid"></param>
        public void AddWarehouseSelectionGuid(string _guid)
        {
            if (!_idsGuidWkZ2.Contains(_guid))
            {
                _idsGuidWkZ2.Add(_guid);
            }
        }

        #endregion

        #region Implementacja IDisposable

        /// <summary>
        /// Deletion runs in the order of these calls, report selections first and report temp rows
        /// last; no pass depends on an earlier one succeeding, since each pass catches its own
        /// errors.
        /// </summary>
        public void Dispose()
        {
            DropGuidTableRpZ2();
            DropGuidTableRpQ2();
            DropGuidTableWkrZ2();
            DropGuidTableRpT2();
        }

        #endregion

        #region Metody prywatne

        /// <summary>
        /// Dodaje do polecenia parametr @guid z podaną wartością.
        /// </summary>
        private static void AddGuidParameter(IDbCommand com, string guid)
        {
            // The parameter name must match the @guid placeholder in each DELETE text; a null guid
            // is sent as DBNull.Value, the ADO.NET value for SQL NULL.
            IDbDataParameter parameter = com.CreateParameter();
            parameter.ParameterName = "@guid";
            parameter.Value = (object)guid ?? DBNull.Value;
            com.Parameters.Add(parameter);
        }

        /// <summary>
        /// A separate connection is opened per GUID, so a failure on one GUID affects only that
        /// GUID.
        /// </summary>
        private void DropGuidTableRpZ2()
        {
            foreach (string guid in _idsGuidRpZ2)
            {

                try
                {
                    // Any exception from creating or using the connection lands in the empty outer
                    // catch, and the loop moves on to the next GUID.
                    using (IDbConnection connection = OptimaContext.Instance.Data.CreateCompanyConnection())
                    {
                        IDbCommand com = connection.CreateCommand();
                        try
                        {
                            com.CommandText = ("DELETE FROM cdn.RptZaznaczenia2 WHERE RpZ2_GUID = @guid");
                            AddGuidParameter(com, guid);

                            // The DELETE yields no result set, so the value returned by
                            // ExecuteScalar is ignored; only the deletion matters.
                            com.ExecuteScalar();
                        }
                        catch (Exception)
                        {
                            // A failed delete closes the connection here and is not rethrown, so
                            // the caller of Dispose never sees the error.
                            connection.Close();
                        }
                        connection.Close();
                    }
                }
                catch 
                {
                }
            }
        }

        /// <summary>
        /// Same per-GUID pattern as the selection pass, applied to the report queue table.
        /// </summary>
        private void DropGuidTableRpQ2()
        {
            foreach (string guid in _idsGuidRpQ2)
            {
                try
                {
                    using (IDbConnection connection = OptimaContext.Instance.Data.CreateCompanyConnection())
                    {
                        IDbCommand com = connection.CreateCommand();

                        try
                        {
                            com.CommandText = ("DELETE FROM cdn.RptKolejka2 WHERE RpQ2_GUID = @guid");
                            AddGuidParameter(com, guid);

                            com.ExecuteScalar();
                        }
                        catch (Exception)
                        {
                            connection.Close();
                        }
                        connection.Close();
                    }
                }
                catch 
                {
                }
            }            
        }

        /// <summary>
        /// Czyści tabelę roboczą rapotów.
        /// </summary>
        private void DropGuidTableRpT2()
        {
            foreach (int id in _idsRpT2)
            {                
                try
                {
                    using (IDbConnection connection = OptimaContext.Instance.Data.CreateCompanyConnection())
                    {
                        IDbCommand com = connection.CreateCommand();

                        try
                        {                    
                            // The integer ID is written into the SQL text instead of being passed
                            // as a parameter, so id 15 gives "WHERE Rpt2_Rpt2ID = 15"; SET NOCOUNT
                            // ON suppresses the affected-row count for the delete and the batch
                            // switches it off again afterwards.
                            com.CommandText = ("SET NOCOUNT ON; DELETE FROM CDN.RptTemp2 WHERE Rpt2_Rpt2ID = " + id + "; SET NOCOUNT OFF");
                            com.ExecuteScalar();
                        }
                        catch (Exception)
                        {
                            connection.Close();
                        }
                        connection.Close();
                    }
                }
                catch
                {
                }
            }
        }

        private void DropGuidTableWkrZ2()
        {
            foreach (string guid in _idsGuidWkZ2)
            {
                try
                {
                    using (IDbConnection connection = OptimaContext.Instance.Data.CreateCompanyConnection())
                    {
                        IDbCommand com = connection.CreateCommand();

                        try
                        {
                            com.CommandText = ("DELETE FROM cdn.WkrZaznaczenia2 WHERE WkZ2_GUID = @guid");
                            AddGuidParameter(com, guid);

                            com.ExecuteScalar();
                        }
                        catch (Exception)
                        {
                            connection.Close();
                            // The rethrow leaves the inner block, the using disposes the
                            // connection, and the empty outer catch absorbs the exception, so the
                            // outcome matches the other passes and the next GUID is still
                            // processed.
                            throw;
                        }
                        connection.Close();
                    }
                }
                catch {}
            }
        }

        #endregion
    }
}
