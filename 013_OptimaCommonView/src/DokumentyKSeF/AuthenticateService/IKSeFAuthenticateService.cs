namespace Optima.Common.View.DokumentyKSeF.AuthenticateService
{
    /// <summary>
    /// Generates or revokes the e-invoice token; the bool reports whether it succeeded.
    /// </summary>
    public interface IKSeFAuthenticateService
    {
        /// <summary>
        /// Generuj token na podstawie certyfikatów patnika np.
        /// </summary>
        bool GenerateToken();
        /// <summary>
        /// Usuń token z systemu na podstawie certyfikatu patnika np.
        /// </summary>
        bool RevokeToken();
    }
}
