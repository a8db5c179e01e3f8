/*
 * An exception identified by an OptimaMessageId with parameters, whose message text comes from
 * whoever subscribes to the static GetMessageText event. Each constructor first calls
 * OnGetMessageText, which raises the event with a MessageTextEventArgs and passes the text the
 * handlers leave in it to the base Exception. The id and the non-null parameters are then stored
 * for callers to inspect. With no subscriber the message is an empty string.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Optima.Common.Exceptions
{
    public class OptimaMessageException : Exception
    {
        #region Fields

        private readonly MessageParameterDictionary parameters_;
        private readonly OptimaMessageId messageId_;
        /// <summary>
        /// Backing delegate for the static event, shared by all threads and by every exception
        /// instance.
        /// </summary>
        private static EventHandler<MessageTextEventArgs> getMessageText__;

        #endregion

        #region Events

        public static event EventHandler<MessageTextEventArgs> GetMessageText
        {
            add
            {
                EventHandler<MessageTextEventArgs> aux;
                // Lock-free update: the combined delegate is stored only if the field still holds
                // the value it was built from; if another thread changed it meanwhile,
                // CompareExchange returns that newer value and the loop retries with it.
                EventHandler<MessageTextEventArgs> cached = OptimaMessageException.getMessageText__;
                do
                {
                    aux = cached;
                    EventHandler<MessageTextEventArgs> comp = (EventHandler<MessageTextEventArgs>)Delegate.Combine(aux, value);
                    cached = Interlocked.CompareExchange(ref OptimaMessageException.getMessageText__, comp, aux);
                }
                while (cached != aux);
            }

            remove
            {
                EventHandler<MessageTextEventArgs> aux;
                // Same retry loop as in add, using Delegate.Remove; removing a handler that is not
                // subscribed leaves the field unchanged.
                EventHandler<MessageTextEventArgs> cached =  OptimaMessageException.getMessageText__;
                do
                {
                    aux = cached;
                    EventHandler<MessageTextEventArgs> comp = (EventHandler<MessageTextEventArgs>)Delegate.Remove(aux, value);
                    cached = Interlocked.CompareExchange(ref OptimaMessageException.getMessageText__, comp, aux);
                }
                while (cached != aux);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The message text comes from the GetMessageText subscribers for the id and parameters.
        /// </summary>
        public OptimaMessageException(OptimaMessageId messageId, params MessageParameter[] parameters)
            : base(OnGetMessageText(messageId, parameters))
        {
            this.messageId_ = messageId;
            this.parameters_ = new MessageParameterDictionary();
            this.AddParameters(parameters);
        }

        public OptimaMessageException(OptimaMessageId messageId, Exception innerException, params MessageParameter[] parameters)
            : base(OnGetMessageText(messageId, parameters), innerException)
        {
            this.messageId_ = messageId;
            this.parameters_ = new MessageParameterDictionary();
            this.AddParameters(parameters);
        }

        #endregion

        #region Properties

        public MessageParameterDictionary Parameters
        {
            get
            {
                return this.parameters_;
            }
        }

        public OptimaMessageId MessageId
        {
            get
            {
                return this.messageId_;
            }
        }

        #endregion

        #region Private methods

        private void AddParameters(IEnumerable<MessageParameter> parameters)
        {
            // Null entries are dropped here, though OnGetMessageText has already received the
            // array with them.
            foreach (MessageParameter parameter in parameters)
            {
                if (parameter != null)
                {
                    this.parameters_.Add(parameter);
                }
            }
        }

        private static string OnGetMessageText(OptimaMessageId optimaMessageId, params MessageParameter[] parameters)
        {
            if (OptimaMessageException.getMessageText__ != null)
            {
                MessageTextEventArgs args = new MessageTextEventArgs(optimaMessageId, parameters);
                // Every subscriber runs on the same args with a null sender, so with several
                // handlers the last one to set MessageText decides the message.
                OptimaMessageException.getMessageText__(null, args);
                return args.MessageText;
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
