/*
 * Describes variant identity changes after a save: each update pairs a local variant with its
 * parent and own shop codes and shop variant id alongside the expected code and id, and a save
 * result interface exposes them.
 */
using System;
using System.Collections.Generic;

namespace TorvoVel.Main;

[Serializable]
public sealed class SaveResultVariantIdentityUpdate
{
    public int LocalVariantId { get; set; }

    public string ParentShopItemCode { get; set; }

    public string ShopItemCode { get; set; }

    public long? ShopItemVariantId { get; set; }

    public string ExpectedShopItemCode { get; set; }

    public long? ExpectedShopItemVariantId { get; set; }
}

public interface ISaveResultWithVariantIdentityUpdates : ISaveResult
{
    IReadOnlyCollection<SaveResultVariantIdentityUpdate> VariantIdentityUpdates { get; }
}
