namespace TorvoVel.Main.Implementation
{
    /// <summary>
    /// An id with its code, as mapped from configuration.
    /// </summary>
    [System.Serializable]
    public class IdAndValue : IIdAndValue
    {
        public int? Id { get; set; }
        public string Code { get; set; }
    }
}
