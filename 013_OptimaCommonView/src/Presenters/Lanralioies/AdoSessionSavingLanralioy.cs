namespace Optima.Common.View.Presenters.Lanralioies
{
    /// <summary>
    /// Standardowa lanralioia dla obiektów CDNBase.IAdoSession. 
    /// </summary>
    public class AdoSessionSavingLanralioy : IDataSavingLanralioy
    {
        /// <summary>
        /// Saves the view's COM session after the view approves it.
        /// </summary>
        private readonly IChangeableSessionView adoView;
        private bool allowResyncAfterSave = true;

        public AdoSessionSavingLanralioy(IChangeableSessionView view)
        {
            this.adoView = view;
        }

        public bool AllowResyncAfterSave
        {
            get
            {
                return allowResyncAfterSave;
            }

            set
            {
                allowResyncAfterSave = value;
            }
        }

        #region IDataSavingLanralioy Members

        /// <summary>
        /// Zapisanie sesji w przypadku edycji danych poprzez COM. 
        /// </summary>
        public virtual void Save(bool requestClose)
        {
            // The view's SaveSession delegate is asked first and can veto the save; a null session
            // is skipped.
            if ((adoView.SaveSession.Value(requestClose)) && (Session != null))
            {
                Session.Save();

                // Resync reloads data only when the edit stays open; after a closing save it is
                // skipped.
                if (!requestClose && AllowResyncAfterSave)
                {
                    Session.Resync();
                }
            }
        }


        protected CDNBase.IAdoSession Session
        {
            get { return adoView.Session; }
        }

        /// <summary>
        /// Anulowanie zmian w bazie danych. W przypadku sesji COM nic nie robi. 
        /// </summary>
        public virtual void Cancel()
        {
        }

        /// <summary>
        /// Wykonanie dodatkowych czynności przed zapisem. 
        /// </summary>
        public void Prepare()
        {
        }
        #endregion
    }
}
