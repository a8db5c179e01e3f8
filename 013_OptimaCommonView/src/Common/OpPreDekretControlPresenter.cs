/*
 * Presents the posting draft (pre-dekret) of an accounting document as an editable sublist of its
 * Elementy, and exposes the draft's header values to the view. AttachPreDekret is the step that
 * builds the account-name dictionary for the accounting period and binds the collection. The
 * header properties go through PreDekret, which re-reads the document's PreDekretLink on every
 * call, so they return zero or null, or do nothing, when there is no document or no draft. The
 * period ID is stored when a draft is attached and is otherwise taken lazily from configuration.
 * The period checks compare dates against that period's opening and closing dates from the config
 * service, and the side labels and settlement codes format list columns.
 */
using System;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;
using CDNKH;
using System.ComponentModel;
using CDNHeal;
using Optima.Common.Logic.Resources;
using Optima.Common.Helpers;
using Optima.Common.View.Properties;
using StatusRozrachunku = Optima.Common.Logic.Services.RozrachunkiUtils.StatusRozrachunku;

namespace Optima.Common.View.Common
{
    public class OpPreDekretControlPresenter : ComSublistPresenter
    {
        protected IDokumentKsiegowany dokumentKsiegowany = null;
        protected KontoDictionary kontoDictionary = null;
        /// <summary>
        /// Null until a draft is attached. The OkresObrachunkowyID property fills it from
        /// configuration on first read, but the period checks below read the field directly and
        /// treat null as no restriction.
        /// </summary>
        protected long? okresObrachunkowyID = null;
        /// <summary>
        /// Zero means the side-name setting has not been read yet, so a configured value of 0
        /// causes a fresh configuration read on every call.
        /// </summary>
        protected int typNazwyStronKsiegowych = 0;

        /// <summary>
        /// The sublist works on the draft's Elementy collection set by AttachPreDekret, with no data source.
        /// </summary>
        public OpPreDekretControlPresenter(IDokumentKsiegowany dokumentKsiegowany, IComSublistView view)
            : base(view, (GetDataSourceDelegate)null)
        {
            this.dokumentKsiegowany = dokumentKsiegowany;
        }
        public void AttachPreDekret(IDekret APreDekret)
        {
            if (APreDekret == null)
                return;
            // Any draft type other than Hs or Kp is overwritten to Hs on the passed draft itself,
            // so attaching can change the draft.
            if ((APreDekret.TypDekretu != (int)TypDekretu.Hs) && (APreDekret.TypDekretu != (int)TypDekretu.Kp))
                APreDekret.TypDekretu = (int)TypDekretu.Hs;
            okresObrachunkowyID = APreDekret.OObId;
            // Built through the property, so the period just taken from the draft is used, with
            // the configured current period as the fallback only while the field is null. A new
            // dictionary replaces any earlier one on every attach.
            kontoDictionary = new KontoDictionary(Context, "Acc_Nazwa", OkresObrachunkowyID);

            // Without a document, the dictionary is set up but the view collection is left
            // unbound.
            if (dokumentKsiegowany == null)
                return;
            IDekret _prdek = dokumentKsiegowany.PreDekretLink as IDekret;
            // jeżeli pre-dekret zapisany w bazie, to wypełniamy dictionary konta
            if (_prdek != null && _prdek.ID != 0)
                this.kontoDictionary.GenerateFromDeNID(_prdek.ID);
            this.View.Collection = APreDekret.Elementy;
        }
        public void AttachPreDekret()
        {
            if (dokumentKsiegowany == null)
                return;
            IDekret _prdek = dokumentKsiegowany.PreDekretLink as IDekret;
            // A document with no linked draft passes null, which the overload ignores, so the
            // previous binding stays in place.
            AttachPreDekret(_prdek);
        }
        public long OkresObrachunkowyID
        {
            get
            {
                // Stores the configured current period in the field on first read, so
                // configuration is read at most once until AttachPreDekret overwrites the field.
                okresObrachunkowyID = okresObrachunkowyID == null ? Context.ConfigAccess.GetIntValue("BiezOkresObr") : okresObrachunkowyID;
                return okresObrachunkowyID.Value;
            }
        }

        /// <summary>
        /// Dokument ksiegowy.
        /// </summary>
        public IDokumentKsiegowany DokumentKsiegowany
        {
            get
            {
                return dokumentKsiegowany;
            }
        }

