namespace Optima.Common.View.Presenters.Strategies
{
    /// <summary>
    /// Standardowa strategia dla obiektów CDNBase.IAdoSession. 
    /// </summary>
    public class AdoSessionSavingStrategy : IDataSavingStrategy
    {
        /// <summary>
        /// Saves the view's COM session after the view approves it.
        /// </summary>
        private readonly IChangeableSessionView adoView;
        private bool allowResyncAfterSave = true;

        public AdoSessionSavingStrategy(IChangeableSessionView view)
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

        #region IDataSavingStrategy Members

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
