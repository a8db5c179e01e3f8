/*
 * Collects invoice items from other threads, sends them to KSeF in batches about once a minute,
 * then polls for UPO statuses and passes accepted items to a shared printouts queue. Producers
 * call Enqueue for each item and SignalAllInvoicesGenerated when finished, while Run works on its
 * own thread. Each round drains the concurrent queue, sends the batch, calls GetUpo and reads
 * statuses from CDN.TraNag. Items still only acknowledged stay in documentsKSeF for the next
 * round. After the loop, FinalCheckUpo polls every ten seconds until nothing is pending or the
 * timeout passes, and all progress and errors are reported through ProgressEvent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Optima.Common.Logic;

namespace Optima.Common.View
{
  /// <summary>
  /// Carries the invoice id; the sender's type parameter must derive from it, so extra data
  /// attached by the caller travels unchanged to the printouts queue.
  /// </summary>
  public class KSeFBatchItemEventArgs : EventArgs
  {
    private readonly int invoiceId;

    public int InvoiceId
    {
      get { return invoiceId; }
    }

    public KSeFBatchItemEventArgs(int invoiceId)
    {
      this.invoiceId = invoiceId;
    }
  }

  public class KSeFBatchSenderProgressEventArgs : EventArgs
  {
    private readonly bool isError;

    private readonly string message;

    public bool IsError { get { return isError; } }

    public string Message { get { return message; } }

    public KSeFBatchSenderProgressEventArgs(bool isError, string message)
    {
      this.isError = isError;
      this.message = message;
    }
  }

  /// <summary>
  /// Items are kept as T throughout, so the object the caller enqueued is the one later added to
  /// printoutsQueue.
  /// </summary>
  public class KSeFBatchSender<T> : IDisposable where T : KSeFBatchItemEventArgs
  {
    private readonly OptimaContext context;
    private readonly KSeF2Sender kSeF2Sender;

    /// <summary>
    /// Start-to-start spacing of rounds in Run; the wait ends early only when newDocEvent is set.
    /// </summary>
    private static readonly TimeSpan UpoIntervalTime = TimeSpan.FromMinutes(1.0);
    /// <summary>
    /// Filled by Enqueue on any thread and drained only by the Run thread.
    /// </summary>
    private readonly ConcurrentQueue<T> invoiceIdsQueue = new ConcurrentQueue<T>();
    private readonly BlockingCollection<T> printoutsQueue;
    /// <summary>
    /// Items already sent and awaiting a final UPO status; it is used only by methods reached from
    /// Run.
    /// </summary>
    private List<T> documentsKSeF = new List<T>();
    /// <summary>
    /// Volatile so Run's loop condition sees a value written by the producer thread.
    /// </summary>
    private volatile bool allInvoicesAvailable;

    /// <summary>
    /// It is never reset here, so once SignalAllInvoicesGenerated sets it, every later wait returns
    /// at once and rounds run back to back.
    /// </summary>
    private readonly ManualResetEventSlim newDocEvent = new ManualResetEventSlim(initialState: false);
    /// <summary>
    /// Ticks of the last completed printout, with 0 meaning none yet; Interlocked keeps reads and
    /// writes of the 64-bit value atomic across threads.
    /// </summary>
    private long lastPrintoutCompletedTicks;

    public event EventHandler<KSeFBatchSenderProgressEventArgs> ProgressEvent;

    /// <summary>
    /// FinalCheckUpo measures its timeout from this moment, so printouts that keep completing
    /// extend the wait for UPO.
    /// </summary>
    public void NotifyPrintoutCompleted()
    {
      Interlocked.Exchange(ref lastPrintoutCompletedTicks, DateTime.Now.Ticks);
    }

    public DateTime? LastPrintoutCompleted
    {
      get
      {
        var ticks = Interlocked.Read(ref lastPrintoutCompletedTicks);
        return ticks != 0 ? new DateTime(ticks) : (DateTime?)null;
      }
    }

    public KSeFBatchSender(OptimaContext context, BlockingCollection<T> printoutsQueue)
    {
      this.context = context;
      this.printoutsQueue = printoutsQueue;
      kSeF2Sender = new KSeF2Sender(context);
    }

    /// <summary>
    /// The CanSendDocument check runs on the caller's thread; a rejected item is reported as an
    /// error and never queued.
    /// </summary>
    public void Enqueue(T item)
    {
      string message;
      if (!kSeF2Sender.CanSendDocument(item.InvoiceId, out message))
      {
        NotifyError($"Nie wysłano dokumentu id: {item.InvoiceId} do KSeF. {message}");
        return;
      }

      invoiceIdsQueue.Enqueue(item);
    }

    /// <summary>
    /// The flag is set before the event so that a Run woken by the event already sees it when it
    /// tests the loop condition.
    /// </summary>
    public void SignalAllInvoicesGenerated()
    {
      allInvoicesAvailable = true;
      newDocEvent.Set();
    }

    /// <summary>
    /// Any exception is reported through ProgressEvent rather than thrown to the thread that runs
    /// this.
    /// </summary>
    public void Run()
    {
      try
      {
        var sw = Stopwatch.StartNew();

        // The loop ends only after the signal was given and the queue is empty, so items enqueued
        // just before the signal are picked up in one more round.
        do
        {
          // Time left since the previous round started; for example, a round that took 20 seconds
          // leaves a 40-second wait, and a round longer than a minute skips the wait.
          var remainingTime = UpoIntervalTime - sw.Elapsed;
          if (remainingTime > TimeSpan.Zero)
            WaitForStopOrTimeout(remainingTime);

          sw = Stopwatch.StartNew();

          SendInvoicesFromQueue();
          ReceiveUpo();

        } while (!allInvoicesAvailable || !invoiceIdsQueue.IsEmpty);

        // Resolves the documents that were still waiting for UPO when the last round finished.
        FinalCheckUpo();
      }
      catch (Exception ex)
      {
        NotifyError("KSeF sending thread failed: " + ex.Message);
      }
    }

    /// <summary>
    /// Items enqueued while the queue is being drained land either in this batch or in the next
    /// one.
    /// </summary>
    private List<T> DequeueInvoices()
    {
      var result = new List<T>();

      while (invoiceIdsQueue.TryDequeue(out var invoiceId))
      {
        result.Add(invoiceId);
      }

      return result;
    }

    void SendInvoicesFromQueue()
    {
      var invoiceIds = DequeueInvoices();

      if (invoiceIds.Count == 0)
      {
        return;
      }

      try
      {
        var invoicesIdsList = invoiceIds.Select(b => b.InvoiceId).ToList();

        NotifyInformation($"Wysyłanie do KSeF: {invoicesIdsList.Count} dokumentów");

        kSeF2Sender.SendBatchInvoices(invoicesIdsList);

        // Items are added only after SendBatchInvoices returns; when it throws, the dequeued items
        // are reported and are not polled for UPO.
        documentsKSeF.AddRange(invoiceIds);
      }
      catch (Exception ex)
      {
        NotifyError("Błąd wysyłki do KSeF: " + ex.Message);
      }
    }

    private void ReceiveUpo()
    {
      try
      {
        if (documentsKSeF.Count == 0)
        {
          return;
        }

        var invoiceList = documentsKSeF.Select(b => b.InvoiceId).ToList();
        
        // Every pending id is passed on each round; the statuses themselves are then read from the
        // database by CheckUpoStatuses.
        kSeF2Sender.GetUpo(invoiceList);

        CheckUpoStatuses();
      }
      catch (Exception ex)
      {
        NotifyError("Błąd odbierania UPO: " + ex.Message);
      }
    }

    private void CheckUpoStatuses()
    {
      if (documentsKSeF.Count == 0)
        return;

      // Swapping in a fresh list lets ProcessUpoStatusResults re-add still-pending items without
      // touching the list being iterated.
      var docsToCheck = documentsKSeF;
      documentsKSeF = new List<T>();

      // Przetwarzamy w batchach po 100 (limit IN w SQL)
      for (int i = 0; i < docsToCheck.Count; i += 100)
      {
        // For example, 250 pending items give batches of 100, 100 and 50.
        var batch = docsToCheck.Skip(i).Take(100).ToList();
        // ToDictionary throws if the same InvoiceId appears twice within one batch.
        var batchDict = batch.ToDictionary(d => d.InvoiceId);
        var ids = string.Join(", ", batchDict.Keys);

        var sql = $"SELECT TrN_TrNId, TrN_KSeFStatusId, Trn_NumerPelny " +
                  $"FROM CDN.TraNag WHERE TrN_TrNId IN ({ids})";
        DataTable dt;
        try
        {
          dt = context.Data.SqlUtils.GetSqlDataTable(sql);
        }
        catch
        {
          // This batch and all later ones go back to the pending list before the rethrow, so the
          // next round polls them again, while batches already processed keep their outcome.
          documentsKSeF.AddRange(docsToCheck.Skip(i));
          throw;
        }
        ProcessUpoStatusResults(dt, batchDict);
      }
    }

    /// <summary>
    /// Acknowledged items return to the pending list, accepted ones go to the printouts queue, and
    /// any other status is reported as a rejection and dropped; a row that fails to convert is
    /// reported and skipped.
    /// </summary>
    private void ProcessUpoStatusResults(DataTable dt, Dictionary<int, T> docsById)
    {
      foreach (DataRow row in dt.Rows)
      {
        try
        {
          var invoiceId = Convert.ToInt32(row["TrN_TrNId"]);
          var ksefStatusId = Convert.ToInt32(row["TrN_KSeFStatusId"]);
          var numerPelny = Convert.ToString(row["Trn_NumerPelny"]);

          if (!docsById.TryGetValue(invoiceId, out var doc))
          {
            NotifyError($"Dokument Id: {invoiceId} nie znaleziony w liście dokumentów.");
            continue;
          }

          switch (ksefStatusId)
          {
            case (int)SendingStatus.SendingAcknowledged:
              documentsKSeF.Add(doc);
              break;
            case (int)SendingStatus.SendingAccepted:
              NotifyInformation("Odebrano upo dla dokumentu: " + numerPelny);

              printoutsQueue.Add(doc);
              break;
            default:
              NotifyError($"Dokument {numerPelny} odrzucony przez ksef.");
              break;
          }
        }
        catch (Exception ex)
        {
          NotifyError("Błąd pobierania statusu UPO: " + ex.Message);
        }
      }
    }

    /// <summary>
    /// For example, if a printout completes at minute four, polling may continue until about minute
    /// nine.
    /// </summary>
    private void FinalCheckUpo()
    {
      var timeout = TimeSpan.FromMinutes(5);
      var checkInterval = TimeSpan.FromSeconds(10);
      var startTime = DateTime.Now;

      while (documentsKSeF.Count > 0)
      {
        ReceiveUpo();

        if (documentsKSeF.Count > 0)
        {
          // Comparing a null LastPrintoutCompleted yields false, so startTime is used until a
          // printout completes after this method began.
          var lastActivity = LastPrintoutCompleted > startTime ? LastPrintoutCompleted.Value : startTime;
          if (DateTime.Now - lastActivity > timeout)
            break;

          Thread.Sleep(checkInterval);
        }
      }

      // Po timeout-cie — zostają dokumenty bez potwierdzenia
      if (documentsKSeF.Count > 0)
      {
        var pendingInvoices = string.Join(", ", documentsKSeF.Select(item => item.InvoiceId));

        NotifyError("Przekroczono czas oczekiwania na UPO, nie pobrano upo dla dokumentów: " + pendingInvoices);

        // Unresolved items are only reported; after this the sender keeps nothing pending.
        documentsKSeF.Clear();
      }
    }

    private void WaitForStopOrTimeout(TimeSpan timeSpan)
    {
      newDocEvent.Wait(timeSpan);
    }

    private void NotifyInformation(string messsage)
    {
      ProgressEvent?.Invoke(this, new KSeFBatchSenderProgressEventArgs(false, messsage));
    }

    private void NotifyError(string messsage)
    {
      ProgressEvent?.Invoke(this, new KSeFBatchSenderProgressEventArgs(true, messsage));
    }

    /// <summary>
    /// Only the event is released; the printouts queue belongs to the caller.
    /// </summary>
    public void Dispose()
    {
      newDocEvent.Dispose();
    }
  }
}
