/*
 * View editing a Warunek string; Init takes an AkcjaUstawianiaWarunkuAutoNaWydrukach and two
 * flags, and warunekTekstWlanczony receives an enabled bool.
 */
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View
{
    public interface IWarunekAutoView:IView
    {
        void warunekTekstWlanczony(bool enabled);
        
        void Init(AkcjaUstawianiaWarunkuAutoNaWydrukach akcja,bool UstawiajStandardowe,bool UstawiajUzytkownika);
        
        string Warunek { set; get; }
    }
}
