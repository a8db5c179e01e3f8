using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using BackgroundJobScheduling;

using JobControl;

using log4net;

using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;

namespace Optima.Common.Logic.BackgroundJobs
{
	/// <summary>
	/// Harmonogram (<see cref="IScheduler"/>) zadań wykonywanych w tle. Zadania mogą być magazynowane w bazie, aby móc kolejkować długo wykonujące się zadania
	/// lub takie, które mogą się nie powieść, np. zadania pracujące nad pobraniem danych z serwisu internetowego.
	/// Jest on odpowiedzialny za wykonanie zakolejkowanych zadań we właściwym czasie.
	/// 
	/// <para>
	/// Implementuje wzorzec IoC (Inversion of Control), dzięki czemu dowolna klasa dziedzicząca po <see cref="IJob"/> może być wykonana przez ten
	/// harmonogram.
	/// </para>
	/// 
	/// <para>
	/// Do wykonywania zadań używany jest framework Quartz.NET.
	/// </para>
	/// </summary>
	public class BackgroundJobScheduler : IDisposable
	{
		private readonly IScheduler _mainScheduler;
		private readonly IScheduler _systemScheduler;
		private readonly OptimaContext _optimaContext;
		private readonly JobStorage.JobRepository _databaseManager;
		private readonly BackgroundJobRegistry _backgroundJobRegistry;
		private readonly HashSet<int> _scheduledStoredJobIds;
		private readonly object _scheduledStoredJobIdsLock;

		private IBackgroundJobContext _backgroundJobContext;

		private static readonly ILog _log = LogManager.GetLogger(typeof(BackgroundJobScheduler));


		/// <summary>
		/// Tworzy nowy obiekt.
		/// 
		/// Uwaga: należy jeszcze wywołać <see cref="Start(IBackgroundJobContext)"/>, aby go uruchomić
		/// </summary>
		public BackgroundJobScheduler(OptimaContext optimaContext)
		{
			_backgroundJobRegistry = BackgroundJobRegistry.Instance;
			_scheduledStoredJobIds = new HashSet<int>();
			_scheduledStoredJobIdsLock = new object();
			_optimaContext = optimaContext;
			_databaseManager = new JobStorage.JobRepository(optimaContext);

			// The main pool gets 5 threads and the system pool 2. _databaseManager must already be
			// assigned here, because the main pool's listeners capture it.
			_mainScheduler = CreateScheduler("OptimaBackgroundJobScheduler-Main", 5, true);
			_systemScheduler = CreateScheduler("OptimaBackgroundJobScheduler-System", 2, false);
		}

		private IScheduler CreateScheduler(string instanceName, int threadCount, bool attachListeners)
		{
			var factory = new Quartz.Impl.StdSchedulerFactory(new QuartzConfig.QuartzConfigBuilder()
				.WithInstanceName(instanceName)
				.WithThreadCount(threadCount)
				.Build());

			var scheduler = factory.GetScheduler().Result;

			// Only the main pool gets listeners. System jobs never have a database status to
			// update, so their completions are not tracked.
			if (attachListeners)
			{
				// Nasłuchujemy na zdarzenia Quartz'a, aby z uwzględnieniem tylko głównego schedulera zaktualizować
				// status zadania w bazie danych.
				var jobListener = new BackgroundJobListeners2.BackgroundJobListener(_databaseManager, this);
				var triggerListener = new BackgroundJobListeners.DefaultBackgroundJobTriggerListener(_databaseManager);

				scheduler.ListenerManager.AddJobListener(jobListener, GroupMatcher<JobKey>.AnyGroup());
				scheduler.ListenerManager.AddTriggerListener(triggerListener, GroupMatcher<TriggerKey>.AnyGroup());
			}

			return scheduler;
		}


		/// <summary>
		/// Uruchamia wątek, który będzie monitorować lokalne zadania i uruchamiać je zgodnie z ich
		/// harmonogramem.
		/// </summary>
		public void Start(IBackgroundJobContext context)
		{
			_backgroundJobContext = context;

			_mainScheduler.Start();
			_systemScheduler.Start();

			_log.Debug($"{nameof(BackgroundJobScheduler)} started (main + system)");
		}


