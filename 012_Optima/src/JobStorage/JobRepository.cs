/*
 * Stores queued background jobs as rows of CDN.ZadaniaWTle, scoped by the firm GUID and operator
 * id of the OptimaContext login. AddJob inserts a row and returns its identity. GetDueJobs reads
 * back the rows visible to the current firm and operator and rebuilds ScheduledBackgroundJob
 * objects from them. Concurrent runners coordinate through the ZWT_Wykonywanie flag and the
 * ZWT_DataOstatniaAktualizacja timestamp. TryLockJob and TryDeleteJob succeed only on a free row
 * or one untouched for 180 seconds, TouchJobs refreshes the timestamp, and ReleaseJobs and
 * RescheduleJob clear the flag.
 */
namespace JobStorage
{
    using BackgroundJobScheduling;
    using BackgroundJobSerialization;
    using JobControl;
    using Newtonsoft.Json;
    using Optima.Common.Helpers;
    using Optima.Common.Logic;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    using Optima.Common.Logic.BackgroundJobs;

    /// <summary>
    /// All SQL runs through context.Data.SqlUtils with typed SqlParameters. In the IN lists, only
    /// generated parameter names are concatenated into the text, never the values.
    /// </summary>
    internal class JobRepository
    {
        private readonly OptimaContext context;

        /// <summary>
        /// Supplies the kind that AddJob stores and the retry limit that GetDueJobs filters by.
        /// </summary>
        private readonly BackgroundJobRegistry registry;

        public JobRepository(OptimaContext context)
        {
            this.context = context;
            this.registry = BackgroundJobRegistry.Instance;
        }

        public int AddJob(ScheduledBackgroundJob job)
        {
            BackgroundJobType jobType = job.GetJobType();
            // Parameters are stored as JSON text. GetDueJobs turns them back into objects through
            // BackgroundJobParameterSerializer, keyed by job type, so the serialized shape must
            // stay readable there.
            string parametersSerialized = JsonConvert.SerializeObject(job.GetParameters());
            int opeId = context.LoginData.OperatorId;
            // The firm GUID string is parsed here, so a malformed value makes the Guid constructor
            // throw before any SQL runs.
            Guid bazGuid = new Guid(context.LoginData.Login.Firm.GUID);
            // The kind stored here decides visibility in GetDueJobs: firm-scoped jobs are seen by
            // any operator of the same firm database, operator-scoped jobs only by the operator
            // who queued them.
            byte kind = (byte)registry.GetKind(jobType);
            // SCOPE_IDENTITY returns the identity created by this insert in the same scope, cast
            // to int. GetSqlInt hands it back as the new job id.
            string insertSql = "INSERT INTO CDN.ZadaniaWTle (ZWT_Typ, ZWT_DataRekomendowanyStart, ZWT_Parametry, ZWT_OpeId, ZWT_BazGuid, ZWT_Kind)\r\n                        VALUES (@jobType, @startTime, @parametersSerialized, @operatorId, @firmGuid, @kind);\r\n                        SELECT CAST(SCOPE_IDENTITY() as int)";
            SqlParameter[] insertParameters = new SqlParameter[]
            {
                new SqlParameter("@jobType", SqlDbType.SmallInt) { Value = (short)jobType },
                new SqlParameter("@startTime", SqlDbType.DateTime) { Value = job.GetScheduledAt() },
                new SqlParameter("@parametersSerialized", SqlDbType.NVarChar, -1) { Value = parametersSerialized },
                new SqlParameter("@operatorId", SqlDbType.Int) { Value = opeId },
                new SqlParameter("@firmGuid", SqlDbType.UniqueIdentifier) { Value = bazGuid },
                new SqlParameter("@kind", SqlDbType.TinyInt) { Value = kind }
            };
            return context.Data.SqlUtils.GetSqlInt(insertSql, true, insertParameters);
        }

        public void DeleteJob(int id)
        {
            // Unconditional delete by id: unlike TryDeleteJob, it ignores the executing flag. An
            // id with no row simply affects nothing.
            string deleteSql = "DELETE FROM CDN.ZadaniaWTle WHERE ZWT_ZwtId = @id";
            SqlParameter idParameter = new SqlParameter("@id", SqlDbType.Int) { Value = id };
            context.Data.SqlUtils.ExecuteSqlQuery(deleteSql, true, new SqlParameter[] { idParameter });
        }

