using System;

namespace Optima.Common.View.Presenters {

	[Serializable]
	public enum TypWezlaWydruk {
		Root = 0,
		Procedura = 1,
		Kontekst = 2,
		ZestawWydrukow = 3,
		Wydruk = 4,
		ListaZestawWydrukow = 5,
		ListaWydrukNiepodlaczony = 6,
		PodlaczenieZestawuWydrukow = 7, // a set attached under root/procedure/context (014 WydrukiTreeList)
		WydrukNiepodlaczony = 8, // a printout in no set, under ListaWydrukNiepodlaczony
		None = 100
	}
}
