/*
 * Serves messages from the embedded catalogue to managed callers and, through the COM-visible
 * IErrorMessageProvider interface, to COM clients. The catalogue is deserialized lazily into one
 * static OptimaMessageBag on first use and shared by all instances until ClearCache drops it. Each
 * lookup returns a message that the overloads then fill through Format. GetInvokeMessage also
 * rewrites recognised database error texts using the pattern table registered at type load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using CDNBase;
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Messages;

namespace Optima.Common.Logic.Messages
{
    [Guid("C67DA9EF-065F-43F8-8F93-31D27C94CB37")]
    [ProgId("CDNNET.ErrorMessageProvider")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (IErrorMessageProvider))]
    [ComVisible(true)]
    public class OptimaMessageManager : IErrorMessageProvider
    {
        /// <summary>
        /// Maps regex patterns to translated templates; PrepareConstraintMessage uses each key as a
        /// pattern and fills the ?groupName tokens in its value.
        /// </summary>
        private static readonly Dictionary<string, string> DatabaseErrorConstraints =
            new Dictionary<string, string>();

        private static OptimaMessageBag messageBag;

        static OptimaMessageManager()
        {
            RegisterConstraints();
        }

        private static void RegisterConstraints()
        {
            // Indexer assignment rather than Add keeps the repeated registration from ClearCache
            // from throwing.
            DatabaseErrorConstraints[DatabeseErrorResources.DuplicateIndexKey] =
                DatabeseErrorResources.DuplicateIndexKeyTranslated;

            DatabaseErrorConstraints[DatabeseErrorResources.DeleteReferenceConstraint] =
                DatabeseErrorResources.DeleteReferenceConstraintTranslated;
        }

        private static OptimaMessageBag Messages
        {
            get
            {
                // Loads on first access, and again on the first access after ClearCache.
                if (messageBag == null)
                    InitializeBag(GetStream());
                return messageBag;
            }
        }

        public static void ClearCache()
        {
            messageBag = null;
            RegisterConstraints();
        }

        /// <summary>
        /// Method retrieves OptimaMessage by ID
        /// </summary>
        /// <param name="errorCode">Message ID</param>
        /// <returns>OptimaMessage object</returns>
        public OptimaMessage GetMessage(int errorCode)
        {
            return Messages.GetMessage(errorCode);
        }

        /// <summary>
        /// Checks whether the given error code corresponds to a known message id.
        /// </summary>
        /// <param name="errorCode">Error Code in long format.</param>
        /// <returns>True when the error code is a known message id otherwise false.</returns>
        public bool HasMessage(int errorCode)
        {
            // Only checks that the code converts to a known OptimaMessageId; it does not consult
            // the loaded catalogue.
            return errorCode.ToOptimaMessageId().HasValue;
        }

        public OptimaMessage GetMessage(OptimaMessageId messageId)
        {
            return GetMessage((int) messageId);
        }

        public OptimaMessage GetMessage(OptimaMessageException messageException)
        {
            return GetMessage(messageException.MessageId, messageException.Parameters);
        }

        /// <summary>
        /// The id must be in the catalogue, because a null lookup result makes the Format call
        /// throw NullReferenceException.
        /// </summary>
        public OptimaMessage GetMessage(OptimaMessageId optimaMessageId, MessageParameterDictionary messageParameterDictionary)
        {
            var optimaMessage = GetMessage(optimaMessageId);
            optimaMessage.Format(messageParameterDictionary);
            return optimaMessage;
        }

        public OptimaMessage GetMessage(OptimaMessageId optimaMessageId, params MessageParameter[] messageParameters)
        {
            var optimaMessage = GetMessage(optimaMessageId);
            optimaMessage.Format(messageParameters);
            return optimaMessage;
        }

        private static Stream GetStream()
        {
            return
                Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream("Optima.Common.Logic.Messages.Messages.xml");
        }

        private static void InitializeBag(Stream messages)
        {
            var serializer = new XmlSerializer(typeof (OptimaMessageBag));
            messageBag = ((OptimaMessageBag) serializer.Deserialize(messages));
        }

        public OptimaMessage GetInvokeMessage(uint errorCode, string forcedMessage, string callStack)
        {
            // Starting value, kept if the cast below does not complete.
            InvokeErrorCode ex = (InvokeErrorCode) 0x80040E31u;
            bool exCast = false;
            try
            {
                ex = (InvokeErrorCode) errorCode;
                exCast = true;
            }
            catch (InvalidCastException)
            {
            }
            OptimaMessage om = GetMessage(OptimaMessageId.InvokeError);
            // Shows the code in hexadecimal followed by its InvokeErrorCode name in parentheses;
            // it is stored only when the InvokeError text has an ExceptionCode placeholder.
            om[MessageParameters.ExceptionCode] = exCast
                ? String.Format("{0:X} ({1})", errorCode, ex)
                : errorCode.ToString("X");
            if (!String.IsNullOrEmpty(forcedMessage))
            {
                // A non-empty forced message is first matched against the constraint patterns,
                // then either fills FailureDescription or replaces the main text.
                om.ForceMessageString(PrepareConstraintMessage(forcedMessage));
            }
            // Id is overwritten with the raw code after the lookup, so MessageId may not be a
            // defined member; codes above int.MaxValue wrap to negative in the default unchecked
            // context.
            om.Id = (int)errorCode;
            // The call stack becomes the Advanced text, and any %Name markers in it register as
            // parameters.
            om.Advanced = callStack;
            return om;
        }

        private string PrepareConstraintMessage(string messageFromAdoNet)
        {
            String result = null;
            // The first pattern found to match in the dictionary's enumeration wins; when none
            // matches, the original ADO.NET text is returned unchanged.
            foreach (var key in DatabaseErrorConstraints.Keys)
            {
                var regex = new Regex(key);
                Match match = regex.Match(messageFromAdoNet);
                if (match != null && match.Success)
                {
                    result = DatabaseErrorConstraints[key];
                    // Group 0 is the whole match, so the loop starts at 1. Each ?name token in the
                    // template (or ?1, ?2 for unnamed groups) is replaced by that group's capture,
                    // e.g. a group named table capturing Orders turns '?table' into 'Orders'.
                    for (int i = 1; i < match.Groups.Count; i++)
                    {
                        Group group = match.Groups[i];
                        String groupName = regex.GroupNameFromNumber(i);

                        result = result.Replace("?" + groupName, group.Value);
                    }

                    return result;
                }
            }

            return messageFromAdoNet;
        }


        /// <summary>
        /// Resolves an id and a parameter string into final text; unknown ids and any exception
        /// both give an empty string.
        /// </summary>
        protected string GetMessage(int id, string description)
        {
            try
            {
                OptimaMessage message = GetMessage(id);
                if (message != null)
                {
                    // The description is parsed by Format(string), so it may be %Name%=Value pairs
                    // or a single value.
                    message.Format(description);
                    return message.MessageText;
                }
                return String.Empty;
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// The public entry point and the explicit interface implementation both delegate to the
        /// protected overload.
        /// </summary>
        public string GetMessageForReflection(int id, string description)
        {
            return GetMessage(id, description);
        }

        string IErrorMessageProvider.GetMessage(int ID, string Description)
        {
            return GetMessage(ID, Description);
        }
    }
}
