/*
 * Plain data classes that describe an OCR recognition result. Root carries a list of Invoice
 * records together with a message, url, guid and remaining page count. BankStatementRoot carries
 * BankStatement records in a similar shape. Each invoice groups recognized elements, contractors,
 * VAT summaries, page data, product lines, an attachment description and a barcode. Each bank
 * statement groups header data, transactions and page properties. No class holds logic or
 * validation, so until they are assigned, lists and nested objects are null and numbers are zero.
 */
using System.Collections.Generic;


namespace Optima.Common.Logic.OCR
{
    /// <summary>
    /// One VAT summary row. Unlike ProductItem's wrappers, its numbers are bare decimals with no
    /// status, and vatStatus itself is a decimal.
    /// </summary>
    public class VatPosition    {
        
        public decimal vatRate { get; set; }


        public decimal vatStatus { get; set; }


        public decimal subtotal { get; set; }


        public decimal vat { get; set; }


        public decimal total { get; set; }
    }

    public class PageProperties
    {
        public int firstPageNumber { get; set; }

        public int documentLength { get; set; }

        public int pageRotation { get; set; }
    }

    public class Page
    {
        public int pageNumber { get; set; }

        public string image { get; set; }
    }

    /// <summary>
    /// Each ProductItem field is wrapped as a value plus an int status. Count is the only wrapper
    /// whose value is a double rather than a decimal, so fractional quantities go through binary
    /// floating point.
    /// </summary>
    public class Count
    {
        
        public double value { get; set; }

        
        public int status { get; set; }
    }

    public class NettoUnitPrice
    {
        
        public decimal value { get; set; }


        public int status { get; set; }
    }

    public class BruttoUnitPrice
    {
        
        public decimal value { get; set; }


        public int status { get; set; }
    }

    public class Netto
    {
        
        public decimal value { get; set; }

        
        public int status { get; set; }
    }

    public class Brutto
    {
        
        public decimal value { get; set; }

        
        public int status { get; set; }
    }

    public class VatRate
    {
        
        public decimal value { get; set; }

        
        public int status { get; set; }
    }
    public class VatStatus
    {
        
        public decimal value { get; set; }

        
        public int status { get; set; }
    }

    public class VatAmount
    {
        
        public decimal value { get; set; }

        
        public int status { get; set; }
    }


    public class ProductItem
    {
        
        public string name { get; set; }

        
        public string unit { get; set; }

        
        public string productCode { get; set; }

        
        public string ean { get; set; }

        
        public Count count { get; set; }

        
        public NettoUnitPrice nettoUnitPrice { get; set; }

        
        public BruttoUnitPrice bruttoUnitPrice { get; set; }

        
        public Netto netto { get; set; }
        
        public Brutto brutto { get; set; }
        
        public VatRate vatRate { get; set; }

        
        public VatAmount vatAmount { get; set; }
        
        public VatStatus vatStatus { get; set; }
    }

    /// <summary>
    /// Its members carry the names of System.IO.Stream properties such as CanSeek and Position, but
    /// they hold only those flags and numbers and no stream content; length is an int.
    /// </summary>
    public class Attachment
    {
        
        public bool canRead { get; set; }

        
        public bool canSeek { get; set; }

        
        public bool canTimeout { get; set; }

        
        public bool canWrite { get; set; }

        
        public int length { get; set; }

        
        public int position { get; set; }

        
        public int readTimeout { get; set; }

        
        public int writeTimeout { get; set; }
    }

    public class Barcode
    {
        
        public string text { get; set; }

        
        public string type { get; set; }
    }

    public class Invoice
    {
        
        public RecognizedElements recognizedElements { get; set; }

        
        public SellerContractor sellerContractor { get; set; }

        
        public BuyerContractor buyerContractor { get; set; }    

        
        public List<VatPosition> vatPositions { get; set; }

        
        public PageProperties pageProperties { get; set; }

        
        public List<Page> pages { get; set; }

        
        public List<ProductItem> productItems { get; set; }

        
        public Attachment attachment { get; set; }

        
        public string file { get; set; }

        
        public Barcode barcode { get; set; }

        /// <summary>
        /// Invoice and Root each have their own guid property; nothing here links or compares them.
        /// </summary>
        public string guid { get; set; }
        public SummaryTable summaryTable { get; set; }

    }

    public class Root
    {
        public List<Invoice> invoices { get; set; }

        public string message { get; set; }

        public string url { get; set; }

        public int numberOfPagesLeft { get; set; }

        public string guid { get; set; }
    }


    public class BankStatementRoot
    {
        /// <summary>
        /// Although it is named invoices like Root's list, this list holds BankStatement items.
        /// </summary>
        public List<BankStatement> invoices { get; set; }
        public string message { get; set; }
        public int numberOfPagesLeft { get; set; }
        public string guid { get; set; }
    }

    public class BankStatement
    {
        /// <summary>
        /// Unlike the other members of these classes, recognizedElements is a public field rather
        /// than a property.
        /// </summary>
        public BankStatementHeaderData recognizedElements;

        public List<BankStatementTransaction> transactions { get; set; }
        public PageProperties pageProperties { get; set; }
    }

    public  class BankStatementHeaderData
    {
        public string statementId { get; set; }

        public string currency { get; set; }

        /// <summary>
        /// The period bounds and the statement date are kept as raw strings; no parsing or format
        /// check happens here.
        /// </summary>
        public string periodStart { get; set; }

        public string periodEnd { get; set; }

        public string date { get; set; }

        public string iban { get; set; }

    }
}
