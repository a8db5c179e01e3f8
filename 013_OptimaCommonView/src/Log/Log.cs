using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Log4Net = log4net.ILog;
using Log4NetLogManager = log4net.LogManager;

namespace Optima.Common.View.Log
{
    /// <summary>
    /// Implementacja loga Optima.
    /// </summary>
    public class Log : IProgressLog, ILog, ILogBase<ILog>, ILogBase
    {
        /// <summary>
        /// Obiekt do synchronizacji dostępu do zasobów loga.
        /// </summary>
        private readonly object _logLocker = new object();
        /// <summary>
        /// Loger aplikacji.
        /// </summary>
        private static readonly Log4Net AppLogger = Log4NetLogManager.GetLogger(typeof(Log));
        /// <summary>
        /// Czy trwa wykonywanie akcji przekazanej przez Advise.
        /// </summary>
        private bool _isAdvising;
        /// <summary>
        /// Zdarzenia Control.
        /// </summary>
        private readonly EventHandlerList _events = new EventHandlerList();
        /// <summary>
        /// Tytuł operacji.
        /// </summary>
        private string _title;
        /// <summary>
        /// Oryginalny tytuł operacji.
        /// </summary>
        private string _originalTitle;
        /// <summary>
        /// Synchronizator wątku GUI.
        /// </summary>
        private readonly IThreadInvoker _threadInvoker;
        /// <summary>
        /// Synchronizator wątków programu.
        /// </summary>
        private readonly IMultiThreadInit _multiThreadInit;
        /// <summary>
        /// Akcja która zostanie wykonana asynchronicznie.
        /// </summary>
        private System.Action<ILog> _adviseAction;
        /// <summary>
        /// Akcja umożliwiająca wykonanie akcji wskazanej polem _adviseAction asynchronicznie.
        /// </summary>
        private System.Action<ILog> _adviseWrapper;
        /// <summary>
        /// Poziom logu.
        /// </summary>
        private readonly LogLevel _logLevel;
        /// <summary>
        /// Poziom szczegółowości logu.
        /// </summary>
        private int _detailLevel;
        /// <summary>
        /// Aktualny poziom wstawiania.
        /// </summary>
        private int _currentLevel;
        /// <summary>
        /// ID ostatnio wstawianego zdarzenia (lub -1).
        /// </summary>
        private int _lastId = -1;
        /// <summary>
        /// Zdarzenia poziomów zamkniętych przez przerwanie.
        /// </summary>
        private readonly List<Optima.Common.Logic.Log.Event> _interruptedEvents = new List<Optima.Common.Logic.Log.Event>();
        /// <summary>
        /// Stos otwartych poziomów.
        /// </summary>
        private readonly Stack<Level> _levels = new Stack<Level>();
        /// <summary>
        /// Zdarzenia do zmodyfikowania (core).
        ///
        /// Pozwala znaleźć obiekt po identyfikatorze.
        /// </summary>
        private readonly ConcurrentDictionary<int, Optima.Common.Logic.Log.Event> _eventsById = new ConcurrentDictionary<int, Optima.Common.Logic.Log.Event>();
        /// <summary>
        /// Zdarzenia.
        /// </summary>
        private readonly BindingList<Optima.Common.Logic.Log.Event> _loggedEvents;


        
        /// <summary>
        /// Nowe zdarzenia, zawiera ostatnio dodane dane.
        /// </summary>
        private readonly BindingList<Optima.Common.Logic.Log.Event> _newestLoggedEvents;

        

        /// <summary>
        /// Opis bieżącej operacji.
        /// </summary>
        private string _operationDescription = String.Empty;
        /// <summary>
        /// Korzeń strutrury poziomów.
        /// </summary>
        private readonly Level _rootLevel;
        /// <summary>
        /// Czy log zakończony.
        /// </summary>
        private bool _isEnded;
        /// <summary>
        /// Czy rozpoczęto kończenie loga (0 - nie, 1 - tak).
        /// </summary>
        private int _stopStarted;
        /// <summary>
        /// Status loga.
        /// </summary>
        private Optima.Common.Logic.Log.EventType _status = EventType.Start;
        /// <summary>
        /// Ostatnio zmodyfikowane zdarzenie (core).
        /// </summary>
        private Optima.Common.Logic.Log.Event _latestChangedEvent;
        /// <summary>
        /// Progres (duży).
        /// </summary>
        private readonly Progress _largeProgress = new Progress {DoEvents = false};
        /// <summary>
        /// Progres czytany (mały).
        /// </summary>
        private readonly Progress _smallProgress = new Progress {Visible = false, DoEvents = false};
        /// <summary>
        /// Czy log na żądanie może być przerwany (progres może być zatrzymany).
        /// </summary>
        private bool _allowStop = true;
        /// <summary>
        /// Czas zakończenia operacji (Stop()) lub DateTime.MaxValue przy braku zakończenia.
        /// </summary>
        private DateTime _stopTime = DateTime.MaxValue;
        /// <summary>
        /// Czy jest zgłoszona prośba o przerwanie operacji.
        /// </summary>
        private bool _stopRequested;
        /// <summary>
        /// Semafor do umożliwienia blokowania loggera przed wyświetleniem operacji StopRequest.
        /// Umożliwia blokowanie operacji globalnego przerwania.
        /// </summary>
        private Semaphore _stopSemaphore = new Semaphore(1, 1);
        /// <summary>
        /// Czy trwa zgłaszanie przerwania.
        /// </summary>
        private bool _requestingStop;
        /// <summary>
        /// Lokalizacja paska postępu w kontrolce.
        /// </summary>
        private System.Drawing.Point _logProgressLocation;
        /// <summary>
        /// Menedżer komunikatów.
        /// </summary>
        private OptimaMessageManager _messageManager = new OptimaMessageManager();
        /// <summary>
        /// Czy wywoływać zdarzenie Refresh.
        /// </summary>
        private bool _raiseRefresh = true;
        /// <summary>
        /// Sposób wykonania akcji przekazanej przez Advise.
        /// </summary>
        private LogAdviseThreading _adviseThreading;
        /// <summary>
        /// Obiekt do synchronizacji tworzenia identyfikatorów.
        /// </summary>
        private object _idLocker = new object();
        ///<summary>
        /// Czy zapisywać wpisy do logu aplikacji.
        /// </summary>
        private bool _logIntoAppLog;

