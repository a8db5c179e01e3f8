/*
 * Repairs an offer's parameters, consulting a callback before applying and returning a snapshot
 * fingerprint.
 */
using System;

namespace TorvoVel.Integration;

public interface IOfferParameterRepairService
{
    bool FixOfferParameters(int offerId, Func<string, bool> beforeApply, out string snapshotFingerprint );
}
