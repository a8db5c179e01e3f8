using System.Collections.Generic;
using Optima.Common.Logic.Certificates;

namespace Optima.Common.Logic
{
    /// <summary>
    /// Pobiera zaimportowany w programie klucz do wybranego certyfikatu.
    /// </summary>
    /// <param name="context">Aktualny kontekst (operator, firma, sesja, klient itd.).</param>
    /// <param name="title">Tytuł komunikatu</param>
    /// <param name="body">Opis operacji</param>
    /// <param name="description">Opis sposobu wyboru certyfikatu</param>
    /// <returns>Identyfikator importu klucza.</returns>
    public delegate string SelectCertificateThumbprintDelegate(OptimaContext context, string title, string body, string description);

    /// <summary>
    /// Sprawdza czy zaimportowany w programie klucz do wybranego certyfikatu ma podany identyfikator (oddcisk) w kolumnie Thumbprint.
    /// Jeśli podany, zwraca go natychmiast
    /// Jeśli nie (pusty ciąg znaków), to wyświetla okno wyboru certyfikatu (jak wyżej), a po wyborze zwraca odcisk wskazanego certyfaktu
    /// </summary>
    /// <param name="context">Aktualny kontekst (operator, firma, sesja, klient itd.).</param>
    /// <param name="title">Tytuł komunikatu</param>
    /// <param name="body">Opis operacji</param>
    /// <param name="description">Opis sposobu wyboru certyfikatu</param>
    /// <param name="thumbprintToCheck">Odcisk certyfikatu do sprawdzenia</param>
    /// <returns>Identyfikator importu klucza.</returns>
    public delegate string CheckOrSelectCertificateThumbprintDelegate(OptimaContext context, string title, string body, string description, string thumbprintToCheck);

    /// <summary>
    /// Pobiera ścieżkę do klucza certyfikatu.
    /// </summary>
    /// <param name="context">Aktualny kontekst (operator, firma, sesja, klient itd.).</param>
    /// <param name="title">Tytuł komunikatu</param>
    /// <param name="fileFilter">Filtr typu plików które można wybrać do wskazania klucza</param>
    /// <returns>Id certyfikatu</returns>
    public delegate string SelectCertificateFilePathDelegate(OptimaContext context, string title, string fileFilter);

    /// <summary>
    /// Pobiera do pobrania thumbprint certyfikatu.
    /// </summary>
    /// <param name="context">Aktualny kontekst (operator, firma, sesja, klient itd.).</param>
    /// <param name="title">Tytuł komunikatu</param>
    /// <param name="description">Opis operacji</param>
    /// <param name="certName">Nazwa certyfikatu</param>
    /// <returns>Thumbprint certyfikatu lub null, jak anulowano wybór.</returns>
    public delegate string SelectCertificateThumbprintFromCertStoreDelegate(OptimaContext context, string title, string description, out string certName);

    /// <summary>
    /// Metoda pobierająca parametry certyfikatu kwalifikowanego do podpisu zewnętrznego dokumentów, zapytań, lub zaświadczeń, przy wykorzystaniu karty kryptograficznej.
    /// </summary>
    /// <param name="context">Aktualny kontekst (operator, firma, sesja, klient itd.).</param>
    /// <param name="title">Tytuł komunikatu</param>
    /// <param name="description">Opis operacji</param>
    /// <param name="certificatesToShow">Lista certyfikatów do wyboru</param>
    /// <returns>Wybrany certyfikat.</returns>
    public delegate SigningCertificate SelectCertificateFromCryptographicCardSelectorDelegate(OptimaContext context, string title, string description, List<System.Security.Cryptography.X509Certificates.X509Certificate2> certificatesToShow);
}
