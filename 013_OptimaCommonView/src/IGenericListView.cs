using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.View.Presenters;
using CDNBase;

namespace Optima.Common.View
{
    /// <summary>
    /// Umożliwia wyświetlanie zwyczajnych list danych, nieużywających dataprovidera
    /// </summary>
    public interface IGenericListView : ILookupListView, IAfterLoadView
    {
        /// <summary>
        /// Nazwa kolumny w tabeli źródła danych, w której znajduje się wartość klucza używanego do odwoływania się do wierszy tabeli
        /// </summary>
        String KeyProperty { get; set; }

        /// <summary>
        /// Column that supplies the message text for a row, in the same way KeyProperty supplies
        /// the key.
        /// </summary>
        String MessageProperty { get; set; }

        /// <summary>
        /// Obiekt sesji optimowej
        /// </summary>
        IAdoSession Session { get; set; }

        /// <summary>
        /// Obiekt kolekcji optimowej, którą przetwarza widok
        /// </summary>
        CDNBase.ICollection Collection { get; set; }

        /// <summary>
        /// Ustawia aktualnie wybrany wiersz
        /// </summary>
        DataRow CurrentRow { get; set; }

        /// <summary>
        /// Określa stałe filtrowanie wyświetlanych danych
        /// </summary>
        string StaticFilterExpression { get; set; }

        /// <summary>
        /// Funkcja zaczytuje do widoku tabelę danych, która będzie prezentowana użytkownikowi
        /// </summary>
        /// <param name="table">Tabela danych zaczytywanych do widoku</param>
        void LoadDataSource(DataTable table);

        /// <summary>
        /// Ustawia aktualnie wybrany element po jego wartości klucza
        /// </summary>
        /// <param name="itemKey">Wartość klucza elementu, który ma być ustawiony jako aktualnie wybrany</param>
        void SetCurrentItem(object itemKey);
    }
}