        private static readonly object ClosingEventKey = new object();
        private static readonly object StoppedEventKey = new object();
        private static readonly object ProgressStoppedEventKey = new object();
        private static readonly object ViewsClosedEventKey = new object();
        private static readonly object LevelClosedEventKey = new object();
        private static readonly object LevelOpenedEventKey = new object();
        private static readonly object TitleChangedEventKey = new object();
        private static readonly object ShownEventKey = new object();
        private static readonly object AdviseStartEventKey = new object();
        private static readonly object OperationDescriptionChangedEventKey = new object();
        private static readonly object RefreshEventKey = new object();
        private static readonly object AppendedEventEventKey = new object();
        private static readonly object StoppingEventKey = new object();
        private static readonly object AdviseExceptionEventKey = new object();

        /// <summary>
        /// Inicjalizuje log.
        /// </summary>
        /// <param name="title">Tytuł.</param>
        /// <param name="synchronizeInvoke">Synchronizator wątku GUI.</param>
        /// <param name="multiThreadInit">Synchronizator wątków programu.</param>
        /// <param name="logLevel">Poziom logu.</param>
        internal Log(string title, IThreadInvoker synchronizeInvoke, IMultiThreadInit multiThreadInit, LogLevel logLevel)
        {
            LogIntoAppLog = false;
            _loggedEvents = new SyncrhonizedBindingList<Optima.Common.Logic.Log.Event>(synchronizeInvoke);
            _newestLoggedEvents = new SyncrhonizedBindingList<Optima.Common.Logic.Log.Event>(synchronizeInvoke);
            Title = title;
            _originalTitle = title;
            _threadInvoker = synchronizeInvoke;
            _multiThreadInit = multiThreadInit;
            _logLevel = logLevel;
            _rootLevel = new Level(0, 0, title, DateTime.Now);
            AppLogger.Info($"Stworzono loga \"{title}\"");
        }

        /// <summary>
        /// Zwraca oryginalny tytuł procesu.
        /// </summary>
        public string OriginalTitle => _originalTitle;

        /// <summary>
        /// Zdarzenia Control.
        /// </summary>
        protected EventHandlerList Events => _events;

        /// <summary>
        /// Dodaje prosty wpis.
        /// </summary>
        /// <param name="type">Typ wpisu.</param>
        /// <param name="description">Opis wpisu.</param>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool Append(int type, string description)
        {
            return Append((EventType)type, description, 0);
        }
        /// <summary>
        /// Append dodaj wpis.
        /// </summary>
        /// <param name="type">Typ wpisu.</param>
        /// <param name="optimaMessageId">ID wiadomości</param>
        /// <param name="messageParameters">Parametry wiadomości</param>
        /// <returns>True - można wykonywać dalsze wstawianie</returns>
        public bool Append(int type, OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters)
        {
            return Append((EventType)type, _messageManager.GetMessage(optimaMessageId, messageParameters).MessageText);
        }
        /// <summary>
        /// Dodaje prosty wpis.
        /// </summary>
        /// <param name="type">Typ wpisu.</param>
        /// <param name="description">Opis wpisu.</param>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool Append(EventType type, string description)
        {
            return Append(type, description, 0);
        }

        /// <summary>
        /// Append dodaje wpis.
        /// </summary>
        /// <param name="type">Typ wpisu.</param>
        /// <param name="optimaMessageId">ID wiadomości</param>
        /// <param name="messageParameters">Parametry wiadomości</param>
        /// <returns>True - można wykonywać dalsze wstawianie</returns>
        public bool Append(EventType type, OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters)
        {
            return Append(type, _messageManager.GetMessage(optimaMessageId, messageParameters).MessageText);
        }
        /// <summary>
        /// Append dodaj wpis.
        /// </summary>
        /// <param name="optimaMessageId">ID wiadomości</param>
        /// <param name="messageParameters">Parametry wiadomości</param>
        /// <returns>True - można wykonywać dalsze wstawianie</returns>
        public bool Append(OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters)
        {
            return Append(_messageManager.GetMessage(optimaMessageId, messageParameters));
        }
        /// <summary>
        /// Dodaje prosty wpis.
        /// </summary>
        /// <param name="optimaMessage">Message.</param>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool Append(OptimaMessage optimaMessage)
        {
            return Append(optimaMessage.Type.ToEventType(), optimaMessage.MessageText);
        }
        /// <summary>
        /// Dodaje wpis o wyjątku.
        /// </summary>
        /// <param name="ex">Wyjątek.</param>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool Append(Exception ex)
        {
            AppLogger.Warn($"Log \"{_title}\" zanotował wyjątek:", ex);
            return Append(EventType.Error, ex.GetErrorMessage());
        }
        /// <summary>
        /// Dodaje wpis ze wskazaną szczegółowością.
        /// </summary>
        /// <param name="type">Typ wpisu.</param>
        /// <param name="description">Opis wpisu.</param>
        /// <param name="detailLevel">Poziom szczegółowości wpisu.</param>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool Append(EventType type, string description, int detailLevel)
        {
            return Append(type, description, detailLevel, MakeID(), PeekID());
        }


