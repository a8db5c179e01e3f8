/*
 * Describes a list over CDN.PodArkuszInwenNag keyed by PAI_Paiid and sorted by PAI_Numernr by
 * default. UpdateRequiredFields lets the base class fill the field list first, then makes sure
 * PAI_OpeZalId is in it.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.Handel
{
    public class AIPListaDataProvider : ListDataProviderBase
    {
        public AIPListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "PAI_Paiid";
            AddFields("PAI_Numernr",
                "PAI_Opezalid");
        }

        protected override string From =>
            @"CDN.PodArkuszInwenNag A";

        /// <summary>
        /// A new array is built on each read of the property.
        /// </summary>
        protected override string[] DefaultSorting =>
            new[] { "PAI_Numernr" };

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("PAI_OpeZalId");
        }
    }
}
