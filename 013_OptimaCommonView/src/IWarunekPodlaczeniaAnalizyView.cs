/*
 * Edit view for a Warunek string; Init receives a PodlaczenieAnalizy, a string-keyed
 * DynamicVariable dictionary, a list of selections, three integer ids and an IRepozytoriumAnaliz,
 * and WindowAccepted is read-only.
 */
using System.Collections.Generic;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View
{
    public interface IWarunekPodlaczeniaAnalizyView : IEditView, IEditByKeyView
    {
        string Warunek { set; get; }
        bool WindowAccepted { get;}
        void Init(PodlaczenieAnalizy pa, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, int procID, int kontID, int nadAnlID, Logic.Analizy.IRepozytoriumAnaliz ra);
    }
}