		/// <summary>
		/// Zatrzymuje wątek monitorujący zadania. Metoda zwraca kontrolę po zatrzymaniu wszystkich uruchomionych zadań.
		/// </summary>
		public void Stop()
		{
			// Both pools stop in parallel. Only the main pool releases its jobs in the database,
			// because system jobs are never stored.
			Task.WhenAll(
				StopSchedulerWithClearAsync(_mainScheduler, markFreeInDb: true),
				StopSchedulerWithClearAsync(_systemScheduler, markFreeInDb: false)
			).GetAwaiter().GetResult();

			_log.Debug($"{nameof(BackgroundJobScheduler)} stopped (main + system)");
		}

		/// <summary>
		/// Standby → interrupt → wait-currently-executing → Clear. Uporządkowany stan po Stop().
		/// </summary>
		private async Task StopSchedulerWithClearAsync(IScheduler scheduler, bool markFreeInDb)
		{
			// Standby comes first so no further triggers fire while running jobs are being
			// interrupted and drained.
			await scheduler.Standby();

			// Clearing the set lets the same stored jobs be scheduled again by ScheduleStoredJobs
			// after a later Start.
			if (markFreeInDb)
			{
				lock (_scheduledStoredJobIdsLock)
				{
					_scheduledStoredJobIds.Clear();
				}
			}

			// This snapshot is also the source of the ids released below. A job that starts after
			// this point is not interrupted or released here.
			var executing = await scheduler.GetCurrentlyExecutingJobs();
			var interruptTasks = executing.Select(executingJob => scheduler.Interrupt(executingJob.JobDetail.Key)).ToArray();
			await Task.WhenAll(interruptTasks);

			// Waits until the interrupted jobs actually finish, so their ids are released only
			// after they stop.
			await DrainCurrentlyExecutingJobsAsync(scheduler);

			if (markFreeInDb)
			{
				// Every job running on the main pool must implement IRetryableJob; otherwise this
				// cast throws and the pool is not cleared. Jobs without a JobId were never stored
				// and have nothing to release.
				var leftoverIds = executing
					.Select(executingJob => (IRetryableJob)executingJob.JobInstance)
					.Where(job => job.JobId != null)
					.Select(job => job.JobId.Value)
					.ToArray();
				_databaseManager.ReleaseJobs(leftoverIds);
			}

			// Removes all jobs and triggers that were still waiting, so a later Start begins with
			// an empty plan.
			await scheduler.Clear();
		}

		private async Task DrainCurrentlyExecutingJobsAsync(IScheduler scheduler)
		{
			// Polls every 200 ms and returns only when no job is executing. There is no time
			// limit.
			while (true)
			{
				IReadOnlyCollection<IJobExecutionContext> execs = await scheduler.GetCurrentlyExecutingJobs();
				if (!execs.Any())
				{
					return;
				}

				await Task.Delay(200);
			}
		}


