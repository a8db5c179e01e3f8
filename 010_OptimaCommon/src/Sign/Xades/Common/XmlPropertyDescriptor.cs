namespace Sign.Xades.Common
{
    /// <summary>
    /// Defines a xml element: name, text value and namespace
    /// </summary>
    public class XmlPropertyDescriptor
    {
        /// <summary>
        /// Values are stored as given, without checks, so null or empty strings pass straight
        /// through.
        /// </summary>
        private string name;
        private string value;
        private string nameSpace;

        /// <summary>
        /// The element name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The element text value
        /// </summary>
        public string Value
        {
            // The field is qualified with this because the setter's implicit value parameter hides
            // it.
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// The element namespace
        /// </summary>
        public string NameSpace
        {
            get { return nameSpace; }
            set { nameSpace = value; }
        }
    }
}
