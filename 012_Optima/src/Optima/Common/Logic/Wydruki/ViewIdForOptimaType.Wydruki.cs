using System.Collections.Generic;
using Optima.Common.DataAccess.Handel.Enums;
using Optima.Common.Enums;
using Optima.Common.View;

namespace Optima.Common.Logic
{
    /// <summary>
    /// Screens, collections and tables of the program's object types. Declared nowhere else; written from its callers
    /// (Wydruk.ComAndDefinitionFiles, WydrFormat, Sms/SmsSendingService, DynamicExpressionHandler, 013's CreateObjectService and row-deleting
    /// lists). Only the object types whose collection, table or screen the code names elsewhere are mapped; any other type
    /// gives no collection (callers then return null), no prefix and ViewId.None.
    /// </summary>
    public partial class ViewIdForOptimaType
    {
        /// <summary>Collection (for IAdoSession.CreateObject) and table prefix, as the code opens these objects.</summary>
        private static readonly Dictionary<OptimaType, KeyValuePair<string, string>> objects = new Dictionary<OptimaType, KeyValuePair<string, string>>
        {
            { OptimaType.Kontrahent, new KeyValuePair<string, string>("CDN.Kontrahenci", "Knt") },
            { OptimaType.Bank, new KeyValuePair<string, string>(Optima.Common.CollectionId.Banki, "BNa") },
            { OptimaType.Urzad, new KeyValuePair<string, string>(Optima.Common.CollectionId.Urzedy, "Urz") },
            { OptimaType.Towar, new KeyValuePair<string, string>("CDN.Towary", "Twr") },
            { OptimaType.SchematKsiegowy, new KeyValuePair<string, string>(Optima.Common.CollectionId.Schematy, "SkN") },
            { OptimaType.OptimaObjectType_Rachunek, new KeyValuePair<string, string>(Optima.Common.CollectionId.Rachunki, "BRa") },
            { OptimaType.OptimaObjectType_RaportKB, new KeyValuePair<string, string>("CDN.RaportyKB", "BRp") },
            { OptimaType.OptimaObjectType_ZdarzenieKB, new KeyValuePair<string, string>("CDN.ZdarzeniaKB", "BZd") },
            { OptimaType.OptimaObjectType_ZapisKB, new KeyValuePair<string, string>("CDN.ZapisyKB", "BZp") },
            { OptimaType.KlasaRejestrVat, new KeyValuePair<string, string>("CDN.RejestryVAT", "VaN") },
        };

        /// <summary>Edit screens of the types whose screen ViewId names (the party types as ViewIdForPodmiot maps them).</summary>
        private static readonly Dictionary<OptimaType, ViewId> formViews = new Dictionary<OptimaType, ViewId>
        {
            { OptimaType.Kontrahent, ViewId.KntEdycja },
            { OptimaType.Bank, ViewId.BNaEdycja },
            { OptimaType.Urzad, ViewId.UrzEdycja },
            { OptimaType.OptimaObjectType_Pracownik, ViewId.PREEdycja },
        };

        /// <summary>List screens and the object type of their rows.</summary>
        private static readonly Dictionary<ViewId, OptimaType> listTypes = new Dictionary<ViewId, OptimaType>
        {
            { ViewId.KntLista, OptimaType.Kontrahent },
            { ViewId.BNaLista, OptimaType.Bank },
            { ViewId.UrzLista, OptimaType.Urzad },
            { ViewId.UrzadList, OptimaType.Urzad },
            { ViewId.TowarList, OptimaType.Towar },
            { ViewId.PRELista, OptimaType.OptimaObjectType_Pracownik },
        };

        /// <summary>
        /// The procedure of the object's default form, as the object's type information carries it
        /// (OptimaObjectTypeInfoClass.DefaultFormProcedureID, filled from the form's screen when the printout is started);
        /// ProcedureId 0 when the object gives none.
        /// </summary>
        public ProcedureId ProcedureIdForOOTIClass(OptimaType optimaType, OptimaObjectTypeInfoClass ooti)
        {
            return ooti == null ? default(ProcedureId) : ooti.DefaultFormProcedureID;
        }

        /// <summary>Trade/warehouse documents (CDN.DokumentyHaMag, table TraNag).</summary>
        public static bool IsHaMag(OptimaType type)
        {
            return type.KlasaHaMag();
        }

        /// <summary>Declaration forms: the OptimaObjectType_DeklNag* types (30000 and up).</summary>
        public static bool IsDeklar(OptimaType type)
        {
            return (int)type >= (int)OptimaType.OptimaObjectType_DeklNag && (int)type < (int)OptimaType.OptimaObjectType_DeklNag + 1000;
        }

        public static string CollectionId(OptimaType type)
        {
            if (IsHaMag(type))
                return Optima.Common.CollectionId.DokumentyHaMag;
            return objects.TryGetValue(type, out var o) ? o.Key : null;
        }

        public static string OptimaTablePrefix(OptimaType type)
        {
            if (IsHaMag(type))
                return "TrN";
            return objects.TryGetValue(type, out var o) ? o.Value : string.Empty;
        }

        public static ViewId FormViewId(OptimaType type)
        {
            return formViews.TryGetValue(type, out var viewId) ? viewId : ViewId.None;
        }

        /// <summary>Trade/warehouse documents have no screen of their own in ViewId: the type's screen, if any.</summary>
        public static ViewId FormViewId(OptimaType type, DocumentKind rodzaj, int korekta)
        {
            return FormViewId(type);
        }

        /// <summary>No declaration form screen stands in ViewId.</summary>
        public static ViewId ViewIdForDeklNag(CDNDeklaracje.TypDeklarEnum typDeklar, int wersja)
        {
            return ViewId.None;
        }

        public static OptimaType GetTypeForListId(ViewId listId)
        {
            return listTypes.TryGetValue(listId, out var type) ? type : OptimaType.None;
        }

        /// <summary>The screen of an opened object: a declaration's by its kind and version, a document's by its kind.</summary>
        public static ViewId GetViewId(OptimaType type, object obj)
        {
            if (obj is CDNDeklaracje.IDeklaracja2 deklaracja)
                return ViewIdForDeklNag(deklaracja.TypDeklar, deklaracja.Wersja);
            if (obj is CDNHlmn.IDokumentHaMag dokument)
                return FormViewId(type, (DocumentKind)dokument.Rodzaj, dokument.Korekta);
            return FormViewId(type);
        }
    }
}
