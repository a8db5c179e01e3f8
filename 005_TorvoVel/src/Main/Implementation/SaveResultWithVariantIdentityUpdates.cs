/*
 * Serializable save result that also exposes a settable collection of variant identity updates.
 */
using System.Collections.Generic;

namespace TorvoVel.Main.Implementation;

[System.Serializable]
public class SaveResultWithVariantIdentityUpdates : SaveResult, ISaveResultWithVariantIdentityUpdates
{
    public IReadOnlyCollection<SaveResultVariantIdentityUpdate> VariantIdentityUpdates { get; set; }
}
