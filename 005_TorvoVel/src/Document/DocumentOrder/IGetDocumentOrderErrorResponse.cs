using TorvoVel.Integration;
using System;

namespace TorvoVel.Document.DocumentOrder;

/// <summary>
/// Odpowiedź zwracająca informację o błędzie w pobraniu zamówienia detalicznego
/// </summary>
public interface IGetDocumentOrderErrorResponse
{
    /// <summary>
    /// Błąd, który wystąpił podczas przetwarzania 
    /// </summary>
    System.Exception Error { get; }

    /// <summary>
    /// Numer zamówienia
    /// </summary>
    string DocumentOrderNumber { get; }
}
