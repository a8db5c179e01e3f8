/*
 * Loads the record that a configuration-group form edits. When the presenter loads, it picks the
 * record set from the view's type and takes the loader's current item as the group. It then stamps
 * the group with that type and hands it to the view.
 */
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Definicje
{
    public class DDfSeriaEdycjaPresenter : ComEditPresenter<IDDfSeriaEdycjaView>
    {
        private CDNHeal.ICfgGrupa _seria;

        public DDfSeriaEdycjaPresenter(IDDfSeriaEdycjaView view) : base(view)
        {
        }

        protected override void OnLoad()
        {
            base.OnLoad();

            LoadSeria();
        }

        private void LoadSeria()
        {
            string nazwaRekordu = "CDN.CfgGrupy";

            // The four offline and label types use the CDN.CfgGrupyCfg record set; every other
            // type keeps CDN.CfgGrupy.
            if (View.Typ.In(OptimaType.OfflineSetting, OptimaType.OfflineGroup, OptimaType.OfflineUser, OptimaType.LabelSetting))
            {
                nazwaRekordu = "CDN.CfgGrupyCfg";
            }


            var comLoader = CreateComLoader(nazwaRekordu, "Gru_GruID");
            _seria = (CDNHeal.ICfgGrupa)comLoader.CurrentItem;

            _seria.Typ = (int)View.Typ;
            View.Seria = _seria;
        }
    }
}
