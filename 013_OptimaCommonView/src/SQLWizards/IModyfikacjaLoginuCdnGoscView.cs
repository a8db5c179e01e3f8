namespace Optima.Common.View.SQLWizards
{
    /// <summary>
    /// Modyfikacja loginu CDN_Gosc na serwerze SQL.
    /// </summary>
    public interface IModyfikacjaLoginuCdnGoscView : IView
    {
    }
}
