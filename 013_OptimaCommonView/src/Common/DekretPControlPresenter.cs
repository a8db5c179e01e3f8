/*
 * Loads and shows one accounting entry for a view. On load it reads the accountancy kind from
 * configuration, builds one COM collection loader for that kind and fills the matching view
 * property. The Id-changed handlers later reload an entry by key, and the preview handlers pass
 * the session, the current item and the collection to an edit view. All three Id handlers share
 * the one loader field, so each looks its key up in whichever collection OnLoad chose. Until
 * OnLoad runs with a session the loader is null, so the handlers yield null items and null
 * collections.
 */
using ADODB;
using Optima.Common.Enums;
using Optima.Common.View.Enums;
using Optima.Common.View.Presenters;
using Optima.Common.Logic;
using Optima.Common.View.ViewResources;
using Common = Optima.Common;
using System.ComponentModel;

namespace Optima.Common.View.Common
{
    public class DekretPControlPresenter : Presenter<IDekretPView>
    {
        /// <summary>
        /// Configuration key whose value OnLoad parses as an integer and casts to AccountancyType.
        /// </summary>
        [Localizable(false)]
        private static string CfgKnfTypKsi = "RodzajKsiegowosci";
        /// <summary>
        /// Set in OnLoad to a loader over CDN.Dekrety, CDN.ZapisyKPR or CDN.Ryczalty with that
        /// collection's key column. It stays null when there is no session or when the kind matches
        /// no case.
        /// </summary>
        private OptimaComLoader dekrety;
        
        public DekretPControlPresenter(IDekretPView view)
            : base(view)
        {
        }

		public void OnDekretIdChanged()
		{
            object dekret = null;
            // An Id of 0 means no entry, so the view gets null instead of a lookup.
            if (dekrety != null && this.View.DekretId != 0)
            {
                dekret = dekrety.LoadItemByKey(this.View.DekretId);
            }
            this.View.Dekret = dekret;
        }

        public void OnKprIdChanged()
        {
            object kpr = null;
            if (dekrety != null && this.View.KprId != 0)
            {
                kpr = dekrety.LoadItemByKey(this.View.KprId);
            }
            this.View.ZapisKPR = kpr;
        }

        public void OnRycIdChanged()
        {
            object ryczalt = null;
            if (dekrety != null && this.View.RycId != 0)
            {
                ryczalt = dekrety.LoadItemByKey(this.View.RycId);
            }
            this.View.Ryczalt = ryczalt;
        }

        public void OnDekretPreview(IEditCollectionItemView editView)
        {
            editView.Session = this.View.Session;
            editView.Item = this.View.Dekret;
            // A null loader gives a null collection, so the edit view gets the item without its
            // collection.
            editView.Collection = dekrety != null ? dekrety.Collection : null;
        }

        public void OnKPIRPreview(IEditCollectionItemView editView)
        {
            editView.Session = this.View.Session;
            editView.Item = this.View.ZapisKPR;
            editView.Collection = dekrety != null ? dekrety.Collection : null;
        }

        public void OnRycPreview(IEditCollectionItemView editView)
        {
            editView.Session = this.View.Session;
            editView.Item = this.View.Ryczalt;
            editView.Collection = dekrety != null ? dekrety.Collection : null;
        }

        protected override void OnLoad()
        {
            base.OnLoad();

            // Without a session no loader can be built, and every handler keeps yielding null.
            if (this.View.Session == null)
            {
                return;
            }

            var typKsiStr = Context.ConfigAccess.GetValue(CfgKnfTypKsi);
            // int.Parse throws if the configured value is not a valid integer.
            var accTypKsiegowosci = int.Parse(typKsiStr);
            this.View.TypKsiegowosci = (AccountancyType) accTypKsiegowosci;
            // Each case builds the loader for its collection and then calls its own Id handler
            // once, so the view shows the entry for an Id already set. Any other kind leaves the
            // loader null.
            switch (this.View.TypKsiegowosci)
            {
                case AccountancyType.Kontowa:
                    dekrety = new OptimaComLoader(this.View.Session, "CDN.Dekrety", "DeN_DeNId", null);
                    OnDekretIdChanged();
                    break;
                case AccountancyType.KPiR:
                    dekrety = new OptimaComLoader(this.View.Session, "CDN.ZapisyKPR", "Kpr_KprId", null);
                    OnKprIdChanged();
                    break;
                case AccountancyType.Ryczaltowa:
                    dekrety = new OptimaComLoader(this.View.Session, "CDN.Ryczalty", "Ryc_RycId", null);
                    OnRycIdChanged();
                    break;
            }
        }
    }
}
