/*
 * Holds one scheduled background job as read-only state: its job type, parameters, run time,
 * optional id and attempt count, all fixed by the constructor and exposed through getters.
 */
using System;
using Optima.Common.Logic.BackgroundJobs;

namespace BackgroundJobScheduling;

internal class ScheduledBackgroundJob
{
	private readonly IBackgroundJobParameters parameters;

	private readonly DateTime scheduledAt;

	private readonly BackgroundJobType jobType;

	private readonly int? id;

	private readonly int attemptCount;

	public int? Id
	{
		get
		{
			return id;
		}
	}

	/// <summary>
	/// The storage retry count is kept as the attempt count and defaults to 0; when no id is
	/// passed, Id stays null.
	/// </summary>
	public ScheduledBackgroundJob(BackgroundJobType jobType, IBackgroundJobParameters parameters, DateTime runAt, int? id = null, int storageRetryCount = 0)
	{
		this.jobType = jobType;
		this.parameters = parameters;
		scheduledAt = runAt;
		this.id = id;
		attemptCount = storageRetryCount;
	}

	public IBackgroundJobParameters GetParameters()
	{
		return parameters;
	}

	public DateTime GetScheduledAt()
	{
		return scheduledAt;
	}

	public BackgroundJobType GetJobType()
	{
		return jobType;
	}

	/// <summary>
	/// The job class is derived from the job type through its extension method, so the two cannot
	/// disagree.
	/// </summary>
	public Type GetJobClassType()
	{
		return GetJobType().GetBackgroundJobClassType();
	}

	public int GetAttemptCount()
	{
		return attemptCount;
	}
}
