/*
 * Defines the shared result for the customer-document commands, holding the customer name and
 * currency. It also defines three empty subclasses that give each command its own result type.
 */
using Optima.Common.Logic.AiAssistant;
using AiAssistantParameters;
using CustomerCurrencyItems;

namespace CustomerCurrencyItems
{
    /// <summary>
    /// Klasa do przechowywania payloadu z schematu komend
    /// </summary>
    abstract class CustomerCurrencyItemBase : FormattedCommandResult
    {
        public string kontrahent_nazwa { get; set; }
        public string waluta { get; set; }
        protected override object[] SuccessArguments()
        {
            // Currency comes before the customer name here, which is the reverse of the property
            // order.
            return new object[]
            {
                waluta,
                kontrahent_nazwa
            };
        }
    }
}

namespace BalanceConfirmationItems
{
    class BalanceConfirmationItem : CustomerCurrencyItemBase
    {
    }
}

namespace InterestNoteItems
{
    class InterestNoteItem : CustomerCurrencyItemBase
    {
    }
}

namespace PaymentReminderItems
{
    class PaymentReminderItem : CustomerCurrencyItemBase
    {
    }
}
