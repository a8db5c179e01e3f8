/*
 * Records how an instance update ended: either fully completed, or with only the files replaced
 * and a warning text explaining why.
 */
namespace MilaTo.ServiceBase
{
    public enum InstanceUpdateStatus { Completed, FilesOnly }

    public sealed class InstanceUpdateResult
    {
        public InstanceUpdateStatus Status { get; }
        public string Warning { get; }

        private InstanceUpdateResult(InstanceUpdateStatus status, string warning)
        {
            Status = status;
            Warning = warning;
        }

        public static InstanceUpdateResult Completed() => new InstanceUpdateResult(InstanceUpdateStatus.Completed, null);

        /// <summary>
        /// Internal, so only this assembly can build files-only results, while Completed always
        /// carries a null warning.
        /// </summary>
        internal static InstanceUpdateResult FilesOnly(string warning) =>
            new InstanceUpdateResult(InstanceUpdateStatus.FilesOnly, warning);
    }
}
