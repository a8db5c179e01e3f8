/*
 * Records one offer status event. It holds its own id, the offer id and code, an optional event
 * date, the event type as text, and the serialized JSON payload.
 */
using System;

namespace TorvoVel.Article.Implementation
{
    public class OfferStatusEvent : IOfferStatusEvent
    {
        public string Id { get; set; }

        public string OfferId { get; set; }

        public string OfferCode { get; set; }

        public DateTime? EventDate { get; set; }

        public string EventType { get; set; }

        public string SerializedJson { get; set; }
    }
}
