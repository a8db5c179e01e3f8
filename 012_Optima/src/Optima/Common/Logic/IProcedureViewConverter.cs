namespace Optima.Common.Logic
{
    /// <summary>
    /// Klasa mapuje przypisanie widoków do procedur oraz procedur do widoków.
    /// </summary>
    public interface IProcedureViewConverter
    {
        /// <summary>
        /// Procedura, która przedstawia dany widok.
        /// </summary>
        /// <param name="viewId">Identyfikator widoku.</param>
        /// <returns>Id operacji, która udostępnia przekazany widok. Null, jeżeli żadna operacja nie udostępnia takiego widoku.</returns>
        ProcedureId GetProcedureId(Optima.Common.View.ViewId viewId);

        /// <summary>
        /// Id realizujące pokazanie formularza z poziomu wiadomości informującej o zmianie stanu obiektu.
        /// </summary>
        /// <param name="procedureId"><see cref="ProcedureId"/> procedury której sprawdzamy ewentualites przypisany za pomocą Mostka.</param>
        /// <returns>Identyfikator widoku przypisanego do procedury. Null jeżeli procedura nie ma przypisanego Mostka.</returns>
        Optima.Common.View.ViewId GetViewIdForShowViewMessage(ProcedureId procedureId);

        /// <summary>
        /// Widok, w którym realizowana jest dana procedura.
        /// </summary>
        /// <param name="procedureId">Identyfikator procedury.</param>
        /// <returns>Identyfikator widoku, w którym realizowana jest procedura.</returns>
        Optima.Common.View.ViewId GetViewId(ProcedureId procedureId);
    }
}
