/*
 * Kinds of asynchronous article checks, numbered from 1, so zero matches no member.
 */
using System;

namespace TorvoVel.Article
{
    [Serializable]
    public enum AsyncCheckType
    {
        Stock = 1,
        ActivateOffer = 2,
        OfferChange = 3,
        PriceChange = 4,
        ActivateOfferByStockChange = 5
    }
}
