/*
 * Presenter for a printout's dynamic parameter controls. It keeps the printout, dynamic variables
 * and checked IDs given at construction and implements IKontrolkiParametrowPresenter with no
 * layout persistence. On each control value change it recalculates the printout's dynamic
 * parameters and returns those that fail validation.
 */
using System.Collections.Generic;

using Optima.Common.View;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Wydruki;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Parametry dynamiczne wydruków presenter.
    /// </summary>
    public class ParametryDynamiczneWydrukowPresenter : Presenter<IParametryDynamiczneWydrukowView>, IKontrolkiParametrowPresenter
    {
        /// <summary>
        /// Dynamic variables and checked IDs are stored from the constructor but not read by the
        /// members here.
        /// </summary>
        IDictionary<string, DynamicVariable> mDynamicVariables;
        IList<object> mCheckedIDs;
        Wydruk mWydruk;

        public ParametryDynamiczneWydrukowPresenter(Wydruk w, IParametryDynamiczneWydrukowView view, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
            : base(view)
        {
            mDynamicVariables = zmienneDynamiczne;
            mCheckedIDs = zaznaczenia;
            mWydruk = w;
        }

        #region AnalysisPreviewModeSupported (property)

        /// <summary>
        /// Przełącznik, który informuje, czy rejestr obsługuje analizę w trakcie uruchamiania
        /// serwera aplikacji za pomocą aplikacji OpimaAnaliza.
        /// Domyślnie nie obsługuje.
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        #endregion AnalysisPreviewModeSupported (property)

        #region IKontrolkiParametrowPresenter Members

        /// <summary>
        /// Layout is always an empty string and the setter discards its value, so nothing is
        /// stored.
        /// </summary>
        public string Layout 
        {
            get 
            {              
                return "";
            }
            set { }
        }

        /// <summary>
        /// Empty: this presenter keeps no layout to save.
        /// </summary>
        public void ZapiszLayout() { }

        /// <summary>
        /// Recalculates every dynamic parameter of the printout first, so validation results
        /// reflect the latest values; an empty list means all parameters are valid, e.g. three
        /// parameters with one invalid return a one-element list.
        /// </summary>
        public System.Collections.Generic.List<DynamicParameter> ZmianaWartosciKontrolki()
        {
            List<DynamicParameter> l = new List<DynamicParameter>();

            mWydruk.PrzeliczParametryDynamiczne();           

            foreach (KeyValuePair<string, DynamicParameter> p in mWydruk.ParametryDynamiczne)
            {
                if (!p.Value.ValidationResult)
                    l.Add(p.Value);
            }

            return l;            
        }
        #endregion
    }
}
