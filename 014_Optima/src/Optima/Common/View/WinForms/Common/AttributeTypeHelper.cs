/*
 * Maps six AttributeType values to their display text from AttributeTypeResources. The table is
 * built once in the static constructor and is shared through one static property.
 */
using Optima.Common.View.Enums;
using Optima.Common.View.WinForms.ViewResources;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Common
{
    public class AttributeTypeHelper
    {
        #region Static Fields

        private static readonly Dictionary<AttributeType, string> attributeTypes;

        #endregion Static Fields

        #region Constructors

        /// <summary>
        /// Runs once, before the first use of the class. A lookup through the indexer for any
        /// AttributeType value not listed here throws KeyNotFoundException.
        /// </summary>
        static AttributeTypeHelper()
        {
            attributeTypes = new Dictionary<AttributeType, string>
            {
                {AttributeType.Text, AttributeTypeResources.Text},
                {AttributeType.List, AttributeTypeResources.List},
                {AttributeType.SQLList, AttributeTypeResources.SQLList},
                {AttributeType.SQLBRList, AttributeTypeResources.SQLBRList},
                {AttributeType.SQLCompany, AttributeTypeResources.SQLCompany},
                {AttributeType.SQLConfig, AttributeTypeResources.SQLConfig}
            };
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns the static dictionary instance itself, so a change made through this IDictionary
        /// is seen by every later caller.
        /// </summary>
        public static IDictionary<AttributeType, string> AttributeTypes
        {
            get {return attributeTypes;}
        }

        #endregion Properties
    }
}
