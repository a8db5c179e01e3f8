namespace Optima.Common.View.iKsiegowosc24
{

    /// <summary>
    /// Przechowuje bieżącą implementację i przekazuje do niej wywołania.
    /// </summary>
    public class IKsg24SessionEnsurerHolder : IIKsg24SessionEnsurer
    {
#region Public Properties

        public IIKsg24SessionEnsurer Current { get; set; }

#endregion Public Properties

#region Public Methods

        public bool EnsureAuthorizedSilently()
        {
            // With no current implementation set, the call reports success (true).
            return Current?.EnsureAuthorizedSilently() ?? true;
        }

#endregion Public Methods
    }
}
