/*
 * Plain data holder linking a storage document to a warehouse localization, with an optional
 * forbidden flag.
 */
namespace TorvoVel.Document.DocumentStorage.Implementation
{
  public class DocumentStorageLocalization: IDocumentStorageLocalization
  {
    public int Id { get; set; }
    public int DocumentStorageId { get; set; }
    public int WarehouseLocalizationId { get; set; }
    public bool? IsForbidden { get; set; }
  }
}
