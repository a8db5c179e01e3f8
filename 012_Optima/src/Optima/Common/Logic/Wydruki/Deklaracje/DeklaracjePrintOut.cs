using System;
using System.Data.SqlClient;
using Optima.Common.Logic.JPK;
using Optima.Common.Logic.Wydruki.AccountingOfficeClientsPrintouts;

namespace Optima.Common.Logic.Wydruki.Deklaracje;

/// <summary>
/// Klasa służąca do drukowania wydruków dla deklaracji lub JPK powiązanych z takimi wydrukami.
/// </summary>
public class DeklaracjePrintOut
{
    /// <summary>
    /// Identyfikuje dostępne rodzaje dokumentów o które można uzupełnić deklarację.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// Brak konkretnego rodzaju dokumentu.
        /// Niezbędne w przypadku pierwszego generowania wydruków, jeszcze przed zaznaczeniem gotowego JPK.
        /// </summary>
        None = 0,

        /// <summary>
        /// Deklaracja.
        /// </summary>
        Deklaration = 1,

        /// <summary>
        /// JPK FA 5 lub 7.
        /// </summary>
        JpkV7WithDeclaration = 2,

        /// <summary>
        /// Id JPK-a.
        /// </summary>
        JpkId = 3,
    }

    /// <summary>
    /// Pairs a declaration kind with the id used for printout lookup; the declaration number is
    /// kept apart from Id, because for JPK it is a different record.
    /// </summary>
    private class DeclarationReference
    {
        public int Id { get; set; }
        public int Type { get; set; }
        private int _deNId;

        public int GetDeclarationNumber()
        {
            return _deNId;
        }

        public void SetDeclarationNumber(int value)
        {
            _deNId = value;
        }

        /// <summary>
        /// Both Id and Type must be non-zero; GetDocumentData zeroes both whenever the document
        /// does not qualify.
        /// </summary>
        public bool IsValid
        {
            get { return Id != 0 && Type != 0; }
        }
    }

    /// <summary>
    /// Sprawdza czy dla dokumentu dany wydruk jest dostępny.
    /// </summary>
    public static bool CanExecute(int documentId, DocumentType documentType)
    {
        // Returns false when the declaration is not locked, so printouts are offered only for
        // blocked declarations.
        DeclarationReference documentData = GetDocumentData(documentId, documentType);
        if (!documentData.IsValid)
        {
            return false;
        }

        IPrintoutsManager printoutsManager = new PrintoutsManager();
        if (!printoutsManager.AnyPrintoutsForDeclarationAvaliable(documentData.Type, documentData.Id))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Umożliwia wydruk dokumentu powiązanego z wydrukami.
    /// </summary>
    public static bool ExecutePrintoutsForDeclaration(int documentId, DocumentType documentType)
    {
        IPrintoutsManager printoutsManager = new PrintoutsManager();
        DeclarationReference documentData = GetDocumentData(documentId, documentType);
        // Short-circuits, so an invalid reference never reaches the manager.
        return documentData.IsValid && printoutsManager.ExecutePrintoutsForDeclaration(documentData.Type, documentData.Id);
    }

    /// <summary>
    /// Czyści flagi dla wydruku dokumentu powiązanego z wydrukami.
    /// </summary>
    public static void RemovePrintoutFlagFromObdDocument(int documentId, DocumentType documentType)
    {
        IPrintoutsManager printoutsManager = new PrintoutsManager();
        // Ignores the locked status so flags can still be cleared after a declaration is unlocked.
        DeclarationReference documentData = GetDocumentData(documentId, documentType, true);
        if (documentData.IsValid)
        {
            printoutsManager.RemovePrintoutFlagFromObdDocuments(documentData.Type, documentData.Id);
        }
    }
    private static bool DeclarationIsInBlockedMonth(int dkNId)
    {
        // Returns 1 or 0 from the batch itself, so GetSqlInt always receives a single scalar.
        string query =
            "if exists(select * from cdn.DeklNag where DkN_Zablokowana <> 0 and dkn_dknid = @DkNId) select 1; else select 0;";

        var sqlParams = new SqlParameter[] { new SqlParameter("@DkNId", dkNId) };
        return OptimaContext.Instance.Data.SqlUtils.GetSqlInt(query, false, sqlParams) != 0;
    }

    /// <summary>
    /// Returns Type 1 for a declaration and Type 2 for both JPK variants; Id is the declaration id
    /// or the JPK id to match.
    /// </summary>
    private static DeclarationReference GetDocumentData(int documentId, DocumentType documentType, bool ignoreDkNBlockedStatus = false)
    {
        DeclarationReference documentData = new DeclarationReference();
        switch (documentType)
        {
            case DocumentType.Deklaration:
                documentData.Type = 1;
                documentData.SetDeclarationNumber(documentId);
                documentData.Id = documentId;
                break;
            case DocumentType.JpkV7WithDeclaration:
                documentData.Type = 2;
                documentData.SetDeclarationNumber(documentId);
                // The caller passes a declaration id here, so the JPK id is looked up from it.
                documentData.Id = JpkClass.GetJpkIdFromDkNId(documentId);
                break;
            case DocumentType.JpkId:
                documentData.Type = 2;
                // The caller passes a JPK id, so the declaration id is looked up for the lock
                // check.
                documentData.SetDeclarationNumber(JpkClass.GetDeNIdFromJpkId(documentId));
                documentData.Id = documentId;
                break;
            case DocumentType.None:
            default:
                documentData.Id = documentData.Type = 0;
                documentData.SetDeclarationNumber(0);
                break;
        }

        // A zero declaration number means no locked declaration exists, so the reference is
        // cleared unless the locked status is ignored.
        if (!ignoreDkNBlockedStatus && (documentData.GetDeclarationNumber() == 0 || !DeclarationIsInBlockedMonth(documentData.GetDeclarationNumber())))
        {
            documentData.SetDeclarationNumber(0);
            documentData.Id = documentData.Type = 0;
        }

        return documentData;
    }
}
