namespace MidaNo
{
    public enum ItemTestingResultTypes { Success, NoData }

    /// <summary>One test on a configurator setup page: the reply it got and how it ended.</summary>
    public class SetupPageItemTesting
    {
        public string ResponseText { get; set; }
        public ItemTestingResultTypes ItemTestingResultType { get; set; }
    }
}
