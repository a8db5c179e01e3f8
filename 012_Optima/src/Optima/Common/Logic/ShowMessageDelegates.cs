using Optima.Common.Logic.Messages;

namespace Optima.Common.Logic
{
    /// <summary>
    /// Pokazuje komunikat.
    /// </summary>
    /// <param name="context">Aktualny kontekst (operator, firma, sesja, klient itd.).</param>
    /// <param name="messageId">Kod komunikatu.</param>
    /// <param name="parameters">Parametry komunikatu.</param>
    /// <returns>Wynik wyświetlenia komunikatu.</returns>
    public delegate ViewResult ShowMessageDelegate(OptimaContext context, OptimaMessageId messageId, params MessageParameter[] parameters);
}