		/// <summary>
		/// Przerywa jednocześnie wszystkie wykonujące się zadania danego typu <paramref name="types"/> i usuwa wszystkie
		/// zakolejkowane w harmonogramie zadania tego typu.
		/// 
		/// <para>
		/// Metoda używana przy anulowaniu harmonogramu wykonywania zadań dla danego typu bądź całej listy.
		/// </para>
		/// 
		/// <para>
		/// Zwraca listę zadań, które zostały anulowane wraz z ich parametrami.
		/// </para>
		/// </summary>
		public IReadOnlyList<(BackgroundJobType Type, IBackgroundJobParameters Parameters)> CancelLocalJobsOfTypes(IReadOnlyCollection<BackgroundJobType> types, int? excludeJobId)
		{
			var result = new List<(BackgroundJobType JobType, IBackgroundJobParameters Parameters)>();
			// A null or empty list cancels nothing and returns an empty result.
			if (types == null || types.Count == 0)
			{
				return result;
			}

			// Dla optymalizacji wykorzystujemy fakt, że typy zadań to typy (Type), co umożliwia słownikowe wyszukiwanie.
			var typeMap = types.Distinct().ToDictionary(t => _backgroundJobRegistry.GetBackgroundJobClassType(t));

			// Zadania wykonujące się w tej chwili pomijamy przy usuwaniu z harmonogramu - obsługuje je druga pętla.
			var plannedInterrupts = new HashSet<JobKey>(_mainScheduler.GetCurrentlyExecutingJobs().GetAwaiter().GetResult().Select(ctx => ctx.JobDetail.Key));

			// 1) usuń zaplanowane (niewykonujące się) zadania, które mają jeden z podanych typów

			foreach (var jobKey in _mainScheduler.GetJobKeys(GroupMatcher<JobKey>.AnyGroup()).GetAwaiter().GetResult())
			{
				if (plannedInterrupts.Contains(jobKey))
				{
					continue;
				}

				var job = _mainScheduler.GetJobDetail(jobKey).GetAwaiter().GetResult();
				// Only stored jobs, which carry "job-id", are removed from the plan. Non-stored
				// jobs of these types stay scheduled.
				if (job != null && typeMap.TryGetValue(job.JobType, out var backgroundJobType) && job.JobDataMap.ContainsKey("job-id"))
				{
					int jobId = job.JobDataMap.GetIntValue("job-id");

					// The database delete decides the outcome. If TryDeleteJob fails, the job
					// stays in the plan and is not reported as cancelled.
					if (job.JobDataMap["parameters"] is IBackgroundJobParameters parameters && _databaseManager.TryDeleteJob(jobId)) // Aktualizuje status w bazie, co pozwala sprawdzić czy zadanie znajduje się wgle w bazie 
					{
						_mainScheduler.DeleteJob(jobKey).GetAwaiter().GetResult();							// Usuwa zadanie
						// The id is dropped from the scheduled set so a later ScheduleStoredJobs
						// does not treat it as already scheduled.
						ForgetScheduledJob(jobId);

						result.Add((backgroundJobType, parameters));										// Dodaj do listy zwracanej
					}
				}
			}

			// 2) przerwij wszystkie wykonujące się zadania tego typu

			foreach (var executingJob in _mainScheduler.GetCurrentlyExecutingJobs().GetAwaiter().GetResult())
			{
				if (typeMap.TryGetValue(executingJob.JobDetail.JobType, out var backgroundJobType))
				{
					// The excluded id is usually the job that called the cancel, so it does not
					// interrupt itself.
					if (excludeJobId != null && (executingJob.JobInstance as IRetryableJob)?.JobId == excludeJobId)
					{
						continue; // Pomijamy zadanie wskazane do wykluczenia
					}

					// Running jobs are interrupted whether or not they are stored. A job without
					// IBackgroundJobParameters is neither interrupted nor reported.
					if (executingJob.JobDetail.JobDataMap["parameters"] is IBackgroundJobParameters parameters)
					{
						InterruptJobIfExists(executingJob.JobDetail.Key);													// Jeżeli nie nastąpi szybkie zakończenie zadania, to lepiej przerwać to wykonywanie niż zwalniać watek tak długo, jak wiele tych zadań
						_mainScheduler.DeleteJob(executingJob.JobDetail.Key).GetAwaiter().GetResult();
						result.Add((backgroundJobType, parameters));
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Interrupts a job if it's trigger still executes running a job
		/// </summary>
		/// <param name="jobDetailKey"></param>
		private void InterruptJobIfExists(JobKey jobDetailKey)
		{
			try
			{
				// Interrupt only signals the job; it does not wait for it to end.
				_mainScheduler.Interrupt(jobDetailKey).GetAwaiter().GetResult();
			}
			catch (Exception ex) // Ignorujemy wszelkie błędy, po prostu kontynuujemy interruptowanie kolejnych zadań
			{
				_log.Warn($"Nie udało się przerwać zadania {jobDetailKey}.", ex);
			}
		}

		/// <summary>
		/// Schedules a job.
		/// </summary>
		/// <param name="jobType">Job type (class)</param>
		/// <param name="parameters">Job Parameters</param>
		public void Schedule(BackgroundJobType jobType, IBackgroundJobParameters parameters)
		{
			// Local time plus a delay. For example, StartInSeconds = 30 starts the job 30 seconds
			// from now.
			DateTime startTime = DateTime.Now.AddSeconds(parameters.StartInSeconds); // Default behavior
			Schedule(jobType, parameters, startTime);
		}


		/// <summary>
		/// Schedules a job in given time.
		/// </summary>
		/// <param name="jobType">Job type (class)</param>
		/// <param name="parameters">Job Parameters</param>
		/// <param name="startTime">Job start date</param>
		public void Schedule(BackgroundJobType jobType, IBackgroundJobParameters parameters, DateTime startTime)
		{
            // Validation throws for a wrong kind. A missing licence instead makes the call
            // silently do nothing.
            ValidateMainPool(jobType);
			if (!HasRequiredLicenses(jobType))
			{
				return;
			}

			ScheduledBackgroundJob jobData = new ScheduledBackgroundJob(jobType, parameters, startTime);
			// Only stored kinds get a database row and an id. Other kinds run once with no
			// persistence.
			int? jobId = _backgroundJobRegistry.GetKind(jobType).IsStored() ? _databaseManager.AddJob(jobData) : (int?)null;
			if (jobId != null)
			{
				// The id is recorded before the job is put into the plan, so a concurrent
				// ScheduleStoredJobs skips it instead of scheduling it twice.
				lock (_scheduledStoredJobIdsLock)
				{
					_scheduledStoredJobIds.Add(jobId.Value);
				}
			}

			ITrigger trigger = TriggerBuilder.Create()
				.StartAt(jobData.GetScheduledAt())
				.Build();

			this.ScheduleJob(_mainScheduler, jobData, trigger, jobId);
			_log.Info($"Scheduled job {jobData.GetJobClassType().Name} to execute at {jobData.GetScheduledAt()}");
		}


		/// <summary>
		/// Schedules a repeating job that will run as scheduled untill <see cref="Stop"/> is called.
		/// </summary>
		/// <param name="jobType">Job type (class)</param>
		/// <param name="parameters">Job Parameters</param>
		public void ScheduleRepeatingJob(BackgroundJobType jobType, IRepeatingBackgroundJobParameters parameters)
		{
			DateTime startTime = DateTime.Now.AddSeconds(parameters.StartInSeconds);
			int secondsInterval = parameters.IntervalInSeconds;
			this.ScheduleRepeatingJob(jobType, parameters, startTime, secondsInterval);
		}


		/// <summary>
		/// Schedules a repeating job that will run as scheduled untill <see cref="Stop"/> is called.
		/// </summary>
		/// <param name="jobType">Job type (class)</param>
		/// <param name="parameters">Job Parameters</param>
		/// <param name="startTime">Time the job will be started at</param>
		/// <param name="secondsInterval">Interval inbetween the jobs (seconds)</param>
		public void ScheduleRepeatingJob(BackgroundJobType jobType, IRepeatingBackgroundJobParameters parameters, DateTime startTime, int secondsInterval)
		{
            ValidateMainPool(jobType);
            if (!HasRequiredLicenses(jobType))
			{
				return;
			}

			ScheduledBackgroundJob jobData = new ScheduledBackgroundJob(jobType, parameters, startTime);
			// The stored row is written once. With secondsInterval = 60, the same job detail then
			// fires every 60 seconds until Stop or cancellation.
			int? jobId = _backgroundJobRegistry.GetKind(jobType).IsStored() ? _databaseManager.AddJob(jobData) : (int?)null;
			if (jobId != null)
			{
				lock (_scheduledStoredJobIdsLock)
				{
					_scheduledStoredJobIds.Add(jobId.Value);
				}
			}

			ITrigger trigger = TriggerBuilder.Create()
				.StartAt(jobData.GetScheduledAt())
				.WithSimpleSchedule(x => x.WithIntervalInSeconds(secondsInterval).RepeatForever())
				.Build();

			this.ScheduleJob(_mainScheduler, jobData, trigger, jobId);
			_log.Info($"Scheduled job {jobData.GetJobClassType().Name} to execute at {jobData.GetScheduledAt()} and repeat every {secondsInterval} seconds");
		}

		/// <summary>
		/// Schedules a system job on a dedicated executor.
		/// <para>
		/// Used for background jobs that must be processed separately from the main
		/// Kind=Main job pool. System jobs are
		/// always processed on their own fixed-size pool and the job type must be
		/// configured as <see cref="BackgroundJobKind.System"/> in <c>BackgroundJobRegistry</c>.
		/// </para>
		/// </summary>
		public void ScheduleSystem(BackgroundJobType jobType, IBackgroundJobParameters parameters)
		{
			// System jobs skip the licence check and are never stored, so no job-id is set and
			// cancellation by type does not reach them.
			ValidateSystemPool(jobType);
			DateTime startTime = DateTime.Now.AddSeconds(parameters.StartInSeconds);
			ScheduledBackgroundJob jobData = new ScheduledBackgroundJob(jobType, parameters, startTime);

			ITrigger trigger = TriggerBuilder.Create()
				.StartAt(jobData.GetScheduledAt())
				.Build();

			this.ScheduleJob(_systemScheduler, jobData, trigger, jobId: null);
			_log.Info($"Scheduled system job {jobData.GetJobClassType().Name} to execute at {jobData.GetScheduledAt()}");
		}

		/// <summary>
		/// Schedules a repeating system job on a dedicated executor.
		/// See <see cref="ScheduleSystem(BackgroundJobType, IBackgroundJobParameters)"/>.
		/// </summary>
		public void ScheduleSystemRepeatingJob(BackgroundJobType jobType, IRepeatingBackgroundJobParameters parameters)
		{
			ValidateSystemPool(jobType);
			DateTime startTime = DateTime.Now.AddSeconds(parameters.StartInSeconds);
			ScheduledBackgroundJob jobData = new ScheduledBackgroundJob(jobType, parameters, startTime);

			ITrigger trigger = TriggerBuilder.Create()
				.StartAt(jobData.GetScheduledAt())
				.WithSimpleSchedule(x => x.WithIntervalInSeconds(parameters.IntervalInSeconds).RepeatForever())
				.Build();

			this.ScheduleJob(_systemScheduler, jobData, trigger, jobId: null);
			_log.Info($"Scheduled system job {jobData.GetJobClassType().Name} to execute at {jobData.GetScheduledAt()} and repeat every {parameters.IntervalInSeconds} seconds");
		}


		/// <summary>
		/// Ładuje z bazy danych zakolejkowane zadania i planuje ich wykonanie.
		/// </summary>
		public void ScheduleStoredJobs()
		{
			// Jobs already in the scheduled set are skipped by TryScheduleStoredJob, so calling
			// this repeatedly does not duplicate them.
			foreach (ScheduledBackgroundJob storedJobData in _databaseManager.GetDueJobs())
			{
				TryScheduleStoredJob(storedJobData);
			}
		}


		/// <summary>
		/// Schedules a stored job once. Safe to call from multiple threads. Returns false if the required licenses are missing
		/// or the job is already scheduled.
		/// </summary>
		internal bool TryScheduleStoredJob(ScheduledBackgroundJob jobData)
		{
			// Only jobs loaded from the database have an id. A null id is a caller error, not a
			// skip.
			if (jobData.Id == null)
			{
				throw new ArgumentException("TryScheduleStoredJob wymaga jobData.Id (stored job)", nameof(jobData));
			}

			int jobId = jobData.Id.Value;

			if (!HasRequiredLicenses(jobData.GetJobType()))
			{
				return false;
			}

			lock (_scheduledStoredJobIdsLock)
			{
				// HashSet.Add returns false if the id is present. This makes the check and the
				// claim one atomic step under the lock.
				if (!_scheduledStoredJobIds.Add(jobId))
				{
					return false;
				}
			}

			try
			{
				ITrigger trigger = TriggerBuilder.Create()
					.StartAt(jobData.GetScheduledAt())
					.Build();

				this.ScheduleJob(_mainScheduler, jobData, trigger, jobId);
			}
			catch
			{
				// Undoes the claim if scheduling fails, so the job can be picked up again on a
				// later load.
				lock (_scheduledStoredJobIdsLock)
				{
					_scheduledStoredJobIds.Remove(jobId);
				}
				throw;
			}

			_log.Info($"Scheduled job {jobData.GetJobClassType().Name} (id={jobId}) to execute at {jobData.GetScheduledAt()}");
			return true;
		}


		/// <summary>
		/// Removes a stored job from the scheduled set.
		/// </summary>
		internal void ForgetScheduledJob(int jobId)
		{
			lock (_scheduledStoredJobIdsLock)
			{
				_scheduledStoredJobIds.Remove(jobId);
			}
		}


		/// <summary>
		/// Passes the currently executing stored jobs, together with the current time, to the job repository.
		/// </summary>
		internal void UpdateStoredJobsTimestamps()
		{
			// Every executing main-pool job must implement IRetryableJob, or the Cast throws. Only
			// stored jobs, which have a JobId, are passed on.
			var executingStoredJobs = _mainScheduler.GetCurrentlyExecutingJobs().Result.Select(executingJob => executingJob.JobInstance).Cast<IRetryableJob>().Where(job => job.JobId != null).ToArray();
			_databaseManager.TouchJobs(DateTime.Now, executingStoredJobs);
		}

		
		/// <summary>
		/// Plans a trigger to start a job
		/// </summary>
		/// <param name="scheduler">Quartz scheduler</param>
		/// <param name="jobData">Job data</param>
		/// <param name="trigger">Job trigger data</param>
		/// <param name="jobId">Job identifier in database or null</param>
		private void ScheduleJob(IScheduler scheduler, ScheduledBackgroundJob jobData, ITrigger trigger, int? jobId)
		{
			IJobDetail job = JobBuilder.Create(jobData.GetJobClassType()).Build();
			job.JobDataMap["parameters"] = jobData.GetParameters();
			// The context is read when the job is scheduled. Jobs scheduled before Start therefore
			// carry the value from before Start, which is null on the first run.
			job.JobDataMap["background-job-context"] = _backgroundJobContext;
			if (jobId != null)
			{
				job.JobDataMap["job-id"] = jobId.Value;
			}

			scheduler.ScheduleJob(job, trigger).GetAwaiter().GetResult(); // Dodaj do planu zadań do wykonania
		}

		private bool HasRequiredLicenses(BackgroundJobType jobType)
		{
			var licensesNeeded = _backgroundJobRegistry.GetLicensesNeeded(jobType);
			// A type with no required licences always passes without asking the licence manager.
			return licensesNeeded.Length == 0 || _optimaContext.LicenseManager.HasLicenses(licensesNeeded);
		}

		private void ValidateMainPool(BackgroundJobType jobType)
		{
			var kind = _backgroundJobRegistry.GetKind(jobType);
			// Any kind for which IsMainPool is true is accepted here. System jobs are rejected
			// toward ScheduleSystem.
			if (!kind.IsMainPool())
			{
				throw new InvalidOperationException($"BackgroundJob {jobType} is configured for Kind={kind}, but was " +
					$"scheduled via main-pool API. Use {nameof(ScheduleSystem)} / {nameof(ScheduleSystemRepeatingJob)} for system jobs.");
			}
		}

		private void ValidateSystemPool(BackgroundJobType jobType)
		{
			var kind = _backgroundJobRegistry.GetKind(jobType);
			// Only the exact System kind is allowed on the system pool.
			if (kind != BackgroundJobKind.System)
			{
				throw new InvalidOperationException($"BackgroundJob {jobType} was scheduled via {nameof(ScheduleSystem)}*, but is configured as " +
					$"Kind={kind}. {nameof(ScheduleSystem)}* requires Kind={nameof(BackgroundJobKind.System)}.");
			}
		}

		public void Dispose()
		{
			try
			{
				// Stop runs first so stored jobs are released before the schedulers shut down.
				// Errors are logged, not rethrown, so Dispose never throws.
				Shutdown();
			}
			catch (Exception ex)
			{
				_log.Error(ex);
			}
		}

		private void Shutdown()
		{
			this.Stop();
			Task.WhenAll(
				_mainScheduler.Shutdown(),
				_systemScheduler.Shutdown()
			).GetAwaiter().GetResult();
		}
	}
}
