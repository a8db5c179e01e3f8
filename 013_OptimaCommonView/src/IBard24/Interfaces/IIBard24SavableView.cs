namespace Optima.Common.View.IBard24.Interfaces
{
    /// <summary>
    /// Interfejs ISavableView dla iBard24.
    /// </summary>
    public interface IIBard24SavableView
    {
        /// <summary>
        /// Uploads a local file; deleteLocalFile removes the local copy afterwards.
        /// </summary>
        void SaveIBard24File(string localPath, string destinationPath, bool deleteLocalFile);
    }
}