        public ICollection<ScheduledBackgroundJob> GetDueJobs()
        {
            var jobs = new System.Collections.Generic.List<ScheduledBackgroundJob>();
            int operatorId = context.LoginData.OperatorId;
            Guid bazGuid = new Guid(context.LoginData.Login.Firm.GUID);

            // The kind values are written into the SQL as numeric enum constants; only the firm
            // GUID and operator id are bound. Example: an operator-scoped row queued by operator 5
            // is returned to operator 5 but not to operator 7 of the same firm, while a
            // firm-scoped row is returned to both. Rows of any other kind are never returned.
            string selectSql = $"SELECT ZWT_ZwtId, ZWT_Typ, ZWT_DataRekomendowanyStart, ZWT_Parametry, ZWT_RetryCount\r\n                        FROM CDN.ZadaniaWTle\r\n                        WHERE ZWT_BazGuid = @firmGuid\r\n                          AND (ZWT_Kind = {(byte)BackgroundJobKind.FirmScopedStored}\r\n                               OR (ZWT_Kind = {(byte)BackgroundJobKind.OperatorScopedStored} AND ZWT_OpeId = @operatorId))";

            SqlParameter[] selectParameters = new SqlParameter[]
            {
                new SqlParameter("@operatorId", SqlDbType.Int) { Value = operatorId },
                new SqlParameter("@firmGuid", SqlDbType.UniqueIdentifier) { Value = bazGuid }
            };

            foreach (DataRow dataRow in context.Data.SqlUtils.GetSqlDataTable(selectSql,true, selectParameters).Rows)
            {
                int id = dataRow["ZWT_ZwtId"].GetInt();
                BackgroundJobType backgroundJobType = (BackgroundJobType)dataRow["ZWT_Typ"];
                DateTime startTime = dataRow["ZWT_DataRekomendowanyStart"].GetDateTime();
                int retryCount = dataRow["ZWT_RetryCount"].GetInt();
                IBackgroundJobParameters backgroundJobParameters = BackgroundJobParameterSerializer.DeserializeParameters(dataRow["ZWT_Parametry"].ToString(),backgroundJobType);
                // The stored retry count is passed as the attempt number, matching the attempt
                // that HandleFailure passes after RescheduleJob increments the count.
                ScheduledBackgroundJob scheduledJob = new ScheduledBackgroundJob(backgroundJobType,backgroundJobParameters,startTime,id,retryCount);

                // Rows past their limit are skipped but left in the table. Example: with
                // MaxRetries 3, counts 0 through 3 are returned and a count of 4 is not.
                if (retryCount <= registry.GetMaxRetries(backgroundJobType))
                {
                    jobs.Add(scheduledJob);
                }
            }

            return jobs;
        }

        public bool TryLockJob(int id)
        {
            // Claims the row atomically. The UPDATE matches only a row whose ZWT_Wykonywanie is 0
            // or whose last update is at least @timeout seconds old, and OUTPUT 1 emits a row only
            // when the update took effect. Example: an executing row last touched 200 seconds ago
            // is taken over; one touched 60 seconds ago is not.
            string lockSql = @"
UPDATE CDN.ZadaniaWTle WITH (ROWLOCK)
SET ZWT_Wykonywanie = 1,
    ZWT_DataOstatniaAktualizacja = GETDATE()
OUTPUT 1
WHERE ZWT_ZwtId = @id
  AND (ZWT_Wykonywanie = 0
       OR DATEDIFF(ss, ZWT_DataOstatniaAktualizacja, GETDATE()) >= @timeout);
";
            SqlParameter idParameter = new SqlParameter("@id", SqlDbType.Int)
            {
                Value = id
            };
            // An executing row is treated as free once 180 seconds have passed since its last
            // touch. TryDeleteJob uses the same value.
            SqlParameter timeoutParameter = new SqlParameter("@timeout", SqlDbType.Int)
            {
                Value = 180
            };
            DataTable result = context.Data.SqlUtils.GetSqlDataTable(lockSql, true, new SqlParameter[] { idParameter, timeoutParameter });
            // A null table is treated like no match, so the lock is reported as not taken.
            if (result != null)
            {
                return result.Rows.Count > 0;
            }
            return false;
        }

        public bool TryDeleteJob(int id)
        {
            // Applies the same ownership test as TryLockJob, but to a delete. A claimed row that
            // was touched recently survives, and the OUTPUT row tells the caller whether the row
            // was removed.
            string deleteSql = @"
DELETE FROM CDN.ZadaniaWTle WITH (ROWLOCK)
OUTPUT 1
WHERE ZWT_ZwtId = @id
  AND (ZWT_Wykonywanie = 0
       OR DATEDIFF(ss, ZWT_DataOstatniaAktualizacja, GETDATE()) >= @timeout);
";
            SqlParameter idParameter = new SqlParameter("@id", SqlDbType.Int)
            {
                Value = id
            };
            SqlParameter timeoutParameter = new SqlParameter("@timeout", SqlDbType.Int)
            {
                Value = 180
            };
            DataTable result = context.Data.SqlUtils.GetSqlDataTable(deleteSql, true, new SqlParameter[] { idParameter, timeoutParameter });
            if (result != null)
            {
                return result.Rows.Count > 0;
            }
            return false;
        }

        public bool JobExists(int id)
        {
            // IF EXISTS yields exactly 1 or 0, so the result does not depend on how many rows
            // match.
            int exists = context.Data.SqlUtils.GetSqlInt("\r\nIF EXISTS (SELECT * FROM CDN.ZadaniaWTle WHERE ZWT_ZwtId = @id)\r\n\tSELECT 1;\r\nELSE\r\n\tSELECT 0;\r\n", true, new SqlParameter[] { new SqlParameter("@id", SqlDbType.Int)
            {
                Value = id
            } });
            return exists == 1;
        }

