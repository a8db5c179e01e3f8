// Stands in for OnlineFPCommon, the fiscal printers' driver library: only the members 012's DrukarkaFiskalna calls.
// No printer driver is installed on this machine, so the factory lists no driver and every driver load fails with
// OFPDriverLoadError, as the library does for a driver that is not there. The numbers of OFPExceptionType are this
// stand-in's own (negative, from -1001): the library's numbers are not known here.
using System;
using System.Collections.Generic;

namespace OnlineFPCommon
{
    public enum OFPExceptionType
    {
        OFPWrongProperties = -1001,
        OFPAccessDenied = -1002,
        OFPDriverLoadError = -1003,
        OFPLastReceiptPayment = -1004,
        OFPLastReceiptPayment2 = -1005,
        OFPUserAction = -1006
    }

    public enum OFPVatRate { A, B, C, D, E, F, G, Z }

    public enum OFPPackOperation { Sell, Back }

    /// <summary>A driver error: Number is the printer's error code, or for the library's own errors the number of Type.</summary>
    public class OFPException : Exception
    {
        public OFPException(int number) : this((OFPExceptionType)number, "Fiscal printer error " + number)
        {
        }

        public OFPException(OFPExceptionType type, string message) : base(message)
        {
            Type = type;
            Number = (int)type;
        }

        public int Number { get; }

        public OFPExceptionType Type { get; }
    }

    public class OFPDriverInfo
    {
        public string Name { get; set; }
        public string FriendlyName { get; set; }
        public string FileName { get; set; }
    }

    public static class OFPDriverFactory
    {
        /// <summary>The installed printer drivers: none here.</summary>
        public static OFPDriverInfo[] GetDrivers()
        {
            return new OFPDriverInfo[0];
        }

        public static IOFPDriver GetDriverById(string id)
        {
            throw new OFPException(OFPExceptionType.OFPDriverLoadError, "Fiscal printer driver '" + id + "' is not installed.");
        }
    }

    public class OFPReceiptItem
    {
        public OFPReceiptItem(string name, long quantity, int precision, long price, OFPVatRate vatRate, long value)
        {
            Name = name;
            Quantity = quantity;
            Precision = precision;
            Price = price;
            VatRate = vatRate;
            Value = value;
        }

        public string Name { get; }
        public long Quantity { get; }
        public int Precision { get; }
        public long Price { get; }
        public OFPVatRate VatRate { get; }
        public long Value { get; }
        public string Unit { get; set; }
    }

    public class OFPPayment
    {
        public OFPPayment(int type, string name, long value)
        {
            Type = type;
            Name = name;
            Value = value;
        }

        public int Type { get; }
        public string Name { get; }
        public long Value { get; }
    }

    public class OFPPackItem
    {
        public OFPPackItem(int type, int quantity, long price)
        {
            Type = type;
            Quantity = quantity;
            Price = price;
        }

        public int Type { get; }
        public int Quantity { get; }
        public long Price { get; }
        public string Name { get; set; }
    }

    /// <summary>A loaded printer driver (none can be loaded here).</summary>
    public interface IOFPDriver : IDisposable
    {
        string Name { get; }
        string Config { get; set; }
        string KeyServer { get; set; }
        bool CommunicationLog { get; set; }
        string PrinterId { get; set; }
        string OperatorId { get; set; }
        bool PrintPayments { get; set; }
        bool PrintSystemNumber { get; set; }
        object Properties { get; }
        IEnumerable<OFPPayment> AvailablePayments { get; }
        string AvailableValues(string property);
        void KeyCredentials(bool offlineMode, string user, string password);
        void Open();
        void Close();
        void Login();
        void Logout();
        void LogoutERP();
        void TestReady();
        void OpenDrawer();
        void OpenReceipt(string number, string header, bool copy, string nip);
        void OpenInvoice(int itemsCount, string number, string[] customerData, string nip, DateTime paymentDate, string paymentName,
            string customerName, string sellerName, string header, bool copy);
        void AddItem(OFPReceiptItem item);
        void AddPayment(OFPPayment payment);
        void PackOperation(OFPPackOperation operation, OFPPackItem item);
        void CloseReceipt();
        void CloseInvoice(long total);
        void CancelReceipt();
        void FiscalReport();
        void PeriodReport(DateTime from, DateTime to);
        IEnumerable<KeyValuePair<OFPVatRate, int>> LoadTaxRates();
        void SaveTaxRates(IEnumerable<KeyValuePair<OFPVatRate, int>> rates);
    }
}
