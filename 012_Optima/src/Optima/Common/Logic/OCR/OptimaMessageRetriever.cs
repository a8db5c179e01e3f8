/*
 * Bridges progress callbacks from the CDNLib _IProgressEvents interface to ordinary .NET events.
 * Each interface method packs its arguments into a new ProgressEventArgs and passes it to a
 * protected virtual On... method, which raises the matching event if anyone has subscribed. Apart
 * from the event subscriptions, nothing is kept between calls. Each callback fills only the
 * argument fields it receives, so the other fields keep their defaults: null for strings and 0 for
 * numbers.
 */
using System;

namespace Optima.Common.Logic.OCR
{
    /// <summary>
    /// Subscribers attach to the events below. Each interface method raises exactly one of them,
    /// and the name of the event matches the name of the method.
    /// </summary>
    public class OptimaMessageRetriever : CDNLib._IProgressEvents
    {
        /// <summary>
        /// The plain variants carry free text in Message. The Id variants carry MessageId and
        /// Parameter instead, and leave Message null.
        /// </summary>
        public event EventHandler<ProgressEventArgs> WillActionEvent;
        public event EventHandler<ProgressEventArgs> ActionCompletedEvent;
        public event EventHandler<ProgressEventArgs> ActionFailedEvent;
        public event EventHandler<ProgressEventArgs> SendMessageEvent;
        public event EventHandler<ProgressEventArgs> WillActionIdEvent;
        public event EventHandler<ProgressEventArgs> ActionCompletedIdEvent;
        public event EventHandler<ProgressEventArgs> ActionFailedIdEvent;
        public event EventHandler<ProgressEventArgs> SendMessageIdEvent;
        public event EventHandler<ProgressEventArgs> SetOptionEvent;
        public event EventHandler<ProgressEventArgs> ProgressEvent;

        /// <summary>
        /// Events start with no handlers, so a callback that arrives before anyone subscribes does
        /// nothing.
        /// </summary>
        public OptimaMessageRetriever()
        {
        }

        /// <summary>
        /// Only Message is set, to the action name, so MessageId, flags and Progress reach handlers
        /// as 0.
        /// </summary>
        public void WillAction(string wsActionName)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.Message = wsActionName;

            OnWillActionEvent(e);
        }

        public void ActionCompleted(string wsActionName)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.Message = wsActionName;