        public void TouchJobs(DateTime startTime, params IRetryableJob[] jobs)
        {
            // Jobs without a JobId have no row and are dropped. An empty result returns early,
            // because an empty IN list would be invalid SQL.
            var ids = jobs
                .Where(job => job.JobId.HasValue)
                .Select(job => job.JobId.Value)
                .ToArray();

            if (ids.Length == 0)
            {
                return;
            }

            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@startTime", SqlDbType.DateTime) { Value = startTime }
            };
            var paramNames = new System.Collections.Generic.List<string>();
            for (int i = 0; i < ids.Length; i++)
            {
                // Each id gets its own parameter (@id0, @id1 and so on), and only these names are
                // joined into the IN list.
                var paramName = $"@id{i}";
                var idParam = new SqlParameter(paramName, SqlDbType.Int) { Value = ids[i] };
                parameters.Add(idParam);
                paramNames.Add(paramName);
            }

            context.Data.SqlUtils.ExecuteSqlQuery("UPDATE CDN.ZadaniaWTle SET ZWT_DataOstatniaAktualizacja = @startTime WHERE ZWT_ZwtId IN (" + string.Join(",", paramNames) + ");", true, parameters.ToArray());
        }

        public void ReleaseJobs(params int[] ids)
        {
            // An empty call returns before any SQL is built. Clearing ZWT_Wykonywanie makes a row
            // claimable by TryLockJob at once, without waiting for the timeout; its retry count
            // and start time are left as they were.
            if (ids.Length == 0)
            {
                return;
            }

            var paramNames = new System.Collections.Generic.List<string>();
            var parameters = new List<SqlParameter>();

            for (int i = 0; i < ids.Length; i++)
            {
                var paramName = $"@id{i}";
                var sqlParameter = new SqlParameter(paramName, SqlDbType.Int) { Value = ids[i] };
                parameters.Add(sqlParameter);
                paramNames.Add(paramName);
            }

            context.Data.SqlUtils.ExecuteSqlQuery("UPDATE CDN.ZadaniaWTle SET ZWT_Wykonywanie = 0 WHERE ZWT_ZwtId IN (" + string.Join(",", paramNames) + ");", true, parameters.ToArray());
        }

        // Updates fields needed for retry scheduling: bumps retry counter,
        // shifts next start by the configured interval, releases ownership,
        // and persists the job parameters (which may have been mutated by the job during execution)
        public void RescheduleJob(int id,int retryIntervalInSeconds,IBackgroundJobParameters parameters)
        {
            string parametersSerialized = JsonConvert.SerializeObject(parameters);

            // DATEADD uses the server's GETDATE, so the next start is measured from when this
            // update runs, not from the previous start. Example: an interval of 60 at a server
            // time of 10:00:00 stores 10:01:00.
            string updateSql = @"UPDATE CDN.ZadaniaWTle
                        SET ZWT_RetryCount = ZWT_RetryCount + 1,
                            ZWT_DataRekomendowanyStart = DATEADD(SECOND, @interval, GETDATE()),
                            ZWT_Wykonywanie = 0,
                            ZWT_Parametry = @parametersSerialized
                        WHERE ZWT_ZwtId = @id;";

            SqlParameter idParameter = new SqlParameter("@id",SqlDbType.Int);
            idParameter.Value = id;

            SqlParameter intervalParameter = new SqlParameter("@interval",SqlDbType.Int);
            intervalParameter.Value = retryIntervalInSeconds;

            SqlParameter parametersParameter = new SqlParameter("@parametersSerialized",SqlDbType.NVarChar,-1);
            parametersParameter.Value = parametersSerialized;

            context.Data.SqlUtils.ExecuteSqlQuery(updateSql,true,new SqlParameter[] { idParameter,intervalParameter,parametersParameter });
        }

        public int GetRetryCount(int id)
        {
            string selectSql = "SELECT ZWT_RetryCount FROM CDN.ZadaniaWTle WHERE ZWT_ZwtId = @id;";
            SqlParameter idParameter = new SqlParameter("@id",SqlDbType.Int);
            idParameter.Value = id;
            System.Data.SqlClient.SqlParameter[] selectParameters = new System.Data.SqlClient.SqlParameter[1];
            selectParameters[0] = idParameter;
            // HandleFailure reads this before RescheduleJob increments it, so it sees the number
            // of retries already made.
            return context.Data.SqlUtils.GetSqlInt(selectSql,true,selectParameters);
        }

        public DateTime GetScheduledStart(int id)
        {
            string selectSql = "SELECT ZWT_DataRekomendowanyStart FROM CDN.ZadaniaWTle WHERE ZWT_ZwtId = @id;";
            SqlParameter idParameter = new SqlParameter("@id",SqlDbType.Int);
            idParameter.Value = id;
            System.Data.SqlClient.SqlParameter[] selectParameters = new System.Data.SqlClient.SqlParameter[1] { idParameter };

            // Indexes the first row directly, so an id with no row makes Rows[0] throw. In
            // HandleFailure, that exception is caught by the scheduling try block.
            return (DateTime)context.Data.SqlUtils.GetSqlDataTable(selectSql, true, selectParameters).Rows[0][0];
        }
    }
}
