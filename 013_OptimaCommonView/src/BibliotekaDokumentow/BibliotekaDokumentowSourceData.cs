using System.Collections.Generic;
using CDNBase;
using Optima.Common.Helpers;
using SessionTwo = CDNBase.IAdoSession;
using Optima.Common.Logic;

namespace Optima.Common.View.BibliotekaDokumentow
{
    /// <summary>
    /// Klasa służąca do przekazywania danych źródłowych dla delegata BibliotekaDokumentowAddControlers
    /// </summary>
    public class BibliotekaDokumentowSourceData
    {
        #region Private fields

        private ICollection _bibliotekaDok = null;
        TypAndIdAndAtrID _sourceDokument = null;
        int userID = 0;
        private Optima.Common.Logic.OptimaContext _context = null;

        #endregion Private fields


        #region Public properties

        /// <summary>
        /// Biblioteka dokumentów dołączona do obiektu źródłowego ("clon")
        /// </summary>
        public ICollection Collection
        {
            get { return _bibliotekaDok; }
            set { this._bibliotekaDok = value; }
        }

        /// <summary>
        /// Obiekt "źródłowy" dla biblioteki dokumentów
        /// </summary>
        public TypAndIdAndAtrID SourceDocument
        {
            get { return _sourceDokument; }
            set { _sourceDokument = value; }
        }

        /// <summary>
        /// Identyfikator obiektu głównego (takiego na podstawie którego szukana jest biblioteka dokumentów)
        /// </summary>
        public TypAndId ParentDocument
        {
            get
            {
                // With no source document an empty TypAndId is returned rather than null, so
                // callers never need a null check.
                if (this.SourceDocument != null)
                    return new TypAndId(this.SourceDocument.Typ, this.SourceDocument.Id);
                else
                    return new TypAndId();
            }
        }

        /// <summary>
        /// Właściciel biblioteki dokumentów - identyfikator operatora "zalogowanego"
        /// </summary>
        public int UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        /// <summary>
        /// Kontekst aplikacji
        /// </summary>
        public OptimaContext Context
        {
            // Falls back to the shared OptimaContext.Instance and caches it, so passing null to
            // the constructor still yields a context.
            get { return _context ?? (_context = OptimaContext.Instance); }
            set { _context = value; }
        }

        /// <summary>
        /// Sesja z bazyDanych
        /// </summary>
        public SessionTwo Session
        {
            get
            {
                // Throws when Collection is null; the session is taken from the attached
                // collection, so the collection must be set before this is read.
                return (SessionTwo)this.Collection.Session;
            }
        }

        #endregion Public properties


        #region Public methods

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="context">Kontekst aplikacji</param>
        /// <param name="bibliotekaDokColl">Podłączona biblioteka dokumentów</param>
        /// <param name="sourceDok">Szablon dokumentu "nadrzędnego"</param>
        /// <param name="operatorId">Identyfikator operatora</param>
        public BibliotekaDokumentowSourceData(OptimaContext context, ICollection bibliotekaDokColl, TypAndIdAndAtrID sourceDok, int operatorId)
        {
            // Context is assigned through the property, so a null context is resolved lazily on
            // first read rather than kept as null.
            this.Context = context;
            this.Collection = bibliotekaDokColl;
            this.SourceDocument = sourceDok;
            this.UserID = operatorId;
        }


        /// <summary>
        /// Odświeżenie danych
        /// </summary>
        public void Reload(IBibliotekaDokumentowAddToView bibliotekaDokumentowAddToView)
        {
            ((IAdoCollection)this.Collection).Reload();

            // The collection is reloaded even with no view; only the sublist refresh depends on
            // the view being present.
            if (bibliotekaDokumentowAddToView != null)
            {
                bibliotekaDokumentowAddToView.BibliotekaDokumentowSublist.ReloadDataSource();
            }
        }
        #endregion Public methods
    }
}
