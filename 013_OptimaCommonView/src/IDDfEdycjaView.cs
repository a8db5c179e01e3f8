using Optima.Common.Enums;
using Optima.Common.View.Definicje;
using Optima.Common.View.Enums;
using Optima.Common.View.Presenters;

namespace Optima.Common.View
{
    /// <summary>
    /// Document definition editor, used both by key and as an item inside a collection.
    /// </summary>
    public interface IDDfEdycjaView : IEditByKeyView, IEditCollectionItemView
    {

        /// <summary>
        /// Ustawia definicje dodawanego dokumentu
        /// </summary>
        CDNHeal.IDefinicjaDokumentu DefinicjaDokumentu { set; }

        /// <summary>
        /// Określa czy okno służy do edycji definicji dokumentów wewnątrz dokumentu źródłowego, czy też definicji ogólnej.
        /// </summary>
        DocumentDefinitionType DocumentDefinitionType { get; set; }

        /// <summary>
        /// Schemat numeracji
        /// </summary>
        string Schemat { get; set; }

        /// <summary>
        /// Żródło danych dla części symbolu
        /// </summary>
        object NumerationPartDataSource { set; }

        /// <summary>
        ///  Części symbolu na podstawie których ustalany jest symbol dokumentu
        /// </summary>
        NumerationSchemaPart[] NumerationParts { get; }

        /// <summary>
        /// Klasa dokumentu
        /// </summary>
        OptimaType KlasaDokumentu { get; set; }

        /// <summary>
        /// Kierunek
        /// </summary>
        int Kierunek { get;set;}

        /// <summary>
        /// Symbol jest niemolifikowalny
        /// </summary>
        bool SymbolDisabled { set; }

        /// <summary>
        /// Ustawienia części symbolu są niemolifikowalne
        /// </summary>
        bool NumerationPartsDisabled { set; }

        /// <summary>
        /// Widoczność pola seria operatora
        /// </summary>
        bool SeriaOperatoraVisible { set; }

        /// <summary>
        /// Widoczność pola rodzaj listy płac
        /// </summary>
        bool RodzajListyPlacVisible { set; }

        /// <summary>
        /// Źródło danych dla rodzaju listy płac
        /// </summary>
        object RodzajListyPlacDataSource { set; }

        /// <summary>
        /// Seria Operatora jest niemolifikowalna
        /// </summary>
        bool SeriaOperatoraDisabled { set; }

        /// <summary>
        /// Wymusza wyłączenie edycji wszystkich pól administracyjnych definicji na oknie edycji.
        /// </summary>
        bool ForceDisableEditing { get; set; }

        /// <summary>
        /// Odświeża kontrolkę serii operatora
        /// </summary>
        void RefreshSeriaOperatora();
    }
}
