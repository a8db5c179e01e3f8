using System.ComponentModel;
using CDNBase;

namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// Base class for module services
    /// </summary>
    public class BaseModuleService : System.IDisposable
    {
        private CDNBase.IAdoSession session = null;

        protected readonly OptimaContext context;
        private Optima.Common.IOptimaAccess optimaAccess;

        /// <summary>
        /// Subscribes to the context event, so the instance stays referenced by the context until
        /// Dispose is called.
        /// </summary>
        protected BaseModuleService(OptimaContext context)
        {
            this.context = context;

            this.SetOptimaAccess(context.OptimaAccess);
            context.OptimaAccessChanged += this.OptimaAccessChanged;
        }

        protected Optima.Common.DataAccess.IDataContext DataContext => this.context.Data;

        /// <summary>
        /// Otwiera kolekcję o podanej nazwie w nowej sesji
        /// </summary>
        /// <param name="collectionId">nazwa poszukiwanego kolekcji</param>
        /// <returns>kolekcja o podanej nazwie</returns>
        protected CDNBase.IAdoCollection GetCollection([Localizable(false)] string collectionId)
        {
            // Each call replaces the stored session; only the most recent one is kept in the
            // field.
            this.session = context.OptimaAccess.CreateSession();

            // Returns null when the created object is not an IAdoCollection.
            return (ICollection)this.session.CreateObject(collectionId, null) as IAdoCollection;
        }

        /// <summary>
        /// Otwiera kolekcję o podanej nazwie w podanej sesji
        /// </summary>
        /// <param name="collectionId">nazwa szukanej kolekcji</param>
        /// <returns>kolekcja o podanej nazwie</returns>
        protected CDNBase.IAdoCollection GetCollection([Localizable(false)] string collectionId, CDNBase.ISession session)
        {
            // A null session falls back to opening a new session, which also overwrites the stored
            // one.
            if (session == null)
            {
                return GetCollection(collectionId);
            }

            return (ICollection)session.CreateObject(collectionId, null) as IAdoCollection;
        }

        /// <summary>
        /// Metoda wywoływana po odswieżeniu konfiguracji. 
        /// Powinna być przeciążona, jeśli klasa przechowuje dane z konfiguracji w polach cache-ujących
        /// </summary>
        protected virtual void ClearCacheOnConfigurationRefreshed()
        {
            // Overrides that cache configuration data should call this base so the stored session
            // is dropped too.
            this.session = null;
        }

        private void OptimaAccessChanged(object sender, System.EventArgs e)
        {
            this.SetOptimaAccess(context.OptimaAccess);
        }

        private void SetOptimaAccess(Optima.Common.IOptimaAccess optimaAccess)
        {
            // Unsubscribe from the previous access first; otherwise a replaced access keeps
            // raising refresh events into this instance.
            if (this.optimaAccess != null)
            {
                this.optimaAccess.ConfigurationRefreshed -= this.OptimaAccessConfigurationRefreshed;
            }

            this.optimaAccess = optimaAccess;

            if (this.optimaAccess != null)
            {
                this.optimaAccess.ConfigurationRefreshed += this.OptimaAccessConfigurationRefreshed;
            }
        }

        private void OptimaAccessConfigurationRefreshed(object sender, System.EventArgs e)
        {
            this.ClearCacheOnConfigurationRefreshed();
        }

        #region IDisposable Members

        public virtual void Dispose()
        {
            // Passing null detaches the refresh handler before the context subscription is
            // removed.
            this.SetOptimaAccess(null);
            context.OptimaAccessChanged -= this.OptimaAccessChanged;
        }

        #endregion
    }
}
