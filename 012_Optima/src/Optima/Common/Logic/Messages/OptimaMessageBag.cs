/*
 * Holds the message catalogue read from XML under a Root element and indexes it by Id, rebuilding
 * the index whenever a new array is assigned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Optima.Common.Messages;

namespace Optima.Common.Logic.Messages
{
    [XmlType("Root")]
    public class OptimaMessageBag
    {
        private OptimaMessage[] messages;
        private Dictionary<int,OptimaMessage> messagesDictionary;

        public OptimaMessageBag()
        {
            messages = new OptimaMessage[0];
            RefreshDictionary();
        }

        [XmlArrayItem(typeof (OptimaMessage))]
        public OptimaMessage[] Messages
        {
            get { return messages; }
            set
            {
                // Only a different array reference rebuilds the index; changing elements of the
                // current array in place does not update the dictionary.
                if (messages != value)
                {
                    messages = value;
                    RefreshDictionary();
                }
            }
        }

        private void RefreshDictionary()
        {
            messagesDictionary = new Dictionary<int, OptimaMessage>(messages.Length);
            // Dictionary.Add throws ArgumentException on a duplicate Id, so ids in the catalogue
            // must be unique.
            Array.ForEach(messages, m => messagesDictionary.Add(m.Id, m));
        }

        public OptimaMessage GetMessage(int id)
        {
            // Ids that do not convert to an OptimaMessageId yield null, as do known ids missing
            // from the catalogue; a hit returns Clone() of the stored entry rather than the entry
            // itself.
            var maybeOptimaMessageId = id.ToOptimaMessageId();
            if (maybeOptimaMessageId != null)
            {
                OptimaMessage message;
                if (!messagesDictionary.TryGetValue((int) maybeOptimaMessageId, out message)) return null;

                return message.Clone();
            }
            return null;
        }
    }
}
