namespace LumiSoft.Net.DNS
{
    /// <summary>
    /// Query class.
    /// </summary>
    public enum DNS_QClass
    {
        /// <summary>
        /// Internet.
        /// </summary>
        IN = 1,

        /// <summary>
        /// Any class.
        /// </summary>
        Any = 255,
    }
}
