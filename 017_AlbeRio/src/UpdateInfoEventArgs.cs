using System;

namespace AlbeRio
{
    /// <summary>
    /// The update an update check found: the version installed here, the version on offer and
    /// where its installer is downloaded from.
    /// </summary>
    public class UpdateInfoEventArgs : EventArgs
    {
        public Version InstalledVersion { get; set; }
        public Version CurrentVersion { get; set; }
        public string DownloadURL { get; set; }
    }
}
