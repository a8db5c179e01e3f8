namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// View ids of the settings windows as the AI agent banner names them. No part holds the AI settings
    /// window, so no screen is registered under it: the banner's CreateView call fails and it logs that.
    /// </summary>
    internal static class DtoViewsIds
    {
        public const ViewId SztucznaInteligencja_10_41_104_1648_ID = ViewId.SztucznaInteligencja;
    }
}
