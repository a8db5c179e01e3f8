/*
 * One courier setting with its code, display text and description. It has slots for string, int,
 * date and decimal values, and a select-list flag with its choices.
 */
using System;
using System.Collections.Generic;

namespace TorvoVel.Shipment.Implementation
{
    public class CourierConfiguration : ICourierConfiguration
    {
        public int Id { get; set; }
        public int CourierId { get; set; }
        public string ConfigurationCode { get; set; }
        public int SettableValue { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool IsSelectList { get; set; }
        public string StringValue { get; set; }
        public int? IntValue { get; set; }
        public DateTime? DatetimeValue { get; set; }
        public decimal? NumericValue { get; set; }
        /// <summary>
        /// ListValues is not initialized and stays null until assigned.
        /// </summary>
        public List<CourierConfigurationListValue> ListValues { get; set; }
    }
}