            OnActionCompletedEvent(e);
        }

        /// <summary>
        /// Here Message holds the failure reason rather than an action name, so handlers must read
        /// it according to which event fired.
        /// </summary>
        public void ActionFailed(string sWhyFailed)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.Message = sWhyFailed;

            OnActionFailedEvent(e);
        }

        /// <summary>
        /// The enum is stored as its int value in ProgressMessageFlags. A subscriber casts it back
        /// to ProgressMessageFlagsEnum to interpret it.
        /// </summary>
        public void SendMessage(CDNLib.ProgressMessageFlagsEnum eAction, string sMessage)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.ProgressMessageFlags = (int)eAction;
            e.Message = sMessage;

            OnSendMessageEvent(e);
        }

        /// <summary>
        /// Message stays null on this path. Handlers read MessageId and Parameter instead.
        /// </summary>
        public void WillActionId(int MsgId, string param)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.MessageId = MsgId;
            e.Parameter = param;

            OnWillActionIdEvent(e);
        }

        public void ActionCompletedId(int MsgId, string param)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.MessageId = MsgId;
            e.Parameter = param;

            OnActionCompletedIdEvent(e);
        }

        public void ActionFailedId(int MsgId, string param)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.MessageId = MsgId;
            e.Parameter = param;

            OnActionFailedIdEvent(e);
        }

        /// <summary>
        /// This is the only callback that sets flags, MessageId and Parameter together.
        /// </summary>
        public void SendMessageId(CDNLib.ProgressMessageFlagsEnum eAction, int MsgId,string param)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.ProgressMessageFlags = (int)eAction;
            e.MessageId = MsgId;
            e.Parameter = param;

            OnSendMessageIdEvent(e);
        }

        /// <summary>
        /// The percentage is forwarded unchanged, with no range check. The method returns 0 whether
        /// or not a handler is attached. Handlers return void, so they cannot change the value
        /// returned to the caller.
        /// </summary>
        public int Progress(int iPercentage)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.Progress = iPercentage;

            OnProgressEvent(e);

            return 0;
        }

        /// <summary>
        /// Option and Value carry the option number and its text. Both stay at their defaults on
        /// every other event.
        /// </summary>
        public void SetOption(int _lOption, string _sValue)
        {
            ProgressEventArgs e = new ProgressEventArgs();
            e.Option = _lOption;
            e.Value = _sValue;

            OnSetOptionEvent(e);
        }

        /// <summary>
        /// The null check skips raising when the event has no handlers, which would otherwise throw
        /// a NullReferenceException. Being protected virtual, this method can be overridden by a
        /// subclass to intercept or replace how the event is raised.
        /// </summary>
        protected virtual void OnWillActionEvent(ProgressEventArgs e)
        {
            if (WillActionEvent != null)
            {
                WillActionEvent(this, e);

            }
        }

        protected virtual void OnActionCompletedEvent(ProgressEventArgs e)
        {
            if (ActionCompletedEvent != null)
            {
                ActionCompletedEvent(this, e);

            }
        }

        protected virtual void OnActionFailedEvent(ProgressEventArgs e)
        {
            if (ActionFailedEvent != null)
            {
                ActionFailedEvent(this, e);

            }
        }

        protected virtual void OnSendMessageEvent(ProgressEventArgs e)
        {
            if (SendMessageEvent != null)
            {
                SendMessageEvent(this, e);

            }
        }

        protected virtual void OnWillActionIdEvent(ProgressEventArgs e)
        {
            if (WillActionIdEvent != null)
            {
                WillActionIdEvent(this, e);

            }
        }

        protected virtual void OnActionCompletedIdEvent(ProgressEventArgs e)
        {
            if (ActionCompletedIdEvent != null)
            {
                ActionCompletedIdEvent(this, e);

            }
        }

        protected virtual void OnActionFailedIdEvent(ProgressEventArgs e)
        {
            if (ActionFailedIdEvent != null)
            {
                ActionFailedIdEvent(this, e);

            }
        }

        protected virtual void OnSendMessageIdEvent(ProgressEventArgs e)
        {
            if (SendMessageIdEvent != null)
            {
                SendMessageIdEvent(this, e);

            }
        }

        protected virtual void OnSetOptionEvent(ProgressEventArgs e)
        {
            if (SetOptionEvent != null)
            {
                SetOptionEvent(this, e);

            }
        }

        /// <summary>
        /// This follows the same pattern as the other On... methods: the event is raised only when
        /// at least one handler is attached.
        /// </summary>
        protected virtual void OnProgressEvent(ProgressEventArgs e)
        {
            if (ProgressEvent != null)
            {
                ProgressEvent(this, e);

            }
        }
    }

    /// <summary>
    /// A mutable bag of values, created fresh for each callback, so a handler never sees fields
    /// left over from an earlier call. Which fields are meaningful depends on the event that
    /// carried it.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private string message;
        private int _messageId;
        private string _param;
        private int _progressMsgFlags;
        private int _progress;
        private int _option;
        private string _value;

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public int MessageId
        {
            get
            {
                return _messageId;
            }
            set
            {
                _messageId = value;
            }
        }

        public string Parameter
        {
            get
            {
                return _param;
            }
            set
            {
                _param = value;
            }
        }
        /// <summary>
        /// Holds the int value of CDNLib.ProgressMessageFlagsEnum. It is 0 on events raised by
        /// callbacks that receive no flags.
        /// </summary>
        public int ProgressMessageFlags
        {
            get
            {
                return _progressMsgFlags;
            }
            set
            {
                _progressMsgFlags = value;
            }
        }

        /// <summary>
        /// This is the raw percentage passed to Progress. On every other event it is 0.
        /// </summary>
        public int Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
            }
        }

        public int Option
        {
            get
            {
                return _option;
            }
            set
            {
                _option = value;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
