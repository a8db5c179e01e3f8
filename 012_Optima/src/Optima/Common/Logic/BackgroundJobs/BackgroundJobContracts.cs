using Newtonsoft.Json;

namespace Optima.Common.Logic.BackgroundJobs
{
    /// <summary>
    /// Rodzaj zadania w tle.
    /// </summary>
    public enum BackgroundJobKind : short
    {
        /// <summary>
        /// Backed by short, so values must fit in 16 bits; Stored and Transient differ in whether
        /// the job is kept between runs.
        /// </summary>
        System = 0,
        OperatorScopedStored = 1,
        OperatorScopedTransient = 2,
        FirmScopedStored = 3,

        /// <summary>
        /// Names the job classes use for the kinds above: jobs that are retried for the operator who
        /// queued them (UPO pickups, imports, printouts) are operator-scoped stored jobs; the
        /// repeating check runs on the system pool.
        /// </summary>
        AlertUser = OperatorScopedStored,
        Direct = OperatorScopedStored,
        Long = OperatorScopedStored,
        Client = OperatorScopedStored,
        Cyclic = System
    }

    /// <summary>
    /// Typ zadania w tle.
    /// </summary>
    public enum BackgroundJobType : short
    {
        /// <summary>
        /// Numbers are persisted as short; append new types with the next free number and never
        /// reuse or reorder existing ones.
        /// </summary>
        Test = 0,
        JPKV7UPOPickup = 1,
        CurrentJobsTimestampUpdate = 2,
        DeclarationPrintout = 3,
        KSeFUPOPickup = 4,
        ZusDraUPOPickup = 5,
        KSeFImportPurchaseInvoicesPackage = 6,
        KSeFImportSalesInvoicesPackage = 7,
        KSeFImportInvoicesPackage = 8,
        VerifyContractor = 9,
        CategorizeKsefDocument = 10,
        QualifyKsefInvoice = 11,
        StoredJobsDiscovery = 12,
        TelemetryExport = 13,
        TelemetryFlush = 14,
        KSeFWorkModeCheck = 15,
        ExportContractors = 16,

        /// <summary>Names callers use for the types above.</summary>
        JPKV7UPOPickupJob = JPKV7UPOPickup,
        ZusDraUPOPickupJob = ZusDraUPOPickup,
        JobsTimestampUpdater = CurrentJobsTimestampUpdate,
        PrintoutGeneratorJob = DeclarationPrintout
    }

    /// <summary>
    /// Kontekst wykonania zadania w tle.
    /// </summary>
    public interface IBackgroundJobContext
    {
        /// <summary>
        /// Every job runs with a program context and access to the scheduler, so it can queue
        /// further jobs.
        /// </summary>
        OptimaContext OptimaContext { get; }

        BackgroundJobScheduler Scheduler { get; }
    }

    /// <summary>
    /// Parametry zadania w tle.
    /// </summary>
    public interface IBackgroundJobParameters
    {
        /// <summary>
        /// Excluded from JSON, so the start delay is never saved with the stored parameters and
        /// must come from the implementing type.
        /// </summary>
        [JsonIgnore]
        int StartInSeconds { get; }
    }

    /// <summary>
    /// Wynik zadania w tle.
    /// </summary>
    public interface IBackgroundJobResult
    {
        /// <summary>
        /// Set by the job to ask the scheduler to run it again.
        /// </summary>
        bool Retry { get; set; }
    }

    /// <summary>
    /// Parametry powtarzalnego zadania w tle.
    /// </summary>
    public interface IRepeatingBackgroundJobParameters : IBackgroundJobParameters
    {
        /// <summary>
        /// Also excluded from JSON; the repeat interval is a property of the implementing type
        /// rather than of the serialized data.
        /// </summary>
        [JsonIgnore]
        int IntervalInSeconds { get; }
    }
}
