using System;
using System.Threading;
using Optima.Common;
using Optima.Common.Logic.Log;
using log4net;

namespace Optima.Common.View.Log
{
	/// <summary>Obiekt wykonuj¹cy dzia³anie w wielow¹tkowy sposób.</summary>
	public class Wait : IWait
	{
		#region Atrybuty
		private readonly string text; //< wy╤wietlany w waitbar-ze tekst
		private readonly IThreadInvoker synchronizeInvoke; //< SynchronizeInvoke dla bie¿¹cego w¹tku
		private readonly LogAdviseThreading logAdviseThreading; //< tryb odpalania dzia³ania
		private readonly ApartmentState apartmentState; //< tryb w¹tku
		private bool isAdvising; //< czy dzia³anie jest aktualnie odpalone
		private bool isClosed; //< czy dzia³anie jest zakoäczone
		private readonly object syncRoot; //< obiekt do synchronizacji operacji na waitbarze
		private Thread thread; //< w¹tek uruchomienia metody Advise
		private readonly Action action;
		private readonly IMultiThreadInit multiThreadInit; //!< Odpowiada za inicjalizacj© konteksu w nowym w¹tku
		#endregion

		#region Konstruktor
		/// <summary>Konstruktor.</summary>
		/// <param name="text">Wy╤wietlany w oknie waitbar-a tekst</param>
		/// <param name="action">Metoda wykonywana w w¹tku</param>
		/// <param name="synchronizeInvoke">ISynchronizeInvoke wo³ane przez akcjê</param>
		/// <param name="logAdviseThreading">Czy dzia³anie ma byæ w oddzielnym w¹tku</param>
		/// <param name="apartmentState">Apartment state w¹tku metody Advise</param>
		/// <param name="multiThreadInit">Parametry wielow¹tkowo╤ci</param>
		/// <remarks>Waitbar-a stwarza siê w konstruktorze.</remarks>
		public Wait(string text, Action action, IThreadInvoker synchronizeInvoke, LogAdviseThreading logAdviseThreading,
					ApartmentState apartmentState, IMultiThreadInit multiThreadInit)
		{
			syncRoot = new object();
			this.action = action;
			this.text = text;
			this.synchronizeInvoke = synchronizeInvoke;
			this.logAdviseThreading = logAdviseThreading;
			this.apartmentState = apartmentState;
			this.multiThreadInit = multiThreadInit;
			Wait._log.InfoFormat("Stworzono waita \"{0}\"", text);
		}
		#endregion

		#region Zdarzenia
		#region Closed (si_)
		private event EventHandler si_Closed; //< zdarzenie rzucane przy zamkniêciu

		/// <summary>Zdarzenie rzucane przy zamkniêciu waitbar-a.</summary>
		public event EventHandler Closed
		{
			add { si_Closed += value; }
			remove { si_Closed -= value; }
		}
		#endregion
		#region UnsynchronizedClosed (si_)
		private event EventHandler si_UnsynchronizedClosed; //< zdarzenie rzucane przy zamkniêciu

		/// <summary>Zdarzenie rzucane przy zamkniêciu waitbar-a.</summary>
		/// <remarks>Zdarzenie jest rzucane w tym samym w¹tku co metoda <see cref="IWait.Advise"/>.</remarks>
		public event EventHandler UnsynchronizedClosed
		{
			add { si_UnsynchronizedClosed += value; }
			remove { si_UnsynchronizedClosed -= value; }
		}
		#endregion
		#region AdviseException (si_)
		private event EventHandler<AdviseExceptionEventArgs> si_AdviseException; //< zdarzenie rzucane przy wyj¹tku w Advise

		/// <summary>Zdarzenie rzucane, gdy wyst¹pi³ nieobs³u¿ony wyj¹tek w metodzie Advise.</summary>
		public event EventHandler<AdviseExceptionEventArgs> AdviseException
		{
			add { si_AdviseException += value; }
			remove { si_AdviseException -= value; }
		}
		#endregion
		#endregion

		#region Pole³ -tylko do odczytu-

