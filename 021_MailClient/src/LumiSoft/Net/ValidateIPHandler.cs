namespace LumiSoft.Net
{
    /// <summary>
    /// Represents the method that will handle <b>ValidateIP</b> event.
    /// </summary>
    public delegate void ValidateIPHandler(object sender,ValidateIP_EventArgs e);
}
