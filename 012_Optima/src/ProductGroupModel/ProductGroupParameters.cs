/*
 * Command result that carries an item name in a private field and a group in the public Grupa
 * property, passed to the success message as name first, then group.
 */
using ProductGroupModel;
using AiAssistantParameters;

namespace ProductGroupModel
{
    /// <summary>
    /// Wynik komendy zawierający nazwę towaru i grupę.
    /// </summary>
    internal class ProductGroupParameters : FormattedCommandResult
    {
        private string towar_nazwa;

        /// <summary>
        /// Nazwa grupy.
        /// </summary>
        public string Grupa { get; set; }

        public string GetItemName()
        {
            return towar_nazwa;
        }

        public void SetItemName(string value)
        {
            towar_nazwa = value;
        }

        protected override object[] SuccessArguments()
        {
            return new object[2] { GetItemName(), Grupa };
        }
    }
}
