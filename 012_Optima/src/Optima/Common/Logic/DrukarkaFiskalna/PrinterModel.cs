/*
 * Describes a printer model by internal name, display name and file name. It displays the display
 * name and sorts by internal name, with "terminal" models placed after all others.
 */
namespace Optima.Common.Logic.DrukarkaFiskalna
{
    [System.ComponentModel.Localizable(false)]
    public class PrinterModel : System.IComparable<PrinterModel>
    {
        public string Name;
        public string FriendlyName;
        public string FileName;

        public PrinterModel(string name, string friendlyName, string fileName)
        {
            // These empty defaults are overwritten at once, so a null argument still leaves its
            // field null.
            Name = string.Empty;
            FriendlyName = string.Empty;
            FileName = string.Empty;
            Name = name;
            FileName = fileName;
            FriendlyName = friendlyName;
        }

        /// <summary>
        /// Copies the three string references from another model. A null printer throws.
        /// </summary>
        public PrinterModel(PrinterModel printer)
        {
            Name = string.Empty;
            FriendlyName = string.Empty;
            FileName = string.Empty;
            Name = printer.Name;
            FileName = printer.FileName;
            FriendlyName = printer.FriendlyName;
        }

        public override string ToString()
        {
            return FriendlyName;
        }

        /// <summary>
        /// Each name is split on ':' and only its last segment is checked. For example,
        /// "a:terminal" against "b" gives 1, so terminals go last. A name with no colon is checked
        /// as a whole. When both or neither are terminals, the names are compared with
        /// culture-sensitive string.CompareTo.
        /// </summary>
        public int CompareTo(PrinterModel other)
        {
            var tab1 = Name.Split(':');
            var tab2 = other.Name.Split(':');

            if ((tab1[tab1.Length - 1] == "terminal") && (tab2[tab2.Length - 1] != "terminal"))
                return 1;
            else if ((tab1[tab1.Length - 1] != "terminal") && (tab2[tab2.Length - 1] == "terminal"))
                return -1;

            return Name.CompareTo(other.Name);
        }

        /// <summary>
        /// Compares the elements at index pos of two arrays using culture-sensitive ordering. An
        /// index outside either array throws.
        /// </summary>
        public int Compare(string[] arr1, string[] arr2, int pos)
        {
            return arr1[pos].CompareTo(arr2[pos]);
        }
    }
}
