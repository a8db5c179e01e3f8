/*
 * Copies company data from a lookup record keyed by NIP (passed as a dynamic object) onto a
 * customer entity, and decides whether a document's bank account number needs verifying for a
 * given amount. Both jobs read the shared context: the configured province list, the OOddzialowa
 * flag and the WeryfRachNiezaleznieOdKwotyDok setting. The two verification overloads apply the
 * same amount rule, built on the limit property.
 */
using System;
using CDNHeal;
using Optima.Common.Helpers;
using Optima.Models.Entities;
using Oaceo.Kk.DataAccess;

namespace Optima.Common.Logic.Helpers.Customer
{
  public class KontrahentUtils
  {
    /// <summary>
    /// Source of the province list and configuration flags used by every member.
    /// </summary>
    private readonly OptimaContext _context;

    public const decimal WERYF_RACH_LIMIT = 15000M;

    public const decimal WERYF_RACH_LIMIT_NOWY = 15000M;

    public KontrahentUtils(OptimaContext context)
    {
      _context = context;
    }

    /// <summary>
    /// Update wartości pól z obiektu pobranego na podstawie NIP-u do obiektu edytowanego.
    /// </summary>
    /// <param name="customer">Rozpoznawany obiekt kontrahenta</param>
    /// <param name="customerData">Dane kontrahenta pobrane na podstawie NIP-u</param>
    /// <param name="calledFromEditForm">True, jeżeli metoda została wywołana przy odpytywaniu bazy na etapie edycji obiektu ICDNHeal.Kontrahent</param>
    public void AktualizujDaneGusKontrahenta(ref IKontrahent customer, dynamic customerData, bool calledFromEditForm)
    {
      // Callers other than the edit form leave struck-off entities' data untouched, but the later
      // check still marks them inactive.
      if (calledFromEditForm || !customerData.Wykreslony)
      {
        string nazwa1 = "", nazwa2 = "", nazwa3 = "";
        NameSplitter.Split(customerData.Nazwa, 50, 50, out nazwa1, out nazwa2, out nazwa3);
        // Spaces are removed before a case-insensitive match against the configured provinces, and
        // no match yields an empty string rather than null.
        string wojewodztwoDanych = customerData.Wojewodztwo.Replace(" ", String.Empty);
        var wojewodztwo = _context.ConfigService.Wojewodztwa.Find<string>(w => w.Equals(wojewodztwoDanych,
          StringComparison.CurrentCultureIgnoreCase)) ?? String.Empty;
        var nrDomu = (string) customerData.NrNieruchomosci;
        var nrLokalu = (string) customerData.NrLokalu;

        // House and flat numbers are adjusted together by reference before being assigned.
        PostAddressHelper.ConvertHouseNumber(ref nrDomu, ref nrLokalu);
        customer.Nip = customerData.Nip;
        customer.Regon = customerData.Regon;
        customer.Nazwa1 = nazwa1;
        customer.Nazwa2 = nazwa2;
        customer.Nazwa3 = nazwa3;
        customer.Adres.Kraj = "Polska";
        customer.KrajISO = "PL";
        customer.Adres.Wojewodztwo = wojewodztwo;
        customer.Adres.Powiat = customerData.Powiat;
        customer.Adres.Miasto = customerData.Miejscowosc;
        // With OOddzialowa set, the street is taken whole and the house and flat numbers are not
        // set; otherwise the street without a number is stored with separate numbers.
        if (_context.ConfigAccess.OOddzialowa)
        {
          customer.Adres.Ulica = customerData.Ulica;
        }
        else
        {
          customer.Adres.Ulica = customerData.UlicaBezNr;
          customer.Adres.NrDomu = nrDomu;
          customer.Adres.NrLokalu = nrLokalu;
        }

        customer.Adres.KodPocztowyZKreska = customerData.KodPocztowy;
        customer.Adres.Poczta = customerData.Poczta;

        // Contact fields are filled only when empty on the customer and present in the data, so
        // existing values are kept.
        if (string.IsNullOrEmpty(customer.Telefon) && !string.IsNullOrEmpty(customerData.Telefon))
        {
          customer.Telefon = customerData.Telefon;
        }

        if (string.IsNullOrEmpty(customer.Fax) && !string.IsNullOrEmpty(customerData.Fax))
        {
          customer.Fax = customerData.Fax;
        }

        if (string.IsNullOrEmpty(customer.Email) && !string.IsNullOrEmpty(customerData.EMail))
        {
          customer.Email = customerData.EMail;
        }

        if (string.IsNullOrEmpty(customer.URL) && !string.IsNullOrEmpty(customerData.Url))
        {
          customer.URL = customerData.Url;
        }
      }

      // Runs whatever calledFromEditForm is, so a struck-off entity is always flagged inactive.
      if (customerData.Wykreslony)
      {
        customer.Nieaktywny = 1;
      }
    }

    /// <summary>
    /// Returns false when the WeryfRachNiezaleznieOdKwotyDok setting is on, which drops the amount
    /// limit to zero.
    /// </summary>
    public bool CzyObowiazujeLimitKwotyPrzyWeryfikacjiNumeruRachunku
    {
      get
      {
        if (_context.ConfigAccess.GetBoolValue("WeryfRachNiezaleznieOdKwotyDok"))
        {
          return false;
        }

        return true;
      }
    }

    /// <summary>
    /// Sprawdzenie, czy weryfikować numer rachunku na dokumencie dla danej kwoty dokumentu
    /// </summary>
    public bool CzyWeryfikowacNumerRachunkuDlaDanejKwoty(decimal _kwota, bool _sprawdzUjemne = false, bool _bezLimitu = false)
    {
      // Example: with the limit in force, 15000 gives false because the comparison is strict,
      // while 15000.01 gives true. When _sprawdzUjemne is set, -15000.01 gives true and no
      // positive amount qualifies. With a zero limit, any nonzero amount of the checked sign
      // qualifies, and zero never does.
      var limitKwoty = 15000M;

      if ((!CzyObowiazujeLimitKwotyPrzyWeryfikacjiNumeruRachunku) || (_bezLimitu))
      {
        limitKwoty = 0M;
      }

      if (_sprawdzUjemne)
      {
        if (_kwota < -limitKwoty)
        {
          return true;
        }
      }
      else
      {
        if (_kwota > limitKwoty)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Sprawdzenie, czy weryfikować numer rachunku na dokumencie dla danej kwoty dokumentu
    /// </summary>
    public bool CzyWeryfikowacNumerRachunkuDlaDanejKwoty(decimal _kwota, DateTime _data, bool _sprawdzUjemne = false, bool _bezLimitu = false)
    {
      // Applies the same rule and limit as the overload without a date.
      var limitKwoty = 15000M;

      if ((!CzyObowiazujeLimitKwotyPrzyWeryfikacjiNumeruRachunku) || (_bezLimitu))
      {
        limitKwoty = 0M;
      }

      if (_sprawdzUjemne)
      {
        if (_kwota < -limitKwoty)
        {
          return true;
        }
      }
      else
      {
        if (_kwota > limitKwoty)
        {
          return true;
        }
      }

      return false;
    }
  }
}
