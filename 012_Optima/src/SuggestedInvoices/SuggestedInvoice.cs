namespace SuggestedInvoices;

/// <summary>
/// A previously booked invoice suggested as a pattern for automatic booking.
/// </summary>
internal class SuggestedInvoice
{
    public int VaNId { get; set; }
    public string Registry { get; set; }
    public string Category { get; set; }
    /// <summary>
    /// <c>VaN_KatID</c> - when non-zero, matching uses this id instead of <see cref="Category"/>.
    /// </summary>
    public int CategoryId { get; set; }
    /// <summary>
    /// Copied unchanged from VaN_Rodzaj.
    /// </summary>
    public int Rodzaj { get; set; }
    public string Waluta { get; set; }
    public int Export { get; set; }
    /// <summary>
    /// <c>DeN_WzorzecId</c> of the invoice's decree.
    /// </summary>
    public int TemplateId { get; set; }
}
