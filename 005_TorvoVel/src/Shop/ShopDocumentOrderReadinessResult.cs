/*
 * Immutable outcome of an order readiness check, built only through factories: Ready needs a
 * non-null order and has no reason, while Deferred and Skipped need a non-blank reason and carry
 * no order.
 */
using TorvoVel.Document.Order;
using System;

namespace TorvoVel.Shop;

public sealed class ShopDocumentOrderReadinessResult
{
    /// <summary>
    /// Private, so every instance passes through the factory checks below.
    /// </summary>
    private ShopDocumentOrderReadinessResult(
        ShopDocumentOrderReadiness readiness,
        IDocumentOrder order,
        string reason)
    {
        Readiness = readiness;
        Order = order;
        Reason = reason;
    }

    public ShopDocumentOrderReadiness Readiness { get; }

    public IDocumentOrder Order { get; }

    public string Reason { get; }

    public static ShopDocumentOrderReadinessResult Ready(IDocumentOrder order)
    {
        // A null order throws ArgumentNullException before any instance is built.
        return new ShopDocumentOrderReadinessResult(
            ShopDocumentOrderReadiness.Ready,
            order ?? throw new ArgumentNullException(nameof(order)),
            null);
    }

    public static ShopDocumentOrderReadinessResult Deferred(string reason)
    {
        return NotReady(ShopDocumentOrderReadiness.Deferred, reason);
    }

    public static ShopDocumentOrderReadinessResult Skipped(string reason)
    {
        return NotReady(ShopDocumentOrderReadiness.Skipped, reason);
    }

    /// <summary>
    /// Shared by Deferred and Skipped, so both enforce the same reason rule and leave Order null.
    /// </summary>
    private static ShopDocumentOrderReadinessResult NotReady(
        ShopDocumentOrderReadiness readiness,
        string reason)
    {
        // Null, empty or whitespace-only reasons such as "  " throw ArgumentException.
        if (string.IsNullOrWhiteSpace(reason))
            throw new ArgumentException("A readiness reason is required.", nameof(reason));

        return new ShopDocumentOrderReadinessResult(readiness, null, reason);
    }
}
