/*
 * Four outcomes numbered 0 to 3 by declaration order, Zakoncz first.
 */
namespace Optima.Common.View
{
	public enum SSODialogResult
	{
		Zakoncz,
		PozwolNaPonownyWybor,
		OtworzBezLogowania,
		Anuluj
	}
}
