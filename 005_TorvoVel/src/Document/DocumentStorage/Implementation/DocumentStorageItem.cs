/*
 * Models one line of a warehouse storage document as a serializable business object: the article,
 * the planned, collected and realized quantities, the source and destination locations, and
 * article-lot data. Most properties wrap [OptionalField] backing fields, while the derived
 * read-only properties rebuild display text and state from those fields on every read.
 * ItemHtmlDisplay fills a class-wide HTML template with QuantityDisplay, WarehouseLocationDisplay,
 * ArticleLotCaption and a feature string that the ArticleLotFeatureDefinitionsWithValues setter
 * caches. The template is set through SetItemHtmlDisplayStringFormat and shared by all instances.
 * ItemRealizationState is worked out from the realized and collected quantities, and falls back to
 * a stored value only when both are null.
 */
using TorvoVel.Article;
using TorvoVel.Article.Implementation;
using TorvoVel.Enums;
using TorvoVel.Main.Extensions;
using TorvoVel.Main.Implementation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using TorvoVel.Attribute;

namespace TorvoVel.Document.DocumentStorage.Implementation
{
  /// <summary>
  /// KnownType lets a DataContract serializer handle ArticleLotFeatureDefinition instances held in
  /// the interface-typed feature list. [OptionalField] on the fields below lets deserialization
  /// succeed when a payload lacks them, leaving them at their defaults.
  /// </summary>
  [Serializable]
  [KnownType(typeof(ArticleLotFeatureDefinition))]
  public class DocumentStorageItem : WelbelioBusinessObject, IDocumentStorageItem
  {
    /// <summary>
    /// Static, so one template set through SetItemHtmlDisplayStringFormat applies to every item in
    /// the process. While it is blank, GetItemHtmlDisplayStringFormat uses
    /// ItemHtmlDisplayStringFormatDefault instead.
    /// </summary>
    private static string _itemHtmlDisplayStringFormat;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public bool _articleLotEnabled;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public DateTime? _articleLotExpirationDate;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public List<IArticleLotFeatureDefinition> _articleLotFeatureDefinitionsWithValues;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private string _articleLotFeatureString;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public int? _articleLotId;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private string _articleLotNumber;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private DateTime? _articleLotProductionDate;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public string _articleLotSerialNumber;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private string _articleLotUdi;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private int? _articleSetId;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private string _articleUnitCode;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public List<IAttribute> _attributeList;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private string _destinationParentLocalizationFullAddress;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private int? _destinationParentLocalizationId;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private LocalizationFieldType? _destinationWarehouseLocalizationMask;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public string _destinationWarehouseLocationBackgroundColor;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public int? _destinationWarehouseLocationScanId;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public int? _groupedItemId;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public bool? _isArchive;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public DateTime? _lastUpdateDate;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private bool? _packingField;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public decimal _quantityOrigin;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private string _sourceParentLocalizationFullAddress;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private int? _sourceParentLocalizationId;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private LocalizationFieldType? _sourceWarehouseLocalizationMask;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public string _sourceWarehouseLocationBackgroundColor;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public int? _sourceWarehouseLocationScanId;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public int? _splitItemId;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] public int? _suggestedArticleLotId;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField] private int? _warehouseLocalizationExternalId;

    // ReSharper disable once InconsistentNaming - because of serializer context
    private string
      _destinationWarehouseLocation, _sourceWarehouseLocation, suggestedDestinationWarehouseLocation;
    /// <summary>
    /// Fallback state that the ItemRealizationState getter returns only when QuantityRealized and
    /// QuantityCollected are both null.
    /// </summary>
    private DocumentStorageItemRealizationStates _itemRealizationState;
    // ReSharper disable once InconsistentNaming - because of serializer context
    [OptionalField]
    private int? _sourceLocalizationPriority;

    /// <summary>
    /// Parameterless constructor for serializers and object initializers; every field keeps its
    /// default.
    /// </summary>
    public DocumentStorageItem() { }

    /// <summary>
    /// Copy constructor. The argument must not be null, because CopyParameters reads its members
    /// directly.
    /// </summary>
    public DocumentStorageItem(IDocumentStorageItem documentStorageItem)
    {
      CopyParameters(documentStorageItem);
    }

    /// <summary>
    /// Amount still left to handle, with null collected and realized counts treated as zero.
    /// Example: Quantity 10, QuantityCollected 3, QuantityRealized null gives 7. The result can be
    /// negative when more was handled than planned.
    /// </summary>
    private decimal QuantityToTake
    {
      get
      {
        var quantityCollected = QuantityCollected ?? 0;
        var quantityRealized = QuantityRealized ?? 0;
        return Quantity - quantityCollected - quantityRealized;
      }
    }

    /// <summary>
    /// Tekst naglowka pokazujacy cechy na wizualizacjach
    /// </summary>
    private string ArticleLotCaption
    {
      get
      {
        // A non-blank UDI selects the UDI wording. Within each wording, the "suggested" caption is
        // used only when a suggested lot exists but no actual lot has been assigned yet.
        if (!string.IsNullOrWhiteSpace(ArticleLotUdi))
        {
          if (SuggestedArticleLotId != null && ArticleLotId == null)
          {
            return "<br>Sugerowane Cechy UDI";
          }
          return "<br>Cechy UDI";
        }
        if (SuggestedArticleLotId != null && ArticleLotId == null)
        {
          return "<br>Sugerowane Cechy";
        }
        return "<br>Cechy";
      }
    }

    /// <summary>
    /// Only "#"-prefixed strings are passed to ColorTranslator.FromHtml. Blank values, or names
    /// without "#", give null rather than a named colour.
    /// </summary>
    public Color? SystemSourceWarehouseLocationBackgroundColor =>
      string.IsNullOrWhiteSpace(SourceWarehouseLocationBackgroundColor) || !SourceWarehouseLocationBackgroundColor.StartsWith("#") ? (Color?) null :
        ColorTranslator.FromHtml(SourceWarehouseLocationBackgroundColor);

    public Color? SystemDestinationWarehouseLocationBackgroundColor =>
      string.IsNullOrWhiteSpace(DestinationWarehouseLocationBackgroundColor) || !DestinationWarehouseLocationBackgroundColor.StartsWith("#") ? (Color?) null :
        ColorTranslator.FromHtml(DestinationWarehouseLocationBackgroundColor);

    #region IDocumentStorageItem Members

    public int? Id { get; set; }

    public int DocumentStorageId { get; set; }

    public int ForeignId { get; set; }

    public int? OrderForeignId { get; set; }

    public int ArticleId { get; set; }

    public decimal Quantity { get; set; }

    /// <summary>
    /// True only while QuantityToTake is strictly positive. Zero or over-handled lines count as
    /// having nothing left to take.
    /// </summary>
    public bool IsQuantityToTake => QuantityToTake > 0;

    public decimal? QuantityCollected { get; set; }

    public decimal? QuantityRealized { get; set; }

    public string QuantityDisplay
    {
      get
      {
        // Shows "realized/planned" when a realized count exists and differs from the plan, and
        // otherwise shows the plan alone. The "0.####" format keeps up to four decimals and drops
        // trailing zeros, so 2.5000 prints as 2.5.
        var doubleQuantity =
          QuantityRealized != null && QuantityRealized != Quantity ?
            $"{QuantityRealized:0.####}/{Quantity:0.####}" :
            Quantity.ToString("0.####");
        // Appends the collected count in brackets, or "P" when it equals the plan. Examples:
        // Quantity 10, Realized 4, Collected 6 gives "4/10 (6)". Quantity 10, Realized null,
        // Collected 10 gives "10 (P)". All three equal to 10 gives just "10".
        if (QuantityCollected != null && QuantityCollected > 0 && (QuantityCollected != Quantity || QuantityCollected != QuantityRealized))
        {
          return doubleQuantity + " (" + (QuantityCollected == Quantity ? "P" : QuantityCollected.GetValueOrDefault().ToString("0.####")) + ")";
        }
        return doubleQuantity;
      }
    }

    public int? SourceWarehouseLocationId { get; set; }

    public int? DestinationWarehouseLocationId { get; set; }

    public string ItemDescription { get; set; }

    public string PackingNumber { get; set; }

    public string ArticleCode { get; set; }

    public string ArticleName { get; set; }

    public string ArticleEAN { get; set; }

    public int? ArticleForeignId { get; set; }

    /// <summary>
    /// Default template. Each {Name} token is swapped for a value in ItemHtmlDisplay, and tokens
    /// not listed there are left in the text as they are.
    /// </summary>
    private static readonly string ItemHtmlDisplayStringFormatDefault =
      "{QuantityDisplay} {ArticleUnitCode} - <b>{ArticleCode}</b> - {ArticleName500} {ArticleLotCaption} <b>{ArticleLotSerialNumber} {ArticleLotExpirationDate} {ArticleLotNumber} {ArticleLotProductionDate}</b> {ArticleLotFeatures}";

    public string ItemHtmlDisplay
    {
      get
      {
        // When code and name match case-insensitively (two nulls also match) and the template
        // shows the code, the name tokens are blanked so the same text does not appear twice.
        var codesTheSame = ArticleCode?.ToUpper() == ArticleName?.ToUpper()
                           && GetItemHtmlDisplayStringFormat().Contains("{ArticleCode}");
        // Each token is replaced by plain string substitution. A null replacement value removes
        // the token. The lot caption is dropped when lots are disabled and no lot is assigned.
        // Dates use the current culture's short date format. The final Replace makes a single pass
        // over doubled spaces left by empty tokens, and Trim removes leading and trailing blanks.
        var itemHtmlDisplayStringFormatDefault =
          GetItemHtmlDisplayStringFormat()
            .Replace("{ArticleCode}", ArticleCode)
            .Replace("{ArticleName}", codesTheSame ? "" : ArticleName)
            .Replace("{ArticleName500}", codesTheSame ? "" : ArticleName.Truncate(500, "…"))
            .Replace("{QuantityDisplay}", QuantityDisplay)
            .Replace("{ItemDescription}", ItemDescription)
            .Replace("{ItemDescriptionSingleLine}", ItemDescription.ToSingleLine())
            .Replace("{ItemDescription500}", ItemDescription.Truncate(500, "…"))
            .Replace("{WarehouseLocationDisplay}", WarehouseLocationDisplay)
            .Replace("{ArticleEan}", ArticleEAN)
            .Replace("{ArticleLotCaption}", !ArticleLotEnabled && ArticleLotId == null ? string.Empty : ArticleLotCaption)
            .Replace("{ArticleLotSerialNumber}", ArticleLotSerialNumber)
            .Replace("{ArticleLotExpirationDate}", ArticleLotExpirationDate.HasValue ? ArticleLotExpirationDate.Value.ToShortDateString() : (string) null)
            .Replace("{ArticleLotNumber}", ArticleLotNumber)
            .Replace("{ArticleLotProductionDate}", ArticleLotProductionDate.HasValue ? ArticleLotProductionDate.Value.ToShortDateString() : (string) null)
            .Replace("{ArticleLotFeatures}", _articleLotFeatureString)
            .Replace("{ArticleUnitCode}", _articleUnitCode)
            .Replace("  ", " ")
            .Trim();
        return itemHtmlDisplayStringFormatDefault;
      }
    }

    public DateTime? ArticleLotProductionDate
    {
      get { return _articleLotProductionDate; }
      set { _articleLotProductionDate = value; }
    }

    public string ArticleLotNumber
    {
      get { return _articleLotNumber; }
      set { _articleLotNumber = value; }
    }

    public string ArticleLotUdi
    {
      get { return _articleLotUdi; }
      set { _articleLotUdi = value; }
    }

    /// <summary>
    /// The getter returns the stored list. The setter also rebuilds the cached feature text used by
    /// the {ArticleLotFeatures} token.
    /// </summary>
    public List<IArticleLotFeatureDefinition> ArticleLotFeatureDefinitionsWithValues
    {
      get { return _articleLotFeatureDefinitionsWithValues; }
      set
      {
        _articleLotFeatureDefinitionsWithValues = value;
        // Sorts by Code, keeps only displayed features and joins them as "<b>Code</b> - Value".
        // Example: displayed B=2 and A=1 give "<b>A</b> - 1, <b>B</b> - 2". A null list must not
        // be assigned, since the LINQ calls need a sequence. Changing the list afterwards does not
        // refresh the text; only reassigning does.
        _articleLotFeatureString = string.Join(", ",
          value.OrderBy(a => a.Code)
            .Where(x => x.IsDisplayed)
            .Select(x => $"<b>{x.Code}</b> - {x.Value}"));
      }
    }

    #endregion

    /// <summary>
    /// Prefix that WarehouseLocationDisplay puts before the suggested destination when no actual
    /// location is known.
    /// </summary>
    public const string SuggestCaption = "Sugerowana: ";

    public DocumentStorageItemRealizationStates ItemRealizationState
    {
      get
      {
        // A realized count takes priority. Realized at or above the plan means Realized. Realized
        // at zero or below falls back to the collected count. Anything in between means
        // PartlyRealized. Example: Quantity 5, Realized 0, Collected 2 gives PartlyCollected. If
        // Collected is null there, every comparison is false, so the result is Unrealized.
        if (QuantityRealized != null)
        {
          if (QuantityRealized >= Quantity)
            return DocumentStorageItemRealizationStates.DocumentStorageItemRealized;
          if (QuantityRealized <= 0)
          {
            return QuantityCollected >= Quantity
              ? DocumentStorageItemRealizationStates.DocumentStorageItemCollected
              : (QuantityCollected > 0
                ? DocumentStorageItemRealizationStates.DocumentStorageItemPartlyCollected
                : DocumentStorageItemRealizationStates.DocumentStorageItemUnrealized);
          }

          return DocumentStorageItemRealizationStates.DocumentStorageItemPartlyRealized;
        }
        // Without a realized count, the collected count alone chooses Collected, Unrealized or
        // PartlyCollected, using the same thresholds as above.
        if (QuantityCollected != null)
        {
          if (QuantityCollected >= Quantity)
          {
            return DocumentStorageItemRealizationStates.DocumentStorageItemCollected;
          }
          if (QuantityCollected <= 0)
          {
            return DocumentStorageItemRealizationStates.DocumentStorageItemUnrealized;
          }
          return DocumentStorageItemRealizationStates.DocumentStorageItemPartlyCollected;
        }
        return _itemRealizationState;
      }
      // Only the fallback field is stored. Whenever either quantity is non-null, the getter
      // ignores the assigned value.
      set { _itemRealizationState = value; }
    }

    /// <summary>
    /// Integer view of ItemRealizationState. The setter needs a non-null value, because it reads
    /// value.Value.
    /// </summary>
    public int? ItemRealizationStateId
    {
      get { return (int) ItemRealizationState; }
      set { ItemRealizationState = (DocumentStorageItemRealizationStates) value.Value; }
    }

    public string WarehouseLocationDisplay
    {
      get
      {
        // Builds "source → destination", adding each parent address in brackets when one is
        // present. Example: source "R1" with parent "Hall" and destination "R2" gives "R1 (Hall) →
        // R2". Only when both location names are blank does the result become empty, so that the
        // suggested destination can be shown instead.
        var result = string.IsNullOrWhiteSpace(SourceWarehouseLocation) && string.IsNullOrWhiteSpace(DestinationWarehouseLocation) ? "" :
            $"{(!string.IsNullOrWhiteSpace(SourceParentLocalizationFullAddress) ? SourceWarehouseLocation + " (" + SourceParentLocalizationFullAddress + ")" : SourceWarehouseLocation)} → {(!string.IsNullOrWhiteSpace(DestinationParentLocalizationFullAddress) ? DestinationWarehouseLocation + " (" + DestinationParentLocalizationFullAddress + ")" : DestinationWarehouseLocation)}";
        if (string.IsNullOrWhiteSpace(result) && !string.IsNullOrWhiteSpace(SuggestedDestinationWarehouseLocation))
        {
          return SuggestCaption + SuggestedDestinationWarehouseLocation;
        }
        return result;
      }
    }

    public bool? IsVisible { get; set; }

    public int? ItemRealizationPlannedOrder { get; set; }

    public byte[] Thumbnail { get; set; }

    public int? SuggestedDestinationWarehouseLocationId { get; set; }

    /// <summary>
    /// Each location setter also marks WarehouseLocationDisplay as modified through the base
    /// class's SetEntityState, because that display text depends on the location.
    /// </summary>
    public string DestinationWarehouseLocation
    {
      get { return _destinationWarehouseLocation; }
      set
      {
        _destinationWarehouseLocation = value;
        SetEntityState(EntityStateType.Modified, "DestinationWarehouseLocation");
        SetEntityState(EntityStateType.Modified, "WarehouseLocationDisplay");
      }
    }

    public string SuggestedDestinationWarehouseLocation
    {
      get { return suggestedDestinationWarehouseLocation; }
      set
      {
        suggestedDestinationWarehouseLocation = value;
        SetEntityState(EntityStateType.Modified, "SuggestedDestinationWarehouseLocation");
        SetEntityState(EntityStateType.Modified, "WarehouseLocationDisplay");
      }
    }

    public string SourceWarehouseLocation
    {
      get { return _sourceWarehouseLocation; }
      set
      {
        _sourceWarehouseLocation = value;
        SetEntityState(EntityStateType.Modified, "SourceWarehouseLocation");
        SetEntityState(EntityStateType.Modified, "WarehouseLocationDisplay");
      }
    }

    public int? ForeignBatchId { get; set; }

    public string SourceWarehouseLocationBackgroundColor
    {
      get { return _sourceWarehouseLocationBackgroundColor; }
      set { _sourceWarehouseLocationBackgroundColor = value; }
    }

    public string DestinationWarehouseLocationBackgroundColor
    {
      get { return _destinationWarehouseLocationBackgroundColor; }
      set { _destinationWarehouseLocationBackgroundColor = value; }
    }

    public List<IAttribute> AttributeList
    {
      get { return _attributeList; }
      set { _attributeList = value; }
    }

    public LocalizationFieldType? SourceWarehouseLocalizationMask
    {
      get { return _sourceWarehouseLocalizationMask; }
      set { _sourceWarehouseLocalizationMask = value; }
    }

    public LocalizationFieldType? DestinationWarehouseLocalizationMask
    {
      get { return _destinationWarehouseLocalizationMask; }
      set { _destinationWarehouseLocalizationMask = value; }
    }

    public int? ArticleLotId
    {
      get { return _articleLotId; }
      set { _articleLotId = value; }
    }

    public int? SuggestedArticleLotId
    {
      get { return _suggestedArticleLotId; }
      set { _suggestedArticleLotId = value; }
    }

    public DateTime? ArticleLotExpirationDate
    {
      get { return _articleLotExpirationDate; }
      set { _articleLotExpirationDate = value; }
    }

    public string ArticleLotSerialNumber
    {
      get { return _articleLotSerialNumber; }
      set { _articleLotSerialNumber = value; }
    }

    public bool ArticleLotEnabled
    {
      get { return _articleLotEnabled; }
      set { _articleLotEnabled = value; }
    }

    public int? SourceWarehouseLocationScanId
    {
      get { return _sourceWarehouseLocationScanId; }
      set { _sourceWarehouseLocationScanId = value; }
    }

    public int? DestinationWarehouseLocationScanId
    {
      get { return _destinationWarehouseLocationScanId; }
      set { _destinationWarehouseLocationScanId = value; }
    }

    public DateTime? LastUpdateDate
    {
      get { return _lastUpdateDate; }
      set { _lastUpdateDate = value; }
    }

    public int? GroupedItemId
    {
      get { return _groupedItemId; }
      set { _groupedItemId = value; }
    }

    public int? SplitedItemId
    {
      get { return _splitItemId; }
      set { _splitItemId = value; }
    }

    public decimal QuantityOrigin
    {
      get { return _quantityOrigin; }
      set { _quantityOrigin = value; }
    }

    public bool? IsArchive
    {
      get { return _isArchive; }
      set { _isArchive = value; }
    }

    public bool? PackingField
    {
      get { return _packingField; }
      set { _packingField = value; }
    }

    public int? WarehouseLocalizationExternalId
    {
      get { return _warehouseLocalizationExternalId; }
      set { _warehouseLocalizationExternalId = value; }
    }

    public string ArticleUnitCode
    {
      get { return _articleUnitCode; }
      set { _articleUnitCode = value; }
    }

    public int? SourceParentLocalizationId
    {
      get { return _sourceParentLocalizationId; }
      set { _sourceParentLocalizationId = value; }
    }

    public string SourceParentLocalizationFullAddress
    {
      get { return _sourceParentLocalizationFullAddress; }
      set { _sourceParentLocalizationFullAddress = value; }
    }

    public int? DestinationParentLocalizationId
    {
      get { return _destinationParentLocalizationId; }
      set { _destinationParentLocalizationId = value; }
    }

    public string DestinationParentLocalizationFullAddress
    {
      get { return _destinationParentLocalizationFullAddress; }
      set { _destinationParentLocalizationFullAddress = value; }
    }

    public int? ArticleSetId
    {
      get { return _articleSetId; }
      set { _articleSetId = value; }
    }

    public int? SourceLocalizationPriority
    {
      get { return _sourceLocalizationPriority; }
      set { _sourceLocalizationPriority = value; }
    }

    /// <summary>
    /// Copies a chosen subset of members. Id, ArticleName, the location names and colours, and most
    /// lot details other than ArticleLotId are not copied. ItemRealizationState is copied through
    /// its setter, so it is kept only as the fallback state. Virtual so that derived items can copy
    /// more members.
    /// </summary>
    public virtual void CopyParameters(IDocumentStorageItem documentStorageItem)
    {
      DocumentStorageId = documentStorageItem.DocumentStorageId;
      ForeignId = documentStorageItem.ForeignId;
      OrderForeignId = documentStorageItem.OrderForeignId;
      ArticleId = documentStorageItem.ArticleId;
      ArticleEAN = documentStorageItem.ArticleEAN;
      ArticleCode = documentStorageItem.ArticleCode;
      Quantity = documentStorageItem.Quantity;
      QuantityCollected = documentStorageItem.QuantityCollected;
      QuantityRealized = documentStorageItem.QuantityRealized;
      SourceWarehouseLocationId = documentStorageItem.SourceWarehouseLocationId;
      DestinationWarehouseLocationId = documentStorageItem.DestinationWarehouseLocationId;
      // The description and parent addresses are copied only when non-blank. A blank source value
      // therefore leaves this item's existing value in place instead of clearing it.
      if (!string.IsNullOrWhiteSpace(documentStorageItem.ItemDescription))
      {
        ItemDescription = string.Copy(documentStorageItem.ItemDescription);
      }
      PackingNumber = documentStorageItem.PackingNumber;
      ItemRealizationState = documentStorageItem.ItemRealizationState;
      ItemRealizationPlannedOrder = documentStorageItem.ItemRealizationPlannedOrder;
      SourceWarehouseLocationScanId = documentStorageItem.SourceWarehouseLocationScanId;
      DestinationWarehouseLocationScanId = documentStorageItem.DestinationWarehouseLocationScanId;
      LastUpdateDate = documentStorageItem.LastUpdateDate;
      IsArchive = documentStorageItem.IsArchive;
      GroupedItemId = documentStorageItem.GroupedItemId;
      ForeignBatchId = documentStorageItem.ForeignBatchId;
      ArticleLotId = documentStorageItem.ArticleLotId;
      QuantityOrigin = documentStorageItem.QuantityOrigin;
      SplitedItemId = documentStorageItem.SplitedItemId;
      ArticleUnitCode = documentStorageItem.ArticleUnitCode;
      DestinationParentLocalizationId = documentStorageItem.DestinationParentLocalizationId;
      SourceParentLocalizationId = documentStorageItem.SourceParentLocalizationId;
      if (!string.IsNullOrWhiteSpace(documentStorageItem.DestinationParentLocalizationFullAddress))
      {
        DestinationParentLocalizationFullAddress = string.Copy(documentStorageItem.DestinationParentLocalizationFullAddress);
      }

      if (!string.IsNullOrWhiteSpace(documentStorageItem.SourceParentLocalizationFullAddress))
      {
        SourceParentLocalizationFullAddress = string.Copy(documentStorageItem.SourceParentLocalizationFullAddress);
      }
    }

    /// <summary>
    /// Stores the class-wide template. A blank argument resets it to the default, and the change
    /// affects every instance from then on.
    /// </summary>
    public static void SetItemHtmlDisplayStringFormat(string documentHtmlDisplayStringFormat)
    {
      _itemHtmlDisplayStringFormat = !string.IsNullOrWhiteSpace(documentHtmlDisplayStringFormat) ? documentHtmlDisplayStringFormat : ItemHtmlDisplayStringFormatDefault;
    }

    /// <summary>
    /// Returns the configured template, or the default while none has been set or the stored one is
    /// blank.
    /// </summary>
    private static string GetItemHtmlDisplayStringFormat()
    {
      return !string.IsNullOrWhiteSpace(_itemHtmlDisplayStringFormat) ? _itemHtmlDisplayStringFormat : ItemHtmlDisplayStringFormatDefault;
    }
  }
}
