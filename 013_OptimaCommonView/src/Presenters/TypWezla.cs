/*
 * Serializable node kinds numbered 0 to 3, with None set apart at 100.
 */
using System;

namespace Optima.Common.View.Presenters {

	[Serializable]
	public enum TypWezla {
		Root = 0,
		Procedura = 1,
		Kontekst = 2,
		Analiza = 3,
		None = 100
	}
}