		/// <summary>Tekst do wystietlania w oknie waitbar-a.</summary>
		public string Text
		{
			get { return text; }
		}
		/// <summary>Czy metoda Advise jest aktualnie odpalona i nie zakoäczona jeszcze.</summary>
		public bool IsAdvising
		{
			get { return isAdvising; }
		}
		/// <summary>Czy waitbar uleg³ zamkniêciu.</summary>
		public bool IsClosed
		{
			get { lock (syncRoot) { return isClosed; } }
		}
		#endregion
		#region Metody
		/// <summary>Zamyka waitbar.</summary>
		/// <remarks>Je¿eli by³ ju¿ wczeäniej zamkniêty nie rozpocznie dzia³ania ponownie.</remarks>
		public void Close()
		{
			// A repeated Close does nothing, so Closed is raised at most once.
			if (!isClosed)
			{
				isClosed = true;
				OnClosed(EventArgs.Empty);
			}
		}

		/// <summary>Odpala dzia³anie.</summary>
		/// <exception cref="ArgumentException">
		/// Przy próbie odpalenia metody gdy ju¿ wczeäniejsza nie zakoäczy³a dzia³ania
		/// lub po zamkniêciu waitbar-a.
		/// </exception>
		public void Advise()
		{
			Wait._log.InfoFormat("Odpalono waita \"{0}\"", text);
			lock (syncRoot)
			{
				// Advise is one-shot per instance: once closed, any further call throws, as does a
				// second call while the first is running.
				if (!isAdvising && !isClosed)
				{
					isAdvising = true;
					// In non-threaded mode the action runs inline while syncRoot is held, so
					// Advise returns only after the action and Close have finished.
					if (logAdviseThreading == LogAdviseThreading.Threaded)
					{
						thread = new Thread(InternalAdvise);
						thread.SetApartmentState(apartmentState);
						thread.Start();
					}
					else
						InternalAdvise();
				}
				else
					throw new ArgumentException("Can't advise more than one action at once or advise it when closed.");
			}
		}

		/// <summary>Wstrzymuje wykonanie dzia³ania a¿ siê ono zakoäczy.</summary>
		public void Join()
		{
			lock (syncRoot)
			{
				// Join takes syncRoot, so calling it while a non-threaded Advise is running on
				// another thread waits for that Advise to finish.
				if (logAdviseThreading == LogAdviseThreading.Threaded)
					thread.Join();
			}
		}

		/// <summary>Metoda wykonywana w w¹tku.</summary>
		private void InternalAdvise()
		{
			AdviseExceptionEventArgs aeex = null;
			try
			{
				if (logAdviseThreading == LogAdviseThreading.Threaded)
					multiThreadInit.InitThread();
				action();
			}
			catch (Exception ex)
			{
				aeex = new AdviseExceptionEventArgs(ex);
				OnAdviseException(aeex);
			}
			// isAdvising is cleared before Close so Closed handlers already see the action as
			// finished.
			isAdvising = false;
			Close();
			// An exception that no AdviseException handler marked as handled is passed to
			// synchronizeInvoke, after Closed has been raised.
			if (aeex != null && !aeex.Handled)
				synchronizeInvoke.ThrowException(aeex.Exception);
		}

		/// <summary>Powoduje wywo³anie zdarzeñ <see cref="Closed"/> i <see cref="UnsynchronizedClosed"/>.</summary>
		/// <param name="args">Argumenty zdarzenia.</param>
		protected virtual void OnClosed(EventArgs args)
		{
			// UnsynchronizedClosed runs on the thread that ran the action; Closed is dispatched
			// through synchronizeInvoke.
			if (si_UnsynchronizedClosed != null)
				si_UnsynchronizedClosed(this, args);
			if (si_Closed != null)
				synchronizeInvoke.InvokeEvent(si_Closed, this, args);
			Wait._log.InfoFormat("Zakończono waita \"{0}\"", text);
		}

		/// <summary>Powoduje wywo³anie zdarzenia <see cref="AdviseException"/>.</summary>
		/// <param name="args">Argumenty zdarzenia.</param>
		protected virtual void OnAdviseException(AdviseExceptionEventArgs args)
		{
			if (si_AdviseException != null)
				synchronizeInvoke.InvokeEvent(si_AdviseException, this, args);
			Wait._log.WarnFormat("Wait \"{0}\" rzucił wyjątek (handled: {1}) {2}", text, args.Handled, args.Exception);
		}
		#endregion

		private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(Wait));
	}
}
