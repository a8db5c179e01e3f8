/*
 * Exposes a Log to COM as a progress sink: a long-running action gets this object and reports
 * through it, with WillAction opening a log level, ActionCompleted or ActionFailed closing it,
 * Progress moving the large progress bar and SendMessage adding entries. Advise starts the action
 * either at once on a new STA thread or, in OnShown mode, when the log raises Shown. The callbacks
 * act only while Active holds. The log's Stopping event sets a flag. The next callback that checks
 * it writes a cancel entry and throws AbortException, which RunAction swallows before it stops the
 * log and raises Stopped; other exceptions go to AdviseException handlers.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using CDNBase;
using CDNLib;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using IProgressEvents = Optima.Common.Logic.Log.IProgressEvents;

namespace Optima.Common.View.Log
{
   [ComVisible(true)]
   [ClassInterface(ClassInterfaceType.AutoDispatch)]
   [Guid("f4699d07-ddee-41ec-8385-4d328c19e6bf")]
   [ComDefaultInterface(typeof(_IProgressEvents))]
   [ProgId("CDNNET.IProgressEvents")]
   public class COMProgress : IProgressEvents, _IProgressEvents, ILogBase<IProgressEvents>, ILogBase
   {
      /// <summary>
      /// Turns message ids into text for the *Id callbacks; GetMessage still copes with null
      /// because the field is not readonly.
      /// </summary>
      private IErrorMessageProvider errorMessageProvider = new OptimaMessageManager();

      /// <summary>
      /// Makes the test and set of advising in Advise one step, so two Advise calls can't both pass
      /// the check.
      /// </summary>
      private readonly object adviseLock = new object();

      private readonly Log log;

      private readonly IThreadInvoker SynchronizeInvoke;

      private readonly IMultiThreadInit multiThreadInit;

      /// <summary>
      /// True from Advise until RunAction finishes; it is part of Active and of the
      /// one-action-at-a-time rule.
      /// </summary>
      private bool advising = false;

      private Action<IProgressEvents> action;

      private System.Threading.Thread thread;

      /// <summary>
      /// Set by the log's Stopping event and used up by the next callback that calls
      /// CheckStopRequested.
      /// </summary>
      private bool stopAdviseRequested = false;

      /// <summary>
      /// Never reset, so once set, Active stays false and all later callbacks do nothing.
      /// </summary>
      private bool aborted;

      /// <summary>
      /// Mode from the last Advise; OnLogShown runs the action only when this is OnShown.
      /// </summary>
      private LogAdviseThreading LogAdviseThreading;

      public COMProgress(Log log, IThreadInvoker synchronizeInvoke, IMultiThreadInit multiThreadInit)
      {
         this.log = log;
         // Hooks Shown so an action advised in OnShown mode starts when the log appears.
         log.Shown += OnLogShown;
         this.SynchronizeInvoke = synchronizeInvoke;
         this.multiThreadInit = multiThreadInit;
         // Sets the large progress range to 1..100 and AllowStop to false before any action
         // reports.
         log.LargeProgress.Min = 1;
         log.LargeProgress.Max = 100;
         log.AllowStop = false;

         log.Stopping += OnLogStopping;
      }

      #region IProgressEvents Members

      public ILog Log
      {
         get { return this.log; }
      }

      public void ActionCompleted(string wsActionName)
      {
         if (Active)
         {
            // Closes the current level before the stop check, so a finished action's level is
            // closed even when a cancel is pending.
            this.Log.CloseLevel(LogCloseLevelType.ProgressActionDone);
            CheckStopRequested();
         }
      }

      public void ActionCompletedId(int MsgId, string param)
      {
         ActionCompleted(GetMessage(MsgId, param));
      }

      protected bool Active
      {
         get
         {
            // False after an abort, after the log has ended, or while no action is advised.
            return !aborted && !this.Log.IsEnded && advising;
         }
      }

      public void ActionFailed(string sWhyFailed)
      {
         if (Active)
         {
            // Writes the failure as an Error entry inside the action's level, then closes that
            // level.
            this.Log.Append(EventType.Error, sWhyFailed);
            this.Log.CloseLevel(LogCloseLevelType.ProgressActionDone);
            CheckStopRequested();
         }
      }

      public void ActionFailedId(int MsgId, string param)
      {
         ActionFailed(GetMessage(MsgId, param));
      }

      public int Progress(int iPercentage)
      {
         if (Active)
         {
            if (iPercentage >= 0)
            {
                  // Adds rather than sets: at position 10, Progress(5) gives 15. A negative value
                  // skips the add but still refreshes and checks for a stop.
                  this.Log.LargeProgress.Position += iPercentage;
            }
            this.Log.RefreshProgress();
            CheckStopRequested();
         }

         // Gives 1 while the log has no stop request and 0 once it has, even when inactive. A
         // pending stop may throw AbortException before this point.
         return Convert.ToInt32(!this.Log.StopRequested);
      }

      public void SendMessage(ProgressMessageFlagsEnum eAction, string sMessage)
      {
         if (Active)
         {
            // Checks first, so no message is added after a stop request.
            CheckStopRequested();
            this.Log.Append(ToEventType(eAction), sMessage);
         }
      }

      public void SendMessageId(ProgressMessageFlagsEnum eAction, int MsgId, string param)
      {
         SendMessage(eAction, GetMessage(MsgId, param));
      }

      public void SetOption(int _lOption, string _sValue)
      {
         if (Active)
         {
            CheckStopRequested();
            if (_lOption == 1)
            {
               if(_sValue.Trim() == "1")
               {
               }
            }
         }
      }

      public void WillAction(string wsActionName)
      {
         if (Active)
         {
            // Checking before OpenLevel means no new level is opened once a stop is pending.
            CheckStopRequested();
            this.Log.OpenLevel(wsActionName);
         }
      }


      public void WillActionId(int MsgId, string param)
      {
         WillAction(GetMessage(MsgId, param));
      }

      private void CheckStopRequested()
      {
         if (stopAdviseRequested)
         {
            // Acts once per request: the flag is cleared and aborted blocks further callbacks.
            // Open levels are then closed and a cancel entry is written, and AbortException
            // unwinds the action back to RunAction.
            stopAdviseRequested = false;
            aborted = true;
            this.Log.CloseLevels(LogCloseLevelType.Adviliser, 0);
            this.Log.Append(EventType.Error, LogResources.UserCancelled);
            throw new AbortException();
         }
      }

      private static EventType ToEventType(ProgressMessageFlagsEnum a)
      {
         switch (a)
         {
            case ProgressMessageFlagsEnum.pmfWARNING:
               return EventType.Warning;
            case ProgressMessageFlagsEnum.pmfERROR:
               return EventType.Error;
            case ProgressMessageFlagsEnum.pmfPRZ_END:
               return EventType.Done;
            default:
               // Any flag other than warning, error or process end maps to Attention.
               return EventType.Attention;
         }
      }

      #endregion

      private void OnLogStopping(object s, EventArgs a)
      {
         stopAdviseRequested = true;
      }

      public void Dispose()
      {
      }

      public event EventHandler Stopped;

      public event EventHandler AdviseStart;

      public event EventHandler ViewsClosed
      {
         // Subscriptions go straight to the wrapped log's event.
         add { log.ViewsClosed += value; }
         remove { log.ViewsClosed -= value; }
      }

      public event EventHandler<AdviseExceptionEventArgs> AdviseException;

      public bool IsEnded
      {
         get { return log.IsEnded; }
      }

      public ILog InnerLog
      {
         get { return log; }
      }

      public void Advise(Action<IProgressEvents> action)
      {
         Advise(action, LogAdviseThreading.NewThread);
      }

      public void Advise(Action<IProgressEvents> action, LogAdviseThreading logAdviseThreading)
      {
         lock (adviseLock)
         {
            // A second Advise while one is running, or on an ended log, throws ArgumentException.
            if (advising || this.Log.IsEnded)
            {
               throw new ArgumentException("Log can't advise more than one action at once or log which is stopped.");
            }

            this.LogAdviseThreading = logAdviseThreading;
            if (logAdviseThreading == LogAdviseThreading.NewThread)
            {
               // Multi-thread setup runs only in NewThread mode, before the worker thread exists.
               log.SetupMultiThreadExcecution();
            }
            this.action = action;
            advising = true;
            if (logAdviseThreading == LogAdviseThreading.NewThread)
            {
               thread = new System.Threading.Thread(RunAction);
               // The worker runs in a single-threaded apartment; AdviseStart fires on the calling
               // thread before it starts. In other modes this method only records the action.
               thread.SetApartmentState(System.Threading.ApartmentState.STA);
               OnAdviseStart(EventArgs.Empty);
               thread.Start();
            }
         }
      }

      private void OnLogShown(object s, EventArgs a)
      {
         if (this.LogAdviseThreading == LogAdviseThreading.OnShown)
         {
            OnAdviseStart(EventArgs.Empty);
            // Runs the action at once on the thread raising Shown.
            RunAction();
         }
      }

      private void RunAction()
      {
         try
         {
            try
            {
               // Thread set-up runs on the thread that will run the action.
               multiThreadInit.InitThread();
               action(this);
            }
            catch (AbortException)
            {
            }
            catch (COMException ex)
            {
               // -2147467260 is the HRESULT of an abort that comes back through COM; that code
               // counts as a cancel, and any other COM error is passed on.
               if (ex.ErrorCode != CommonConst.ERR_ABORT)
               {
                  throw;
               }
            }
            catch (TargetInvocationException ex)
            {
               // An abort thrown inside a reflection-invoked method arrives wrapped; only that
               // wrapped case counts as a cancel.
               if (!(ex.InnerException is AbortException))
               {
                  throw;
               }
            }
         }
         catch (Exception ex)
         {
            // Every other failure, including the rethrows above, goes to AdviseException handlers.
            HandleAdviseException(ex);
         }
         // Reached after a normal end, a cancel or a handled exception.
         advising = false;
         this.Log.Stop();
         OnStopped(EventArgs.Empty);
      }

      private void HandleAdviseException(Exception exception)
      {
         AdviseExceptionEventArgs args = new AdviseExceptionEventArgs(exception);
         OnAdviseException(args);
         if (!args.Handled)
         {
            // When no handler set Handled, the invoker is given the exception from the args.
            SynchronizeInvoke.ThrowException<Exception>(args.Exception);
         }
      }

      protected virtual void OnAdviseException(AdviseExceptionEventArgs e)
      {
         if (AdviseException != null)
         {
            // Raised through the invoker rather than directly on this thread.
            SynchronizeInvoke.InvokeEvent<AdviseExceptionEventArgs>(AdviseException, this, e);
         }
      }

      protected virtual void OnStopped(EventArgs e)
      {
         if (Stopped != null)
         {
            SynchronizeInvoke.InvokeEvent(Stopped, this, e);
         }
      }

      protected virtual void OnAdviseStart(EventArgs e)
      {
         // Copying to a local keeps the handler from going null between the check and the call.
         EventHandler handler = AdviseStart;
         if (handler != null)
         {
            handler(this, e);
         }
      }

      private string GetMessage(int msgId, string param)
      {
         if (errorMessageProvider == null)
         {
            // Without a provider, the *Id callbacks use empty text.
            return string.Empty;
         }
         return errorMessageProvider.GetMessage(msgId, param);
      }

      public class AbortException : Exception
      {
         public AbortException()
         {
            // Uses the same code RunAction checks on COMException, so this abort is still seen as
            // a cancel after crossing COM.
            HResult = CommonConst.ERR_ABORT;
         }
      }
   }
}
