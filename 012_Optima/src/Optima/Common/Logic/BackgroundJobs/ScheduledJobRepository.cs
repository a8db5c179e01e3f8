/*
 * Stores background jobs as rows of CDN.ZadaniaWTle, scoped to the logged-in firm's GUID and, for
 * operator-only jobs, to the operator. AddScheduledTask inserts a row, and GetScheduledTasks reads
 * back the jobs this session may run that are still within the registry's retry limit. Running a
 * job is guarded by a lease: TryToTakeTask sets ZWT_Wykonywanie and stamps
 * ZWT_DataOstatniaAktualizacja. UpdateTaskExecutionTime renews that stamp, while ReleaseTasks or
 * UpdateTaskRetries clears the flag. A claim whose stamp is MaxTaskRunningTime seconds old or more
 * may be taken over. All state is shared through the table, so several processes can work against
 * the same rows.
 */
namespace Optima.Common.Logic.BackgroundJobs
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using Common.DataAccess;
    using Newtonsoft.Json;
    using Optima.Common.Helpers;
    using Optima.Common.Logic;

    internal class ScheduledJobRepository
    {
        /// <summary>
        /// Lease length in seconds. Example: a job stamped at 10:00:00 and never renewed can be
        /// claimed again from 10:03:00, when DATEDIFF reaches 180. Holders must renew more often
        /// than this.
        /// </summary>
        private const int MaxTaskRunningTime = 180;

        private readonly OptimaContext _optimaContext;
        private readonly BackgroundJobRegistry _registry;

        public ScheduledJobRepository(OptimaContext optimaContext)
        {
            // The shared registry supplies each job type's kind when inserting and its maximum
            // retry count when loading.
            _registry = BackgroundJobRegistry.Instance;
            _optimaContext = optimaContext;
        }

        public int AddScheduledTask(ScheduledJob jobDefinition)
        {
            var jobType = jobDefinition.GetJobType();
            var parametersSerialized = JsonConvert.SerializeObject(jobDefinition.GetParameters());
            var operatorId = _optimaContext.LoginData.OperatorId;
            var firmGuid = new Guid(_optimaContext.LoginData.Login.Firm.GUID);
            var kind = (byte)_registry.GetKind(jobType);

            // SCOPE_IDENTITY returns the identity generated in this batch's scope, so the returned
            // id belongs to the row just inserted and not to one written by a trigger.
            const string sql = @"INSERT INTO CDN.ZadaniaWTle (ZWT_Typ, ZWT_DataRekomendowanyStart, ZWT_Parametry, ZWT_OpeId, ZWT_BazGuid, ZWT_Kind)
                        VALUES (@jobType, @startTime, @parametersSerialized, @operatorId, @firmGuid, @kind);
                        SELECT CAST(SCOPE_IDENTITY() as int)";

            var parameters = new[]
            {
                new SqlParameter("@jobType", System.Data.SqlDbType.SmallInt) { Value = (short)jobType },
                new SqlParameter("@startTime", System.Data.SqlDbType.DateTime) { Value = jobDefinition.GetStartTime() },
                new SqlParameter("@parametersSerialized", System.Data.SqlDbType.NVarChar, -1) { Value = parametersSerialized },
                new SqlParameter("@operatorId", System.Data.SqlDbType.Int) { Value = operatorId },
                new SqlParameter("@firmGuid", System.Data.SqlDbType.UniqueIdentifier) { Value = firmGuid },
                new SqlParameter("@kind", System.Data.SqlDbType.TinyInt) { Value = kind }
            };

            var createdId = _optimaContext.Data.SqlUtils.GetSqlInt(sql, true, parameters);
            return createdId;
        }

        public void RemoveScheduledTask(int jobId)
        {
            string sqlQuery = $"DELETE FROM CDN.ZadaniaWTle WHERE ZWT_ZwtId = {jobId}";
            _optimaContext.Data.SqlUtils.ExecuteSqlQuery(sqlQuery, true);
        }

        /// <summary>
        /// Deletes the given rows whether or not they are currently claimed, unlike
        /// TryToTakeTaskToDelete.
        /// </summary>
        public void RemoveScheduledTasks(IReadOnlyCollection<int> jobIds)
        {
            // Returning early avoids building "IN ()", which SQL Server rejects.
            if (jobIds.Count == 0)
            {
                return;
            }

            string sqlQuery = "DELETE FROM CDN.ZadaniaWTle WHERE ZWT_ZwtId IN (" + string.Join(",", jobIds) + ")";
            _optimaContext.Data.SqlUtils.ExecuteSqlQuery(sqlQuery, true);
        }

        /// <summary>
        /// Returns id and deserialized parameters for every row of the listed types in the current
        /// firm, with no filter on kind, operator, retry count or claim state.
        /// </summary>
        public IReadOnlyList<(int jobId, IBackgroundJobParameters jobParameters)> GetScheduledJobsWithParams(IReadOnlyCollection<BackgroundJobType> jobType)
        {
            var result = new List<(int jobId, IBackgroundJobParameters jobParameters)>();
            if (jobType.Count == 0)
            {
                return result;
            }

            var firmGuid = new Guid(_optimaContext.LoginData.Login.Firm.GUID);
            const string sqlTemplate = @"SELECT ZWT_ZwtId, ZWT_Typ, ZWT_Parametry
                        FROM CDN.ZadaniaWTle
                        WHERE ZWT_BazGuid = @firmGuid
                          AND ZWT_Typ IN ({0})";
            // Enum values are written into the IN list as integers; only the firm GUID is sent as
            // a parameter. Example: two types 3 and 7 give "ZWT_Typ IN (3,7)".
            var typeList = string.Join(",", jobType.Select(type => (int)type));
            var sql = string.Format(sqlTemplate, typeList);

            var parameters = new[]
            {
                new SqlParameter("@firmGuid", System.Data.SqlDbType.UniqueIdentifier) { Value = firmGuid }
            };

            var tasks = _optimaContext.Data.SqlUtils.GetSqlDataTable(sql, true, parameters).Rows;

            foreach (System.Data.DataRow task in tasks)
            {
                var backgroundJobType = (BackgroundJobType)task["ZWT_Typ"];
                var parameters2 = BackgroundJobParametersSerializer.Deserialize(task["ZWT_Parametry"].ToString(), backgroundJobType);
                result.Add((task["ZWT_ZwtId"].GetInt(), parameters2));
            }

            return result;
        }

        /// <summary>
        /// Selects the firm's System jobs plus OperatorOnly jobs owned by the current operator;
        /// rows of any other kind are never returned. Claimed rows are included, so callers still
        /// have to win TryToTakeTask before running one.
        /// </summary>
        public ICollection<ScheduledJob> GetScheduledTasks()
        {
            var tasks = new List<ScheduledJob>();
            var operatorId = _optimaContext.LoginData.OperatorId;
            var firmGuid = new Guid(_optimaContext.LoginData.Login.Firm.GUID);

            var systemKind = (byte)BackgroundJobKind.System;
            var operatorKind = (byte)BackgroundJobKind.OperatorOnly;

            string sqlTemplate = @"SELECT ZWT_ZwtId, ZWT_Typ, ZWT_DataRekomendowanyStart, ZWT_Parametry, ZWT_RetryCount
                        FROM CDN.ZadaniaWTle
                        WHERE ZWT_BazGuid = @firmGuid
                          AND (ZWT_Kind = {0}
                               OR (ZWT_Kind = {1} AND ZWT_OpeId = @operatorId))";

            // The two kind bytes are formatted into the SQL text as numbers.
            var sql = string.Format(sqlTemplate, systemKind, operatorKind);

            var parameters = new[]
            {
                new SqlParameter("@operatorId", System.Data.SqlDbType.Int) { Value = operatorId },
                new SqlParameter("@firmGuid", System.Data.SqlDbType.UniqueIdentifier) { Value = firmGuid }
            };

            var tasksDataRow = _optimaContext.Data.SqlUtils.GetSqlDataTable(sql, true, parameters).Rows;

            foreach (System.Data.DataRow row in tasksDataRow)
            {
                int jobId = row["ZWT_ZwtId"].GetInt();
                var jobType = (BackgroundJobType)row["ZWT_Typ"];
                var startTime = row["ZWT_DataRekomendowanyStart"].GetDateTime();
                var retryCount = row["ZWT_RetryCount"].GetInt();
                var parameters2 = BackgroundJobParametersSerializer.Deserialize(row["ZWT_Parametry"].ToString(), jobType);
                var task = new ScheduledJob(jobType, parameters2, startTime, jobId, retryCount);

                // Rows past the limit are skipped here but stay in the table. Example: with a
                // maximum of 3, retryCount 3 is returned and 4 is not.
                if (retryCount <= _registry.GetMaxRetries(jobType))
                {
                    tasks.Add(task);
                }
            }

            return tasks;
        }

        /// <summary>
        /// Works as an atomic claim. The UPDATE changes the row only when it is free or its lease
        /// has expired, and OUTPUT 1 yields a row only when something changed. If two workers race,
        /// the second one sees the flag already set with a fresh stamp and gets no rows. GETDATE
        /// uses the database server's clock for both the stamp and the age check.
        /// </summary>
        public bool TryToTakeTask(int id)
        {
            const string sqlQuery = @"
UPDATE CDN.ZadaniaWTle WITH (ROWLOCK)
SET ZWT_Wykonywanie = 1,
    ZWT_DataOstatniaAktualizacja = GETDATE()
OUTPUT 1
WHERE ZWT_ZwtId = @id
  AND (ZWT_Wykonywanie = 0
       OR DATEDIFF(ss, ZWT_DataOstatniaAktualizacja, GETDATE()) >= @timeout);
";
            var parameterId = new SqlParameter("@id", System.Data.SqlDbType.Int) { Value = id };
            var parameterTimeout = new SqlParameter("@timeout", System.Data.SqlDbType.Int) { Value = MaxTaskRunningTime };
            var resDataTable = _optimaContext.Data.SqlUtils.GetSqlDataTable(sqlQuery, true, parameterId, parameterTimeout);
            return resDataTable != null && resDataTable.Rows.Count > 0;
        }

        /// <summary>
        /// Uses the same free-or-expired condition but removes the row. It returns false if another
        /// holder's lease is still live or the row is already gone.
        /// </summary>
        public bool TryToTakeTaskToDelete(int id)
        {
            const string sqlQuery = @"
DELETE FROM CDN.ZadaniaWTle WITH (ROWLOCK)
OUTPUT 1
WHERE ZWT_ZwtId = @id
  AND (ZWT_Wykonywanie = 0
       OR DATEDIFF(ss, ZWT_DataOstatniaAktualizacja, GETDATE()) >= @timeout);
";
            var parameterId = new SqlParameter("@id", System.Data.SqlDbType.Int) { Value = id };
            var parameterTimeout = new SqlParameter("@timeout", System.Data.SqlDbType.Int) { Value = MaxTaskRunningTime };
            var resDataTable = _optimaContext.Data.SqlUtils.GetSqlDataTable(sqlQuery, true, parameterId, parameterTimeout);
            return resDataTable != null && resDataTable.Rows.Count > 0;
        }

        /// <summary>
        /// Checks the id in any firm or kind, not only the current firm's rows.
        /// </summary>
        public bool DoesTaskExist(int id)
        {
            const string sqlQuery = @"
IF EXISTS (SELECT * FROM CDN.ZadaniaWTle WHERE ZWT_ZwtId = @id)
	SELECT 1;
ELSE
	SELECT 0;
";
            var parameterId = new SqlParameter("@id", System.Data.SqlDbType.Int) { Value = id };
            var result = _optimaContext.Data.SqlUtils.GetSqlInt(sqlQuery, true, parameterId);
            return result == 1;
        }

        /// <summary>
        /// Heartbeat for running jobs: jobs without an Id are ignored, and renewing the stamp keeps
        /// their leases from expiring. The flag is left as it is.
        /// </summary>
        public void UpdateTaskExecutionTime(DateTime now, params RunningJob[] jobs)
        {
            var ids = jobs
                .Where(job => job.Id.HasValue)
                .Select(job => job.Id.Value)
                .ToArray();

            if (ids.Length == 0)
            {
                return;
            }

            var sqlParams = new List<SqlParameter>
    {
        new SqlParameter("@startTime", System.Data.SqlDbType.DateTime) { Value = now }
    };

            var paramList = new List<string>();
            // Each id gets its own parameter. Example: three ids produce "IN (@id0,@id1,@id2)",
            // alongside @startTime.
            for (int i = 0; i < ids.Length; i++)
            {
                var paramName = $"@id{i}";
                var sqlParam = new SqlParameter(paramName, System.Data.SqlDbType.Int) { Value = ids[i] };
                sqlParams.Add(sqlParam);
                paramList.Add(paramName);
            }

            string inClause = string.Join(",", paramList);
            string sqlQuery = "UPDATE CDN.ZadaniaWTle SET ZWT_DataOstatniaAktualizacja = @startTime WHERE ZWT_ZwtId IN (" + inClause + ");";

            _optimaContext.Data.SqlUtils.ExecuteSqlQuery(sqlQuery, true, sqlParams.ToArray());
        }

        /// <summary>
        /// Clears only the claim flag; the stamp, retry count and start time stay, so the row can
        /// be claimed again at once.
        /// </summary>
        public void ReleaseTasks(params int[] ids)
        {
            if (ids.Length == 0)
            {
                return;
            }

            var sqlParams = new List<SqlParameter>();
            var paramList = new List<string>();

            for (int i = 0; i < ids.Length; i++)
            {
                var paramName = $"@id{i}";
                var sqlParam = new SqlParameter(paramName, System.Data.SqlDbType.Int) { Value = ids[i] };
                sqlParams.Add(sqlParam);
                paramList.Add(paramName);
            }

            string inClause = string.Join(",", paramList);
            string sqlQuery = "UPDATE CDN.ZadaniaWTle SET ZWT_Wykonywanie = 0 WHERE ZWT_ZwtId IN (" + inClause + ");";

            _optimaContext.Data.SqlUtils.ExecuteSqlQuery(sqlQuery, true, sqlParams.ToArray());
        }

        /// <summary>
        /// In one statement this increments the retry count, moves the recommended start to the
        /// server's current time plus intervalInSeconds, releases the claim and stores the new
        /// parameters. Example: an interval of 300 puts the next start five minutes later. Once the
        /// count passes the registry's maximum, GetScheduledTasks stops returning the row.
        /// </summary>
        public void UpdateTaskRetries(int jobId, int intervalInSeconds, IBackgroundJobParameters jobParameters)
        {
            var jobDefinitionSerialized = JsonConvert.SerializeObject(jobParameters);
            const string sql = @"UPDATE CDN.ZadaniaWTle
                        SET ZWT_RetryCount = ZWT_RetryCount + 1,
                            ZWT_DataRekomendowanyStart = DATEADD(SECOND, @interval, GETDATE()),
                            ZWT_Wykonywanie = 0,
                            ZWT_Parametry = @parametersSerialized
                        WHERE ZWT_ZwtId = @id;";

            var parameters = new[]
            {
                new SqlParameter("@id", System.Data.SqlDbType.Int) { Value = jobId },
                new SqlParameter("@interval", System.Data.SqlDbType.Int) { Value = intervalInSeconds },
                new SqlParameter("@parametersSerialized", System.Data.SqlDbType.NVarChar, -1) { Value = jobDefinitionSerialized }
            };

            _optimaContext.Data.SqlUtils.ExecuteSqlQuery(sql, true, parameters);
        }

        public int GetNumberOfRetries(int jobId)
        {
            const string sqlQuery = "SELECT ZWT_RetryCount FROM CDN.ZadaniaWTle WHERE ZWT_ZwtId = @id;";
            var param = new SqlParameter("@id", System.Data.SqlDbType.Int) { Value = jobId };
            return _optimaContext.Data.SqlUtils.GetSqlInt(sqlQuery, true, param);
        }

        public DateTime GetStartTime(int jobId)
        {
            const string sql = "SELECT ZWT_DataRekomendowanyStart FROM CDN.ZadaniaWTle WHERE ZWT_ZwtId = @id;";
            var param = new SqlParameter("@id", System.Data.SqlDbType.Int) { Value = jobId };
            // Rows[0] throws IndexOutOfRangeException when the id does not exist, and the DateTime
            // cast throws if the column holds DBNull.
            return (DateTime)_optimaContext.Data.SqlUtils.GetSqlDataTable(sql, true, param).Rows[0][0];
        }
    }
}