        /// <summary>
        /// Rejestruje wpis w loggerze.
        /// </summary>
        /// <param name="type">Typ zdarzenia.</param>
        /// <param name="description">Opis zdarzenia.</param>
        /// <param name="detailLevel">Szczegółowość logowania.</param>
        /// <param name="id">Identyfikator wpisu: nie może się powtarzać.</param>
        /// <param name="parentId">Identyfikator wpisu nadrzędnego (jeśli brak, powinien wynosić -1).</param>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool Append(EventType type, string description, int detailLevel, int id, int parentId)
        {
            // Nothing is recorded once the log has ended. After a stop request only the
            // user-cancel message is still accepted, so the cancellation itself is visible in the
            // list.
            if (!IsEnded)
                if (!StopRequested || IsUserCancelMessage(description))
                {
                    LogIntoApplicationLog(description);
                    Optima.Common.Logic.Log.Event newEvent = null;
                    bool showEvent = false;

                    lock (_logLocker)
                    {
                        
                        // Entries with a detail level above DetailLevel are skipped entirely: they
                        // are not counted, not stored and raise no AppendedEvent. With DetailLevel
                        // 0, an entry at level 1 is dropped and one at level 0 is kept.
                        if (detailLevel <= DetailLevel)
                        {
                            showEvent = true;
                            // Depth is CurrentLevel + 1, so an entry sits one step below the level
                            // it was appended in. A level's own Start entry is appended before
                            // _currentLevel is raised, so it sits at the depth of the level being
                            // opened.
                            newEvent = new Optima.Common.Logic.Log.Event(id, parentId, CurrentLevel + 1, type, description, DateTime.Now);
                            _latestChangedEvent = newEvent;
                            // The entry is counted in the root level and in every open level. A
                            // level's counters therefore include all entries of its nested levels,
                            // and the root counters give the totals that EventCount reports.
                            ForEachLevel(true, level => level.Counter[type]++);
                            // A duplicate ID is only warned about. The first entry stays in
                            // _eventsById, but the new one is still added to LoggedEvents. Later
                            // level lookups by ID therefore find the first entry.
                            if (!_eventsById.TryAdd(newEvent.ID, newEvent))
                            {
                                AppLogger.Warn($"Log \"{_title}\" próbuje dodać zdarzenie z tym samym ID: istniejące \"{_eventsById[newEvent.ID].Description}\", nowe \"{newEvent.Description}\"");
                            }
                            _loggedEvents.Add(newEvent);
                        }
                    }

                    // The event is raised outside the lock, so handlers invoked through the GUI
                    // thread cannot deadlock against _logLocker.
                    if (showEvent)
                    {
                        OnAppendedEvent(new EventChangedEventArgs(newEvent));
                    }
                    // The progress bars advance on every Append, including appends that are
                    // filtered out by detail level.
                    RefreshProgress();
                }
            // The return value tells the caller whether it may keep writing. False means a stop
            // was requested and is allowed.
            return !StopRequested;
        }

        /// <summary>
        /// Sprawdza, czy komunikat oznacza przerwanie przez użytkownika.
        /// </summary>
        /// <param name="description">Komunikat dla zdarzenia</param>
        /// <returns></returns>
        private bool IsUserCancelMessage(string description)
        {
            // The text is compared with the resource string exactly, ordinal and case-sensitive. A
            // message that is localised or formatted differently is not treated as the cancel
            // entry.
            return description == LogResources.UserCancelled;
        }
        /// <summary>
        /// Ustawia na stałe poziom dostępnych zdarzeń.
        /// </summary>
        public int DetailLevel
        {
            get { return _detailLevel; }
            set { _detailLevel = value; }
        }

        /// <summary>
        /// Zwraca wartość aktualnego poziomu wstawiania.
        /// </summary>
        public int CurrentLevel => _currentLevel;


        /// <summary>
        /// Status loga.
        /// </summary>
        public Optima.Common.Logic.Log.EventType Status => _status;

