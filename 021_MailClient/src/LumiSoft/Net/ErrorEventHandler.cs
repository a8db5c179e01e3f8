namespace LumiSoft.Net
{
    /// <summary>
    /// Represents the method that will handle eroor event.
    /// </summary>
    public delegate void ErrorEventHandler(object sender,Error_EventArgs e);
}
