/*
 * Single-holder flag guarded by a lock: TryAcquire succeeds only while the gate is free, and
 * Release clears it without checking which caller holds it.
 */
namespace Concurrency;

internal sealed class ExclusiveGate
{
    private readonly object _syncRoot = new object();

    private bool _isAcquired;

    public bool TryAcquire()
    {
        lock (_syncRoot)
        {
            if (_isAcquired)
            {
                return false;
            }
            _isAcquired = true;
            return true;
        }
    }

    public void Release()
    {
        lock (_syncRoot)
        {
            _isAcquired = false;
        }
    }
}