        /// <summary>
        /// Opis bieżącej operacji.
        /// </summary>
        public string OperationDescription
        {
            get { return _operationDescription; }
            set
            {
                if (_operationDescription != value)
                {
                    _operationDescription = value;
                    if (!IsEnded)
                        OnOperationDescriptionChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Wszystkie logowane zdarzenia.
        /// </summary>
        public BindingList<Optima.Common.Logic.Log.Event> LoggedEvents => _loggedEvents;
        /// <summary>
        /// Ostatnio zmodyfikowane zdarzenie.
        /// </summary>
        public Optima.Common.Logic.Log.Event LatestChangedEvent => _latestChangedEvent;
        /// <summary>
        /// Mierzy czas operacji.
        /// </summary>
        public TimeSpan LogTime
        {
            get
            {
                // After Stop the duration is frozen at _stopTime; before that it keeps growing.
                // Time is measured from the root level's creation, that is, from the constructor.
                return ((IsEnded) ? _stopTime : DateTime.Now) - _rootLevel.StartTime;
            }
        }
        /// <summary>
        /// LogTime w wersji tekstowej.
        /// </summary>
        public string LogTimeText
        {
            get
            {
                return FormatTime(LogTime);
            }
        }
        /// <summary>
        /// Wykonuje postęp paska w obu progressach.
        /// </summary>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool RefreshProgress()
        {
            if (!IsEnded)
                if (!StopRequested)
                {
                    // Each bar moves only when its MoveProgress flag is set; a bar that is idle
                    // stays where it is.
                    if (LargeProgress.MoveProgress)
                        LargeProgress.Progress();
                    if (SmallProgress.MoveProgress)
                        SmallProgress.Progress();
                    OnRefresh(EventArgs.Empty);
                }
            return !StopRequested;
        }
        /// <summary>
        /// Zwraca wskaźnik na duży progress.
        /// </summary>
        public IProgress LargeProgress => _largeProgress;

        /// <summary>
        /// Zwraca wskaźnik na mały progress.
        /// </summary>
        public IProgress SmallProgress => _smallProgress;

        /// <summary>
        /// Czy zgłoszono przerwanie operacji, które jest dozwolone.
        /// </summary>
        public bool StopRequested
        {
            get
            {
                // The stop semaphore is held while the flag is read. While RequestingStop holds
                // the semaphore, every caller that checks StopRequested waits here. After Stop the
                // semaphore is null and the check no longer blocks.
                WaitStopSemaphore();
                // A stop request counts only while AllowStop is true. Clearing AllowStop makes
                // requests ignored but does not reset them, so setting it back revives an earlier
                // request.
                var result = _stopRequested && AllowStop;
                ReleaseStopSemaphore();
                return result;
            }
        }
        /// <summary>
        /// Rozpoczyna nowy poziom wstawiania, w opisie poziomu podaje się treść wskazanej wiadomości.
        /// </summary>
        /// <param name="optimaMessageId">ID wiadomości</param>
        /// <param name="messageParameters">Message parameters</param>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool OpenLevel(OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters)
        {
            return OpenLevel(_messageManager.GetMessage(optimaMessageId, messageParameters).MessageText);
        }
        /// <summary>
        /// Rozpoczyna nowy poziom wstawiania.
        /// </summary>
        /// <param name="description">Opis nowego poziomu.</param>
        /// <returns></returns>
        public bool OpenLevel(string description)
        {
            if (!IsEnded)
                if (!StopRequested)
                {
                    lock (_logLocker)
                    {
                        // The first level opened in a log created without a title supplies the
                        // title. _originalTitle is updated too, so OriginalTitle follows it.
                        if (string.IsNullOrEmpty(_title))
                        {
                            Title = description;
                            _originalTitle = description;
                        }
                    }

                    // The ID is taken before Append, and PeekID still returns the enclosing level.
                    // The Start entry is therefore parented to the outer level, and its ID becomes
                    // the ID of the new level.
                    var levelId = MakeID();
                    // If DetailLevel is negative, this Start entry is filtered out and never
                    // reaches _eventsById. Closing the level would then fail on the lookup by its
                    // ID.
                    Append(EventType.Start, description, 0, levelId, PeekID());
                    lock (_logLocker)
                    {
                        _currentLevel++;
                        _levels.Push(new Level(levelId, _currentLevel, description, DateTime.Now));
                    }
                }
            // The description is rebuilt and LevelOpened is raised even when nothing was opened
            // because the log had ended or a stop was requested.
            UpdateOperationDescription();
            OnLevelOpened(EventArgs.Empty);
            return !StopRequested;
        }
        /// <summary>
        /// Zwraca ID bieżącego poziomu (tj. ostatnie ID na stosie) lub -1.
        /// </summary>
        int PeekID()
        {
            // -1 marks an entry with no parent, that is, one appended outside any opened level.
            return _levels.Count > 0 ? _levels.Peek().ID : -1;
        }
        /// <summary>
        /// Kończy działanie loga (wylacza ProgressBar, dodaje komunikat końcowy itp.).
        /// Nie kończy automatycznie poziomów wstawiania.
        /// </summary>
        public void Stop()
        {
            // This method runs only once: later calls do nothing, so it is safe to call both from
            // ExecuteAdvise and from outside.
            if (Interlocked.Exchange(ref _stopStarted, 1) == 0)
            {
                // _isEnded is set under the stop semaphore, so no StopRequested reader sees it
                // change halfway through.
                WaitStopSemaphore();
                _isEnded = true;
                ReleaseStopSemaphore();
                _stopTime = DateTime.Now;
                // Only the status is computed here. Open levels stay on the stack and get no
                // summary; the root level is judged when none are open. Status therefore follows
                // the innermost open level if any remain.
                CloseDefaultLevel(LogCloseLevelType.ClosedSuccessfully, out _status);
                _smallProgress.InternalOnEnd();
                _largeProgress.InternalOnEnd();
                OnStopped(EventArgs.Empty);
                // The "interrupting" summaries of levels closed by RequestStop are replaced with
                // the final "interrupted" text only now, once the log is really finished.
                MarkInterruptedEvents();
                // The field is cleared before the semaphore is closed. From then on
                // WaitStopSemaphore and ReleaseStopSemaphore become no-ops instead of touching a
                // closed handle.
                Semaphore temp = _stopSemaphore;
                _stopSemaphore = null;
                temp.Close();
                // The counts are the root level's totals, so they include every entry that passed
                // the detail filter.
                AppLogger.Info($"Zakończono loga \"{_title}\" z rezultatem {Status} ({EventType.Error}: {EventCount(EventType.Error)}, {EventType.Warning}: {EventCount(EventType.Warning)}, {EventType.Information}: {EventCount(EventType.Information)})");
            }
        }
        /// <summary>
        /// Ustawia podsumowanie o przerwaniu w zdarzeniach poziomów zamkniętych przez przerwanie.
        /// </summary>
        private void MarkInterruptedEvents()
        {
            _interruptedEvents.ForEach(e => e.Summary = LogResources.SummaryInterrupt);
            _interruptedEvents.Clear();
        }

        /// <summary>
        /// Zamyka ostatni poziom zarejestrowanych zdarzeń.
        /// </summary>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool CloseLevel()
        {
            return CloseLevel(LogCloseLevelType.ClosedSuccessfully);
        }

        /// <summary>
        /// Zamyka ostatni poziom zarejestrowanych zdarzeń.
        /// </summary>
        /// <param name="type">Sposób zamknięcia poziomu.</param>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool CloseLevel(LogCloseLevelType type)
        {
            // After a stop request only Interrupted closes are allowed. An ended log or an empty
            // stack makes the call do nothing.
            if (CanCloseLevel(type))
            {
                Optima.Common.Logic.Log.Event closedEvent = null;
                lock (_logLocker)
                {
                    EventType eventType;
                    // The summary and type are computed from the top level's counters before it is
                    // popped. SetCurrentLevelSummary writes them onto that same level's Start
                    // entry, found through the level ID.
                    string summary = CloseDefaultLevel(type, out eventType);
                    SetCurrentLevelSummary(summary, eventType);
                    Level level = _levels.Pop();
                    // The level ID equals the ID of its Start entry, so this finds the entry to
                    // refresh in the view.
                    _latestChangedEvent = _eventsById[level.ID];
                    closedEvent = _latestChangedEvent;
                    _currentLevel--;
                    // Interrupted levels are remembered so that Stop can rewrite their summary.
                    if (type == LogCloseLevelType.Interrupted)
                    {
                        _interruptedEvents.Add(closedEvent);
                    }
                }
                UpdateOperationDescription();
                OnLevelClosed(new EventChangedEventArgs(closedEvent));
            }
            return !StopRequested;
        }
        /// <summary>
        /// Metoda sprawdza czy można zamknąć poziom
        /// </summary>
        /// <param name="type">Sposób zamknięcia poziomu</param>
        /// <returns></returns>
        private bool CanCloseLevel(LogCloseLevelType type)
        {
            // Interrupted is let through during a stop request so that RequestStop can still
            // unwind the open levels.
            if (!StopRequested || type == LogCloseLevelType.Interrupted)
                if (!IsEnded)
                    return _levels.Count > 0;
            return false;
        }

        /// <summary>
        /// Zamyka poziomy aż do wskazanego poziomu.
        /// </summary>
        /// <returns>True, gdy można wykonywać dalsze wstawianie.</returns>
        public bool CloseLevels(LogCloseLevelType type, int resultLevel = 0)
        {
            // Closes from the innermost level outward until CurrentLevel equals resultLevel. A
            // resultLevel at or above CurrentLevel closes nothing. CanCloseLevel stops the loop
            // once closing is no longer allowed, so it cannot spin.
            while (CurrentLevel > resultLevel && CanCloseLevel(type))
                CloseLevel(type);
            return !StopRequested;
        }

        /// <summary>
        /// Zwraca liczbę zdarzeń wskazanych typów
        /// </summary>
        /// <param name="types">Typy zdarzeń, które mają być sumowane</param>
        public int EventCount(params EventType[] types)
        {
            // Totals come from the root level's counters. EventCount(Error, Warning) returns the
            // sum of both; with no types given it returns 0.
            return types.Sum(CountEvents);
        }

        /// <summary>
        /// Zwraca liczbę wszystkich zdarzeń loga (ILog: the parameterless overload counts every logged event).
        /// </summary>
        public int EventCount()
        {
            return _rootLevel.Counter.Values.Sum();
        }

        /// <summary>
        /// Zwraca/ustawia tytuł loga.
        /// </summary>
        /// <returns>Tytuł loga.</returns>
        public string Title
        {
            get { return _title; }
            private set
            {
                // TitleChanged fires only on a real change, which includes the first assignment
                // made in the constructor.
                if (_title != value)
                {
                    _title = value;
                    OnTitleChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Czy log może zostać przerwany
        /// </summary>
        /// <value>True - log może zostać przerwany, False - log nie może zostać przerwany</value>
        public bool AllowStop
        {
            get { return _allowStop; }
            set { _allowStop = value; }
        }
        /// <summary>
        /// Wykonuje akcję action asynchronicznie.
        /// </summary>
        /// <param name="action">Akcja.</param>
        public void Advise(System.Action<ILog> action)
        {
            Advise(action, LogAdviseThreading.AsynchronousInvoke);
        }

        /// <summary>
        /// Wykonuje akcję action we wskazanym trybie.
        /// </summary>
        /// <param name="action">Akcja.</param>
        /// <param name="logAdviseThreading">Sposób wykonania akcji</param>
        public void Advise(System.Action<ILog> action, LogAdviseThreading logAdviseThreading)
        {
            AppLogger.Info($"Odpalono loga \"{_title}\" przez advise w trybie {logAdviseThreading}");
            lock (_logLocker)
            {
                _adviseThreading = logAdviseThreading;
                // Asynchronous mode turns off Refresh and DoEvents before the work starts. This is
                // set even when the call is then rejected by the throw below.
                if (logAdviseThreading == LogAdviseThreading.AsynchronousInvoke)
                    SetupMultiThreadExcecution();
                // Only one action can be advised at a time, and none after Stop. The second call
                // throws inside the lock, and _adviseThreading has already been overwritten by
                // then.
                if (!_isAdvising && !_isEnded)
                {
                    _adviseAction = action;
                    _adviseWrapper = log =>
                    {
                        // The worker thread is initialised for the program before the action runs,
                        // because the wrapper runs on a thread-pool thread.
                        _multiThreadInit.InitThread();
                        action(log);
                    };
                    _isAdvising = true;
                    if (logAdviseThreading == LogAdviseThreading.AsynchronousInvoke)
                    {
                        RaiseAdviseStart(EventArgs.Empty);
                        // The delegate's BeginInvoke runs the wrapper on the thread pool, which
                        // .NET Framework supports. Completion goes to OnAdviseCompleted, which
                        // calls EndInvoke and then Stop. In synchronous mode nothing starts here;
                        // OnShown runs the action.
                        _adviseWrapper.BeginInvoke(this, OnAdviseCompleted, _adviseWrapper);
                    }
                }
                else
                    throw new ArgumentException("Log can't advise more than one action at once or log which is stopped.");
            }
        }

        /// <summary>
        /// Ustawia wykonywanie metody w wielu wątkach
        /// </summary>
        public void SetupMultiThreadExcecution()
        {
            _raiseRefresh = false;
            _smallProgress.DoEvents = false;
            _largeProgress.DoEvents = false;
        }
        /// <summary>
        /// Czy log zakończony.
        /// </summary>
        public bool IsEnded => _isEnded;
        /// <summary>
        /// Zwraca samego siebie: ILog.
        /// </summary>
        public ILog InnerLog => this;

        /// <summary>
        /// Zwraca zadanie, które kończy się, gdy zapis do loga jest dostępny.
        /// </summary>
        public Task LogWritingAvailableAsync()
        {
            // The task finishes once the stop semaphore can be taken, that is, once no stop
            // request holds it.
            return Task.Factory.StartNew(WaitForLogWriting);
        }

        /// <summary>
        /// Czeka na zwolnienie semafora przerwania.
        /// </summary>
        private void WaitForLogWriting()
        {
            WaitStopSemaphore();
            ReleaseStopSemaphore();
        }

        /// <summary>
        /// Zakończenie działania wątku
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnAdviseCompleted(IAsyncResult asyncResult)
        {
            ExecuteAdvise(EndAdvise);

            void EndAdvise()
            {
                // EndInvoke rethrows any exception from the action, so ExecuteAdvise handles
                // failures of background actions too.
                _adviseWrapper.EndInvoke(asyncResult);
            }
        }

        /// <summary>
        /// Wykonuje akcję i obsługuje rzucone wyjątki, po czym kończy log
        /// </summary>
        /// <param name="action"></param>
        private void ExecuteAdvise(Action action)
        {
            Exception ex = null;
            try
            {
                action();
            }
            catch (Exception e)
            {
                ex = e;
                var args = new AdviseExceptionEventArgs(ex);
                OnAdviseException(args);
                AppLogger.Warn($"Log \"{_title}\" rzucił wyjątek (handled {args.Handled}): {ex}");
                // An exception that no AdviseException handler marked as handled is passed to the
                // thread invoker. The log is still stopped below either way.
                if (!args.Handled)
                    _threadInvoker.ThrowException(ex);
            }
            // _isAdvising is cleared before Stop. Stop ends the log, however, so a further Advise
            // call is still rejected.
            _isAdvising = false;
            Stop();
        }
        /// <summary>
        /// Zdarzenie wywoływane przy zamykaniu loga (wywoływane po Stop).
        /// </summary>
        public event EventHandler Closing
        {
            add => Events.AddHandler(ClosingEventKey, value);

            remove => Events.RemoveHandler(ClosingEventKey, value);
        }
        /// <summary>
        /// Zdarzenie wywoływane przy zakończeniu loga (wywoływane po Stop).
        /// </summary>
        public event EventHandler Stopped
        {
            add => Events.AddHandler(StoppedEventKey, value);

            remove => Events.RemoveHandler(StoppedEventKey, value);
        }
        /// <summary>
        /// Zdarzenie wywoływane przy zakończeniu loga (wywoływane po Stop).
        /// </summary>
        public event EventHandler ProgressStopped
        {
            add => Events.AddHandler(ProgressStoppedEventKey, value);

            remove => Events.RemoveHandler(ProgressStoppedEventKey, value);
        }
        /// <summary>
        /// Zdarzenie wywoływane przy zakończeniu loga (wywoływane po Stop).
        /// </summary>
        /// <param name="e">Argumenty.</param>
        protected virtual void OnStopped(EventArgs e)
        {
            // Handlers are called in a fixed order: Closing, then ProgressStopped, then Stopped.
            var temp = (EventHandler)Events[ClosingEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
            temp = (EventHandler)Events[ProgressStoppedEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
            temp = (EventHandler)Events[StoppedEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
        }
        /// <summary>
        /// Zdarzenie wywoływane po zamknięciu poddialogów.
        /// </summary>
        public event EventHandler ViewsClosed
        {
            add => Events.AddHandler(ViewsClosedEventKey, value);

            remove => Events.RemoveHandler(ViewsClosedEventKey, value);
        }
        /// <summary>
        /// Rzuca asynchronicznie zdarzenie ViewsClosed.
        /// </summary>
        public void OnViewsClosed()
        {
            var temp = Events[ViewsClosedEventKey] as EventHandler;
            if (temp != null)
                _threadInvoker.BeginInvoke(temp, new object[] {this, EventArgs.Empty});
        }
        /// <summary>
        /// Lokalizacja paska postępu w kontrolce.
        /// </summary>
        System.Drawing.Point IProgressLog.LogProgressLocation
        {
            get { return _logProgressLocation; }
            set { _logProgressLocation = value; }
        }
        public event EventHandler<EventChangedEventArgs> LevelClosed
        {
            add => Events.AddHandler(LevelClosedEventKey, value);

            remove => Events.RemoveHandler(LevelClosedEventKey, value);
        }
        protected virtual void OnLevelClosed(EventChangedEventArgs e)
        {
            var temp = (EventHandler<EventChangedEventArgs>)Events[LevelClosedEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
        }
        public event EventHandler LevelOpened
        {
            add => Events.AddHandler(LevelOpenedEventKey, value);

            remove => Events.RemoveHandler(LevelOpenedEventKey, value);
        }
        protected virtual void OnLevelOpened(EventArgs e)
        {
            var temp = (EventHandler)Events[LevelOpenedEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
        }
        public event EventHandler TitleChanged
        {
            add => Events.AddHandler(TitleChangedEventKey, value);

            remove => Events.RemoveHandler(TitleChangedEventKey, value);
        }
        protected virtual void OnTitleChanged(EventArgs e)
        {
            var temp = (EventHandler)Events[TitleChangedEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
        }
        public event EventHandler Shown
        {
            add => Events.AddHandler(ShownEventKey, value);

            remove => Events.RemoveHandler(ShownEventKey, value);
        }
        protected virtual void RaiseShown(EventArgs e)
        {
            var temp = (EventHandler)Events[ShownEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
        }
        public event EventHandler AdviseStart
        {
            add => Events.AddHandler(AdviseStartEventKey, value);

            remove => Events.RemoveHandler(AdviseStartEventKey, value);
        }
        /// <summary>
        /// Wywołaj zdarzenie AdviseStart
        /// </summary>
        /// <param name="e">Parametry wywołania zdarzenia</param>
        protected virtual void RaiseAdviseStart(EventArgs e)
        {
            var temp = (EventHandler)Events[AdviseStartEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
        }
        public event EventHandler OperationDescriptionChanged
        {
            add => Events.AddHandler(OperationDescriptionChangedEventKey, value);

            remove => Events.RemoveHandler(OperationDescriptionChangedEventKey, value);
        }

        /// <summary>
        /// Zgłasza prośbę o przerwanie operacji i zamyka otwarte poziomy jako przerwane
        /// </summary>
        public void RequestStop()
        {
            // The flag is set without the semaphore. Readers see it on their next StopRequested
            // check. The Stopping handlers run before the open levels are unwound to level 0.
            _stopRequested = true;
            OnStopping();
            CloseLevels(LogCloseLevelType.Interrupted, 0);
        }

        /// <summary>
        /// Czy trwa zgłaszanie przerwania (blokuje semafor przerwania).
        /// </summary>
        public bool RequestingStop
        {
            get { return _requestingStop; }
            set
            {
                // Only real changes touch the semaphore, so the semaphore (capacity 1) is taken
                // once and released once.
                if (value != RequestingStop)
                {
                    _requestingStop = value;
                    if (_requestingStop)
                        WaitStopSemaphore();
                    else
                        ReleaseStopSemaphore();
                }
            }
        }
        /// <summary>
        /// Zwalnia semafor przerwania
        /// </summary>
        private void ReleaseStopSemaphore()
        {
            if (_stopSemaphore != null)
                _stopSemaphore.Release();
        }
        /// <summary>
        /// Czeka na semafor przerwania
        /// </summary>
        private void WaitStopSemaphore()
        {
            if (_stopSemaphore != null)
                _stopSemaphore.WaitOne();
        }
        /// <summary>
        /// Nowe wiadomości
        /// </summary>
        public System.Collections.Generic.IList<Optima.Common.Logic.Log.Event> NewestLoggedEvents => _newestLoggedEvents;
        public LogLevel LogLevel => _logLevel;
        /// <summary>
        /// Aktualizuje listę ostatnich zdarzeń dodaje najnowsze zdarzenie
        /// </summary>
        public void UpdateNewestLoggedEvents()
        {
            // This throws when LoggedEvents is empty. The same last entry can be added more than
            // once if this is called without a new Append in between.
            _newestLoggedEvents.Add(_loggedEvents[_loggedEvents.Count - 1]);

            // Only the newest 50 are kept: adding the 51st drops the oldest.
            if (_newestLoggedEvents.Count > MaxNewestLoggedEvents)
            {
                _newestLoggedEvents.RemoveAt(0);
            }
        }


        /// <summary>
        /// Rzuca zdarzenie Shown, a przy synchronicznym Advise najpierw wykonuje akcję.
        /// </summary>
        public void OnShown()
        {
            // In synchronous mode the advised action runs here, blocking the caller until it
            // finishes and the log is stopped. Shown is raised only afterwards.
            if (_adviseThreading == LogAdviseThreading.SynchronousInvoke && _adviseAction != null)
            {
                RaiseAdviseStart(EventArgs.Empty);
                ExecuteAdvise(() => _adviseAction(this));
            }
            RaiseShown(EventArgs.Empty);
        }
        /// <summary>
        /// Zdarzenie wywoływane przy zmianie opisu operacji.
        /// </summary>
        protected virtual void OnOperationDescriptionChanged(EventArgs e)
        {
            var temp = (EventHandler)Events[OperationDescriptionChangedEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
        }
        public event EventHandler Refresh
        {
            add => Events.AddHandler(RefreshEventKey, value);

            remove => Events.RemoveHandler(RefreshEventKey, value);
        }
        protected virtual void OnRefresh(EventArgs e)
        {
            if (_raiseRefresh)
            {
                var temp = (EventHandler)Events[RefreshEventKey];
                if (temp != null)
                    _threadInvoker.InvokeEvent(temp, this, e);
            }
        }

        /// <summary>
        /// Zdarzenie wywoływane po zalogowaniu zdarzenia.
        /// </summary>
        public event EventHandler<EventChangedEventArgs> AppendedEvent
        {
            add => Events.AddHandler(AppendedEventEventKey, value);

            remove => Events.RemoveHandler(AppendedEventEventKey, value);
        }
        /// <summary>
        /// Zdarzenie wywoływane po zalogowaniu zdarzenia.
        /// </summary>
        /// <param name="e">Argumenty zdarzenia.</param>
        protected virtual void OnAppendedEvent(EventChangedEventArgs e)
        {
            var temp = (EventHandler<EventChangedEventArgs>)Events[AppendedEventEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
        }
        /// <summary>
        /// Zdarzenie wywoływane przy zgłoszeniu przerwania operacji.
        /// </summary>
        public event EventHandler Stopping
        {
            add => Events.AddHandler(StoppingEventKey, value);

            remove => Events.RemoveHandler(StoppingEventKey, value);
        }
        /// <summary>
        /// Zdarzenie wywoływane przy zgłoszeniu przerwania operacji.
        /// </summary>
        protected virtual void OnStopping()
        {
            var temp = (EventHandler)Events[StoppingEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Zdarzenie wywoływane przy wyjątku rzuconym w akcji Advise.
        /// </summary>
        public event EventHandler<AdviseExceptionEventArgs> AdviseException
        {
            add => Events.AddHandler(AdviseExceptionEventKey, value);

            remove => Events.RemoveHandler(AdviseExceptionEventKey, value);
        }
        /// <summary>
        /// Zdarzenie wywoływane przy wyjątku rzuconym w akcji Advise.
        /// </summary>
        /// <param name="e">Argumenty zdarzenia.</param>
        protected virtual void OnAdviseException(AdviseExceptionEventArgs e)
        {
            var temp = (EventHandler<AdviseExceptionEventArgs>)Events[AdviseExceptionEventKey];
            if (temp != null)
                _threadInvoker.InvokeEvent(temp, this, e);
        }

        /// <summary>
        /// Tworzy unikalny identyfikator zdarzenia z zachowaniem rosnącej kolejności.
        /// </summary>
        /// <returns>Identyfikator zdarzenia.</returns>
        private int MakeID()
        {
            lock (_idLocker)
                return _lastId += 1;
        }

        /// <summary>
        /// Wykonuje skonsolidowanie opisu operacji z opisów otwartych poziomów.
        /// </summary>
        private void UpdateOperationDescription()
        {
            var lvlTitle = new StringBuilder();
            // The stack enumerates from the innermost level outward. Each description is inserted
            // at the front, so the text reads from the outermost level to the innermost, joined by
            // backslashes. For example, A then B gives "A\B".
            ForEachLevel(false, l =>
            {
                lvlTitle.Insert(0, l.Description);
                if (l.Depth > 1)
                    lvlTitle.Insert(0, '\\');
            });
            LogIntoApplicationLog(lvlTitle.ToString());
            // A text longer than 60 characters is cut to 57 characters followed by "...", 60 in
            // total. For example, 75 characters lose 18 and gain 3.
            if (lvlTitle.Length > MaxOperationDescriptionLength)
            {
                lvlTitle.Remove(MaxOperationDescriptionLength - 3, lvlTitle.Length - MaxOperationDescriptionLength + 3);
                lvlTitle.Append("...");
            }
            OperationDescription = lvlTitle.ToString();
        }
        /// <summary>
        /// Jeżeli ustawione logowanie dla loga to zapisuje informację do loga programu
        /// </summary>
        /// <param name="message">Informacja dla loga</param>
        private void LogIntoApplicationLog(string message)
        {
            // Empty messages are never written to the application log.
            if (LogIntoAppLog && !message.IsNullOrEmpty() && AppLogger != null)
            {
                AppLogger.Info(message);
            }
        }

        public bool LogIntoAppLog
        {
            get => _logIntoAppLog;
            set => _logIntoAppLog = value;
        }
        /// <summary>
        /// Wykonaj akcję na poziomach wstawiania
        /// </summary>
        /// <param name="includeRoot">Czy wykonać na głównym poziomie</param>
        /// <param name="action">Akcja do wykonania</param>
        private void ForEachLevel(bool includeRoot, Action<Level> action)
        {
            if (includeRoot)
                action(_rootLevel);
            foreach (Level level in _levels)
                action(level);
        }
        /// <summary>
        /// Ustawia typ i podsumowanie zdarzenia bieżącego poziomu
        /// </summary>
        /// <param name="summary">Podsumowanie zdarzenia</param>
        /// <param name="type">Typ zdarzenia</param>
        private void SetCurrentLevelSummary(string summary, Optima.Common.Logic.Log.EventType type)
        {
            // Falling back to the root is unreachable in practice, because CloseLevel is only
            // called with a level open. The root's ID 0 would otherwise point at the first entry.
            Level level = _levels.Count > 0 ? _levels.Peek() : _rootLevel;
            Optima.Common.Logic.Log.Event levelEvent = GetEvent(level.ID);
            levelEvent.Type = type;
            levelEvent.Summary = summary;
        }
        /// <summary>
        /// Pobierz zdarzenie wskazane identyfikatorem
        /// </summary>
        /// <param name="id">ID zdarzenia</param>
        /// <returns></returns>
        private Optima.Common.Logic.Log.Event GetEvent(int id)
        {
            return _eventsById[id];
        }
        /// <summary>
        /// Wyznacza podsumowanie i typ zdarzenia zamykanego poziomu.
        /// </summary>
        /// <param name="closeType">Sposób zamknięcia poziomu</param>
        /// <param name="type">Typ zdarzenia poziomu</param>
        private string CloseDefaultLevel(LogCloseLevelType closeType, out EventType type)
        {
            string summary = string.Empty;
            // With no open level (Stop with an empty stack) the summary stays empty, and only the
            // status is derived from the root totals.
            if (_levels.Count > 0)
            {
                Level level = _levels.Peek();
                switch (closeType)
                {
                    case LogCloseLevelType.ClosedSuccessfully:
                        // The summary shows the level's elapsed time followed by its error,
                        // warning and information counts, nested levels included.
                        summary = string.Format(LogResources.SummaryFormat, FormatTime(DateTime.Now - level.StartTime), level.Counter[EventType.Error], level.Counter[EventType.Warning], level.Counter[EventType.Information]);
                        break;
                    case LogCloseLevelType.Interrupted:
                        summary = LogResources.SummaryInterrupting;
                        break;
                }
                type = GetLevelStatus(level, closeType);
            }
            else
            {
                type = GetLevelStatus(_rootLevel, closeType);
            }
            return summary;
        }
        /// <summary>
        /// Metoda zwraca reprezentację tekstową czasu.
        /// </summary>
        /// <param name="time">Czas.</param>
        private static string FormatTime(TimeSpan time)
        {
            string b = "N/A";
            // This guard is always true for a non-negative TimeSpan, because DateTime.MinValue has
            // 0 ticks. A negative duration gives "N/A". The text shows only the time of day, so a
            // span of 25 hours shows as 1:00:00.
            if (time.Ticks >= DateTime.MinValue.Ticks && time.Ticks <= DateTime.MaxValue.Ticks)
                b = new DateTime(time.Ticks).ToLongTimeString();
            return b;
        }
        /// <summary>
        /// Zwraca typ zdarzenia poziomu na podstawie liczników zdarzeń i sposobu zamknięcia
        /// </summary>
        private static EventType GetLevelStatus(Level level, LogCloseLevelType closeType)
        {
            // Errors outrank everything. An interruption or any warning gives Warning; otherwise
            // the level is Information.
            if (level.Counter[EventType.Error].Condition())
                return EventType.Error;
            if (closeType == LogCloseLevelType.Interrupted || level.Counter[EventType.Warning].Condition())
                return EventType.Warning;
            return EventType.Information;
        }
        /// <summary>
        /// Maksymalna długość opisu operacji.
        /// </summary>
        private const int MaxOperationDescriptionLength = 60;
        /// <summary>
        /// Maksymalna liczba najnowszych zdarzeń.
        /// </summary>
        private const int MaxNewestLoggedEvents = 50;
        /// <summary>
        /// Zwraca liczbę zdarzeń wskazanego typu
        /// </summary>
        /// <returns>Liczba zdarzeń danego typu</returns>
        private int CountEvents(EventType type)
        {
            return _rootLevel.Counter[type];
        }
    }
}