        /// <summary>
        /// Predekret dokumentu ksiegowego.
        /// </summary>
        public IDekret PreDekret
        {
            get
            {
                if (dokumentKsiegowany == null)
                    return null;
                return dokumentKsiegowany.PreDekretLink as IDekret;
            }
        }
        /// <summary>
        /// Data dokumentu pre-dekretu.
        /// </summary>
        public DateTime? DataDokumentu
        {
            get
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return null;
                return _prdek.DataDok;
            }
            set
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return;
                // A null value is ignored, as in DataKsiegowania.
                if (value == null)
                    return;
                _prdek.DataDok = value.Value;
            }
        }

        /// <summary>
        /// Id dziennika predekretu dokumentu ksiegowego.
        /// </summary>
        public long? DziennikId
        {
            get
            {
                IDekret _prdek = PreDekret;
                // Returns 0 rather than null when there is no draft, so callers cannot tell a
                // missing draft from a missing journal by the value.
                if (_prdek == null)
                    return 0;
                return _prdek.DziID;
            }
            set
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return;
                // Null is mapped to 0, and 0 is never written, so this setter cannot clear the
                // journal. For example, 5 sets DziID to 5, while null or 0 keeps the previous
                // journal.
                int _value = (int)(value = value == null ? 0 : value).Value;
                if (_value != 0)
                    _prdek.DziID = _value;
            }
        }

        /// <summary>
        /// Id schematu dokumentu ksiegowego.
        /// </summary>
        public long SchematId
        {
            get
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return 0;
                return _prdek.WzorzecId;
            }
            set
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return;
                // The long ID is narrowed to int for the draft's field.
                _prdek.WzorzecId = (int)value;
            }
        }

        /// <summary>
        /// Data ksiegowania predekretu dokumentu ksiegowego.
        /// </summary>
        public DateTime? DataKsiegowania
        {
            get
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return null;
                return _prdek.DataDok;
            }
            set
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return;
                if (value == null)
                    return;
                _prdek.DataDok = value.Value;
            }
        }

        /// <summary>
        /// Kwota predekretu dokumentu ksiegowego po stronie Wn.
        /// </summary>
        public decimal Wn
        {
            get
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return decimal.Zero;
                return _prdek.KwotaWN;
            }
            set
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return;
                _prdek.KwotaWN = value;
            }
        }

        /// <summary>
        /// Kwota predekretu dokumentu ksiegowego po stronie Ma.
        /// </summary>
        public decimal Ma
        {
            get
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return decimal.Zero;
                return _prdek.KwotaMA;
            }
            set
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return;
                _prdek.KwotaMA = value;
            }
        }

        public void ReloadData()
        {
            AttachPreDekret();
            // Re-attaching first refreshes the account dictionary and the bound collection from
            // the current draft, and then the base presenter reloads its source.
            ReloadDataSource();
        }
        /// <summary>
        /// Zwraca nazwę ID konta z kontoDictionary
        /// </summary>
        /// <param name="accID">AccID konta</param>
        /// <returns>Nazwa konta</returns>
        public string NazwaKonta(object accID)
        {
            // Returns an empty string until a draft is attached, because the dictionary is only
            // created in AttachPreDekret.
            if (accID != null && kontoDictionary != null)
                return kontoDictionary.Value(accID);
            return "";
        }

        /// <summary>
        /// Zwraca kod statusu rozrachunku dla skrócowego wyświetlania w liście
        /// </summary>
        /// <param name="AStatusRozrachunku"></param>
        /// <returns></returns>
        [Localizable(false)]
        public string StatusRozrachunkuShortString(object AStatusRozrachunku)
        {
            // Null and DBNull give "-", the same code as Niepodlega. Values outside the four
            // listed states give an empty string.
            if (AStatusRozrachunku.IsNullOrDBNull() == false)
            {
                // Unboxing needs the boxed value to be this enum or its underlying integer type,
                // otherwise the cast throws.
                StatusRozrachunku _status = (StatusRozrachunku)AStatusRozrachunku;
                switch (_status)
                {
                    case StatusRozrachunku.Niepodlega: return "-";
                    case StatusRozrachunku.Nierozliczony: return "T";//TAK
                    case StatusRozrachunku.RozliczonyCzesciowo: return "C";
                    case StatusRozrachunku.RozliczonyCalkowicie: return "R";
                    default: return "";
                }
            }
            return "-";
        }

        public string NazwaStronyWN(string APrefix, string ASufix, bool AShortName)
        {
            // Shares the cached setting with NazwaStronyMA, so whichever runs first reads it for
            // both.
            if (typNazwyStronKsiegowych == 0)
                typNazwyStronKsiegowych = OptimaContext.Instance.ConfigAccess.GetIntValue("TypStronKsiegowych");
            // The label is the chosen resource text placed between the caller's prefix and suffix;
            // for example, prefix "(" and suffix ")" wrap it in parentheses.
            if (typNazwyStronKsiegowych == (int)TypNazwyStron.PoPolsku)
                return APrefix + (AShortName ? Properties.Resources.NazwaStronyWN_1_1 : Properties.Resources.NazwaStronyWN_2_1) + ASufix;
            else
                return APrefix + (AShortName ? Properties.Resources.NazwaStronyWN_2_1 : Properties.Resources.NazwaStronyWN_2_2) + ASufix;

        }
        public string NazwaStronyMA(string APrefix, string ASufix, bool AShortName)
        {
            if (typNazwyStronKsiegowych == 0)
                typNazwyStronKsiegowych = OptimaContext.Instance.ConfigAccess.GetIntValue("TypStronKsiegowych");
            if (typNazwyStronKsiegowych == (int)TypNazwyStron.PoPolsku)
                return APrefix + (AShortName ? Properties.Resources.NazwaStronyMA_1_1 : Properties.Resources.NazwaStronyMA_2_1) + ASufix;
            else
                return APrefix + (AShortName ? Properties.Resources.NazwaStronyMA_2_1 : Properties.Resources.NazwaStronyMA_2_2) + ASufix;
        }
        /// <summary>
        /// Zwraca true jezeli wybrana jest obsluga walut na karcie opcji w KSH
        /// </summary>
        public bool ObslugaKontWalutowych
        {
            get
            {
                // Compares the config service's setting with 0, so only a stored 0 yields true.
                return Context.ConfigService.ObslugaKontWalutowych == 0;
            }
        }

        /// <summary>
        /// Sprawdza, czy data ksiegowania dokumentu jest wewnatrz biezacego okresu obrachunkowego.
        /// </summary>
        /// <param name="AShowMessage">Czy pokazywac komunikat jezeli data nie jest z okresu obrachunkowego.</param>
        /// <returns>Czy data ksiegowania jest w biezacym okresie obrachunkowym.</returns>
        public bool DataKsiegowaniaWOkresie(bool AShowMessage)
        {
            bool _result = true;
            DateTime? _dataKsiegowania = DataKsiegowania;
            // Without a booking date, or with no period attached yet, the date counts as inside
            // the period. Both bounds are inclusive, so a date equal to the opening or the closing
            // date passes.
            if (_dataKsiegowania.HasValue && okresObrachunkowyID.HasValue)
            {
                DateTime _dataKsiegowaniaValue = _dataKsiegowania.Value;
                if (_dataKsiegowaniaValue < Context.ConfigService.DataOtwarciaOkresuObrachunkowego((int)okresObrachunkowyID.Value)
                    || _dataKsiegowaniaValue > Context.ConfigService.DataKoncowaOkresuObrachunkowego((int)okresObrachunkowyID.Value))
                {
                    _result = false;
                }
            }
            // Message b_3_003 is shown only for a failed check and only when the caller asks for
            // it; the returned result is the same either way.
            if (AShowMessage && (_result == false))
                Context.MessageShower.ShowMessage(OptimaMessageId.b_3_003);
            return _result;
        }
        /// <summary>
        /// Sprawdzia czy data należy do biezącego okresu obrachunkowego
        /// </summary>
        /// <param name="ADate">Data do sprawdzenia</param>
        /// <returns>true jeśli data należy do okresu obrachunkowego False jeśli data poza okresem obrachunkowym</returns>
        public bool DataWOkresie(DateTime ADate)
        {
            bool _result = true;
            // Unlike the property, this reads the field, so before AttachPreDekret every date is
            // accepted instead of being checked against the configured current period.
            if (okresObrachunkowyID.HasValue)
            {
                if (ADate < Context.ConfigService.DataOtwarciaOkresuObrachunkowego((int)okresObrachunkowyID.Value)
                    || ADate > Context.ConfigService.DataKoncowaOkresuObrachunkowego((int)okresObrachunkowyID.Value))
                {
                    _result = false;
                }
            }
            return _result;
        }
        public int ElementyCount
        {
            get
            {
                IDekret _prdek = PreDekret;
                if (_prdek == null)
                    return 0;
                // Counts the rows of the draft currently linked to the document, which is read
                // afresh here rather than taken from the collection bound at attach time.
                return _prdek.Elementy.Count;

            }
        }
        public override string GetDeleteDescription(object item)
        {
            DekretElement _pde = item as DekretElement;
            // Draft rows are described by their Lp number in the delete prompt; any other item
            // falls back to a generic resource text.
            if (_pde != null)
                return Convert.ToString(_pde.Lp);
            else
                return Properties.Resources.predekretacji;
        }
    }
}
