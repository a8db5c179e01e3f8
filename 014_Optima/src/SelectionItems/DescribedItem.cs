/*
 * Carries a display description together with a name, an ordering number and an optional tag. The
 * constructor sets all of these except the tag, which stays null until SetTag is called.
 */
namespace SelectionItems
{
    internal class DescribedItem
    {
        internal string Name { get; set; }

        internal DescribedItem(string description, int order, string name)
        {
            Description = description;
            SetOrder(order);
            Name = name;
        }

        internal string Description { get; set; }

        private int order;

        private string tag;

        internal int GetOrder()
        {
            return order;
        }

        internal void SetOrder(int value)
        {
            order = value;
        }

        internal string GetTag()
        {
            return tag;
        }

        internal void SetTag(string value)
        {
            tag = value;
        }

        /// <summary>
        /// Builds a fresh one-element array holding only Description on each read. Name, order and
        /// tag are left out.
        /// </summary>
        internal object[] Values
        {
            get
            {
                return (new object[] { Description });
            }
        }
    }
}
