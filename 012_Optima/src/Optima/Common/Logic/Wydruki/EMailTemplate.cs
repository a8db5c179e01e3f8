/*
 * EMailTemplate fetches its data through the repository in two stages, and each stage is guarded
 * by its own flag. Getters call Start or Full, which load only when CanLoad holds. Setters only
 * store their value, so the repository can fill the object while LoadingData is true without
 * starting another load. Save, Remove and LinkPaths pass the object itself to the repository.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic.Wydruki.EMail;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Szablon wiadomości e-mail albo SMS (CDN.MailSzablony). Nazwę i znacznik predefiniowania
    /// repozytorium wczytuje przy pierwszym odczycie, pozostałe pola (temat, treść, adresaci...)
    /// przy pierwszym odczycie któregoś z nich; nowy szablon (ID = 0) niczego nie wczytuje.
    /// </summary>
    public class EMailTemplate : ICloneable<EMailTemplate>
    {
        /// <summary>
        /// Can be null; CanLoad then stays false, so getters return whatever the fields hold and
        /// LinkPaths returns a new empty list.
        /// </summary>
        private readonly IEMailTemplatesRepository m_Repository;
        /// <summary>
        /// A full load also sets this flag, so after LoadFullData, Start never asks for the short
        /// load.
        /// </summary>
        private bool m_StartLoaded;
        private bool m_FullLoaded;

        /// <summary>
        /// Text fields start as empty strings, so a template that is never loaded returns "" rather
        /// than null.
        /// </summary>
        private string m_Name = string.Empty;
        private int m_Predefiniowany;
        private string m_Description = string.Empty;
        private string m_Subject = string.Empty;
        private string m_Body = string.Empty;
        private string m_BodyHTML = string.Empty;
        private string m_Do = string.Empty;
        private string m_Dw = string.Empty;
        private string m_Udw = string.Empty;
        private int m_DefaultMKEID;
        private string m_EditedBy = string.Empty;
        private int m_OpeZalID;
        private string m_OpeZalKod = string.Empty;
        private string m_OpeZalNazwisko = string.Empty;
        private DateTime m_TSZal;
        private int m_OpeModID;
        private string m_OpeModKod = string.Empty;
        private string m_OpeModNazwisko = string.Empty;
        private DateTime m_TSMod;

        public EMailTemplate(int id, IEMailTemplatesRepository repository, TemplateType templateType)
        {
            ID = id;
            m_Repository = repository;
            Templatetype = (int)templateType;
        }

        public int ID { get; set; }

        /// <summary>Rodzaj szablonu (wartość <see cref="TemplateType"/>), zgodny z kolumną MSz_Typ.</summary>
        public int Templatetype { get; set; }

        /// <summary>Prawda, gdy repozytorium właśnie wpisuje dane szablonu (wtedy nic nie jest doczytywane).</summary>
        public bool LoadingData { get; set; }

        /// <summary>
        /// The LoadingData check keeps a getter from starting a nested load while the repository is
        /// writing into this object.
        /// </summary>
        private bool CanLoad
        {
            get { return !LoadingData && ID != 0 && m_Repository != null; }
        }

        private void Start()
        {
            if (!m_StartLoaded && !m_FullLoaded && CanLoad)
                LoadStartData();
        }

        private void Full()
        {
            if (!m_FullLoaded && CanLoad)
                LoadFullData();
        }

        /// <summary>
        /// The flag is set before the repository call. A getter read during loading therefore does
        /// not load again, and if the call throws, the flag stays set and later reads do not retry.
        /// </summary>
        public void LoadStartData()
        {
            m_StartLoaded = true;
            m_Repository.LoadTemplateData(this, false);
        }

        /// <summary>
        /// Both flags are set first. From then on, neither Start nor Full calls the repository
        /// again for this object.
        /// </summary>
        public void LoadFullData()
        {
            m_StartLoaded = true;
            m_FullLoaded = true;
            m_Repository.LoadTemplateData(this, true);
        }

        /// <summary>
        /// For example, with ID 5 and a repository: reading Name calls LoadTemplateData(this,
        /// false). Reading Subject next calls LoadTemplateData(this, true). Any later read of
        /// either property calls nothing.
        /// </summary>
        public string Name { get { Start(); return m_Name; } set { m_Name = value; } }
        public int Predefiniowany { get { Start(); return m_Predefiniowany; } set { m_Predefiniowany = value; } }
        public string Description { get { Full(); return m_Description; } set { m_Description = value; } }
        public string Subject { get { Full(); return m_Subject; } set { m_Subject = value; } }
        public string Body { get { Full(); return m_Body; } set { m_Body = value; } }
        public string BodyHTML { get { Full(); return m_BodyHTML; } set { m_BodyHTML = value; } }
        public string Do { get { Full(); return m_Do; } set { m_Do = value; } }
        public string Dw { get { Full(); return m_Dw; } set { m_Dw = value; } }
        public string Udw { get { Full(); return m_Udw; } set { m_Udw = value; } }
        public int DefaultMKEID { get { Full(); return m_DefaultMKEID; } set { m_DefaultMKEID = value; } }
        public string EditedBy { get { Full(); return m_EditedBy; } set { m_EditedBy = value; } }
        public int OpeZalID { get { Full(); return m_OpeZalID; } set { m_OpeZalID = value; } }
        public string OpeZalKod { get { Full(); return m_OpeZalKod; } set { m_OpeZalKod = value; } }
        public string OpeZalNazwisko { get { Full(); return m_OpeZalNazwisko; } set { m_OpeZalNazwisko = value; } }
        public DateTime TS_Zal { get { Full(); return m_TSZal; } set { m_TSZal = value; } }
        public int OpeModID { get { Full(); return m_OpeModID; } set { m_OpeModID = value; } }
        public string OpeModKod { get { Full(); return m_OpeModKod; } set { m_OpeModKod = value; } }
        public string OpeModNazwisko { get { Full(); return m_OpeModNazwisko; } set { m_OpeModNazwisko = value; } }
        public DateTime TS_Mod { get { Full(); return m_TSMod; } set { m_TSMod = value; } }

        /// <summary>Ścieżki procedur, do których szablon jest podłączony (MailSzablonyPodlaczenia), read from the repository.</summary>
        public IList<string> LinkPaths { get { return CanLoad ? m_Repository.LoadLinkPaths(this) : new List<string>(); } }

        /// <summary>
        /// The object is handed over as it is, and Save itself triggers no load.
        /// </summary>
        public void Save()
        {
            m_Repository.SaveTemplate(this);
        }

        public void Remove()
        {
            m_Repository.RemoveTemplate(this);
        }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public EMailTemplate Clone()
        {
            // MemberwiseClone copies the fields one by one. The copy shares the repository and
            // starts with the original's load flags. Its strings and numbers are separate values,
            // so assigning a property on one object does not change the other.
            return (EMailTemplate)MemberwiseClone();
        }

        /// <summary>
        /// The non-generic Clone forwards to the typed Clone, so both return the same kind of copy.
        /// </summary>
        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}
