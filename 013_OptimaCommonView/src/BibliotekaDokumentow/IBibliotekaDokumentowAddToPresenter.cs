/*
 * Presenter contract for two sublists, BibliotekaDokumentow and DokumentyCRM, each with its own
 * init method, reload method and BibliotekaDokumentowSourceData container.
 */
using Optima.Common.Enums;

namespace Optima.Common.View.BibliotekaDokumentow
{
    public interface IBibliotekaDokumentowAddToPresenter
    {
        void BibliotekaDokumentowInitSubList();
        BibliotekaDokumentowSourceData BibliotekaDokumentowSourceDataContainer { get; }
        void DokumentyCRMInitSubList();
        BibliotekaDokumentowSourceData DokumentyCRMSourceDataContainer { get; }
				string GetDescriptionForNewCreatedCorelatedItem(OptimaType optimaType);
				void BibliotekaDokumentowReloadSubList();
        void DokumentyCRMReloadSubList();
    }
}
