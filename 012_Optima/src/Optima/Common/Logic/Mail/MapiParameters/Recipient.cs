/*
 * Serializable mail recipient whose name and address start empty rather than null, with an integer
 * Type left at zero.
 */
namespace Optima.Common.Logic.Mail.MapiParameters
{
    public class Recipient
    {
        public Recipient()
        {
            this.Name = string.Empty;
            this.Address = string.Empty;
        }

        public string Address { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
    }
}
