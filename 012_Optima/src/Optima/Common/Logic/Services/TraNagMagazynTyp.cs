/*
 * Selector with MagazynZrodlowy as 0 and MagazynDocelowy as 1.
 */
namespace Optima.Common.Logic.Services
{
    public enum TraNagMagazynTyp
    {
        MagazynZrodlowy = 0,
        MagazynDocelowy = 1
    }
}
