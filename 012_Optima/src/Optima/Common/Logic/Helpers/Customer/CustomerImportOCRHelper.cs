/*
 * Exposes acronym autonumbering and account-number import to COM clients through a new
 * CustomerImportHelper on each call, using the OCR import path.
 */
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Helpers.Customer
{
	[ComVisible(true)]
	[ProgId("CDN.CustomerImportOCRHelper")]
	[Guid("EC3233CA-1758-42ea-B74D-8FF7C513448F")]
	[ComDefaultInterface(typeof(ICustomerImportOCRHelper))]
	[ClassInterface(ClassInterfaceType.None)]
	public class CustomerImportOCRHelper : ICustomerImportOCRHelper
	{
		public void AutonumberCustomerAcronymIfNeeded(int _kntID)
		{
			CustomerImportHelper customerImportHelper = new CustomerImportHelper();
			customerImportHelper.AutonumberCustomerAcronymIfNeeded(_kntID);
		}

		/// <summary>
		/// Returns "" on success and when the import returns null; otherwise it returns the
		/// webservice message.
		/// </summary>
		public string ImportCustomerAccountNumbers(int _kntID)
		{
			CustomerImportHelper customerImportHelper = new CustomerImportHelper();
			ReadOrImportCustomerAccountsNumbersResult readOrImportCustomerAccountsNumbersResult = customerImportHelper.ImportCustomerAccountNumbersForOCR(_kntID);
			if (readOrImportCustomerAccountsNumbersResult != null && !readOrImportCustomerAccountsNumbersResult.isOK)
			{
				return readOrImportCustomerAccountsNumbersResult.outputMessage;
			}
			return "";
		}
	}
}
