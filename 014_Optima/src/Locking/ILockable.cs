/*
 * Single read-write Locked flag for types that can be locked.
 */
namespace Locking;

internal interface ILockable
{
	bool Locked { get; set; }
}
