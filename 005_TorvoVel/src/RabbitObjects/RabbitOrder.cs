/*
 * Holds one order's details as settable properties with no behaviour. Value, EventDate and
 * OrderDate are nullable, so a missing amount or date stays null rather than becoming zero or
 * DateTime.MinValue.
 */
using System;

namespace TorvoVel.RabbitObjects;

public class RabbitOrder
{
    public string IntegrationType { get; set; }
    public string IntegrationName { get; set; }
    public string DatabaseName { get; set; }
    public string OrganizationName { get; set; }
    public string ZipCode { get; set; }
    public string City { get; set; }
    public decimal? Value { get; set; }
    public DateTime? EventDate { get; set; }
    public string FGUID { get; set; }
    public string Country { get; set; }
    public string Currency { get; set; }
    public DateTime? OrderDate { get; set; }
    /// <summary>
    /// Status and PreviousStatus sit side by side so one object can describe a status transition;
    /// nothing here checks that they differ.
    /// </summary>
    public string Status { get; set; }
    public string PreviousStatus { get; set; }
}
