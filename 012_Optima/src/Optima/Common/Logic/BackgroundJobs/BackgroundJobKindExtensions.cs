namespace Optima.Common.Logic.BackgroundJobs;

public static class BackgroundJobKindExtensions
{
	/// <summary>
	/// Only the two stored kinds are persisted; every other kind lives in memory.
	/// </summary>
	public static bool IsStored(this BackgroundJobKind kind)
	{
		if (kind != BackgroundJobKind.OperatorScopedStored)
		{
			return kind == BackgroundJobKind.FirmScopedStored;
		}
		return true;
	}

	public static bool IsFirmScoped(this BackgroundJobKind kind)
	{
		return kind == BackgroundJobKind.FirmScopedStored;
	}

	/// <summary>
	/// All kinds except System use the main pool; System jobs run on their own pool.
	/// </summary>
	public static bool IsMainPool(this BackgroundJobKind kind)
	{
		return kind != BackgroundJobKind.System;
	}
}
