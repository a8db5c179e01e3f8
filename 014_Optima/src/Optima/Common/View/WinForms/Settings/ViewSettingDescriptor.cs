using System.Windows.Forms;
using _Config = ICDNBase.Config;
using Optima.Common;
using ERP.Versions.Common;
using DevExpress.Data.Helpers;

namespace Optima.Common.View.WinForms.Settings
{
    /// <summary>
    /// Represents a single setting
    /// </summary>
    internal class ViewSettingDescriptor
    {
        private int _Id;
        private string _Key;

        /// <summary>
        /// The key is not set here and stays null until SetKey is called.
        /// </summary>
        internal ViewSettingDescriptor(string description, int id, string name)
        {
            Description = description;
            // Goes through SetId, which stores the value unchanged, so any id is accepted.
            SetId(id);
            Name = name;
        }



        /// <summary>
        /// Gets/sets a human-readable description
        /// </summary>
        internal string Description { get; set; }



        /// <summary>
        /// Gets/sets the setting's id
        /// </summary>
        internal int GetId()
        {
            return _Id;
        }

        internal void SetId(int value)
        {
            _Id = value;
        }



        /// <summary>
        /// Gets/sets the setting's key
        /// </summary>
        internal string GetKey()
        {
            return _Key;
        }

        internal void SetKey(string value)
        {
            _Key = value;
        }



        /// <summary>
        /// Gets/sets setting's name
        /// </summary>
        internal string Name { get; set; }

        /// <summary>
        /// Row of display values for this setting; it holds only the description.
        /// </summary>
        internal object[] Values
        {
            get
            {
                // Returns a new one-element array on every read, so changing it does not touch
                // Description.
                return new object[] { Description };
            }
        }
    }

}
