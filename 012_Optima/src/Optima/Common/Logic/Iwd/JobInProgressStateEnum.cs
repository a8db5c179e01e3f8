/*
 * Job progress states; values 7 to 9 are unused, so the action states start at 10.
 */
namespace Optima.Common.Logic.Iwd
{
    public enum JobInProgressStateEnum
    {
        None = 0,
        Error = 1,
        Warning = 2,
        Info = 3,
        StartJob = 4,
        EndJob = 5,
        NotifyDB = 6,
        StartAction = 10,
        EndAction = 11
    }
}
