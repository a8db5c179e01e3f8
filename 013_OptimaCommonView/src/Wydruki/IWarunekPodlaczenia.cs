/*
 * Edit view, also editable by key, that Init sets up from either a PodlaczenieWydruku or a
 * PodlaczenieZestawuWydrukow. Both come with an IRepozytoriumWydrukow, a dynamic variable
 * dictionary and an object list. It holds a Warunek string and window state flags.
 */
using Optima.Common.Logic.DynamicParametersLanguage;
using System.Collections.Generic;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Wydruki
{
	public interface IWarunekPodlaczenia:IEditView, IEditByKeyView{
		void Init(PodlaczenieWydruku pw, IRepozytoriumWydrukow rw, IDictionary<string,DynamicVariable> m_ZmienneDynamiczne,IList<object> m_Zaznaczenia);
		void Init(PodlaczenieZestawuWydrukow pz, IRepozytoriumWydrukow rw, IDictionary<string, DynamicVariable> m_ZmienneDynamiczne, IList<object> m_Zaznaczenia);
		/// <summary>
		/// BladBlokadaEdycji returns nothing while OstrzezenieBlokadaEdycji returns a bool; both
		/// take an Operator string.
		/// </summary>
		void BladBlokadaEdycji(string Operator);
		bool OstrzezenieBlokadaEdycji(string Operator);
		void ladujDane();
		string Warunek {get; set;}
		/// <summary>
		/// WindowAccepted is read-only, while ZamknieteOkno can also be set.
		/// </summary>
		bool WindowAccepted { get; }
		bool ZamknieteOkno {get; set;}
	}
}
