namespace InvoiceModels;

/// <summary>
/// Source invoice data read for automatic booking.
/// </summary>
internal class InvoiceSummary
{
    public int InvoiceId { get; set; }
    public int PodId { get; set; }
    public string Registry { get; set; }
    public string Category { get; set; }
    /// <summary>
    /// <c>VaN_KatID</c> - takes precedence over <see cref="Category"/> in the matching conditions.
    /// </summary>
    public int CategoryId { get; set; }
    /// <summary>
    /// Copied unchanged from VaN_Rodzaj.
    /// </summary>
    public int Rodzaj { get; set; }
    public string Waluta { get; set; }
    public int Export { get; set; }
    /// <summary>
    /// Taken from VaN_KntNipE and may be null.
    /// </summary>
    public string Nip { get; set; }
    public string Dokument { get; set; }
}
