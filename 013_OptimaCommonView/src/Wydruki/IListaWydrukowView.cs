/*
 * View that InitLista or InitPodlaczeniaLista prepares from a procedure id, context id and
 * ZestawWydrukow. It also has two boolean setters, a parameterless uxPodlaczeniaZablokuj call, the
 * zaakceptowanoPodlaczenie event and a read-only element.
 */
using System;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Wydruki;

namespace Optima.Common.View.Wydruki
{
	public interface IListaWydrukowView {
		void InitLista(int ProcId, int kontId, Logic.Wydruki.ZestawWydrukow zestaw);
		void InitPodlaczeniaLista(int ProcId, int kontId, Logic.Wydruki.ZestawWydrukow zestaw);

		void uxPodlaczone_ustaw(bool val);
		void uxNiepodlaczone_ustaw(bool val);

		void uxPodlaczeniaZablokuj();

		event EventHandler zaakceptowanoPodlaczenie;

        object element { get; }
	}
}
