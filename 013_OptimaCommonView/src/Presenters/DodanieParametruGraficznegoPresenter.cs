/*
 * Loads every analysis key row into a list of WstawkaAnalizy for the graphic-parameter edit view.
 * Init must run before ListaWstawekAnaliz is read, because the list is null until then, and each
 * call replaces both the list and the repository. OnAccepted accepts without checks, and analysis
 * preview mode is off.
 */
using System.Collections.Generic;
using System.Data;

using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Resources;


namespace Optima.Common.View.Presenters
{
    public class DodanieParametruGraficznegoPresenter : BasicEditPresenter<IDodanieParametruGraficznegoView>
    {
        private RepozytoriumAnaliz _repozytoriumWstawekAnaliz;
        private List<WstawkaAnalizy> _wstawkaAnalizy;

        /// <summary>
        /// Конструктор
        /// </summary>
        public DodanieParametruGraficznegoPresenter(IDodanieParametruGraficznegoView view)
            : base(view)
        {
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        public void Init(IDictionary<string, DynamicVariable> zmienneDynamiczne)
        {
            // One fresh RepozytoriumAnaliz is shared by every WstawkaAnalizy built during this
            // call.
            _repozytoriumWstawekAnaliz = new RepozytoriumAnaliz();
            ListaWstawekAnalizDataProvider dataProvider = new ListaWstawekAnalizDataProvider(DataContext);
            DataTable kluczePodstawoweAnaliz = new DataTable();
            // Fills the table through a provider bound to the presenter's DataContext.
            dataProvider.LoadAllData(kluczePodstawoweAnaliz, new string[] { }, string.Empty, null);
            // The capacity is preset to the row count, since each row yields exactly one entry.
            _wstawkaAnalizy = new List<WstawkaAnalizy>(kluczePodstawoweAnaliz.Rows.Count);
            KluczPodstawowyAnaliz kluczPodstawowy = null;
            // Each row must hold a KluczPodstawowyAnaliz in the column of that name, or the cast
            // throws. A nonzero Standardowa is passed in as true, and the key's ID identifies the
            // insert.
            foreach (DataRow row in kluczePodstawoweAnaliz.Rows)
            {
                // Заносим ключ
                kluczPodstawowy = (KluczPodstawowyAnaliz)row["KluczPodstawowyAnaliz"];
                // Заносим анализ
                WstawkaAnalizy wstawkaAnalizy = new WstawkaAnalizy(kluczPodstawowy.Standardowa != 0, kluczPodstawowy.ID, _repozytoriumWstawekAnaliz);
                _wstawkaAnalizy.Add(wstawkaAnalizy);
            }
        }

        /// <summary>
        /// Список вставок analizy
        /// </summary>
        public List<WstawkaAnalizy> ListaWstawekAnaliz { get { return _wstawkaAnalizy; } }

        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Нажата кнопка ОК
        /// </summary>
        public bool OnAccepted()
        {
            // Accepts without inspecting the view or the loaded list.
            return true;
        }

    }
}
