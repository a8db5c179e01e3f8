/*
 * Represents one user-facing message whose five texts (main text, cause, solution, description,
 * advanced) each come either from a resource key or from plain text, with placeholders filled from
 * one shared parameter dictionary. Every text setter scans the new text with messageRegex and
 * registers each placeholder key with a null value, and every getter substitutes the current
 * values through ApplyParameters. Texts must therefore be set before Format or the indexers,
 * because those setters ignore keys that are not registered yet. The Format overloads fill values
 * by index, by key, from a dictionary or by parsing a %Name%=Value string, and return the same
 * instance for chaining. ForceMessageString can replace the whole main text, and XML serialization
 * keeps only resource keys and flags, whose setters reload the texts when read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Messages;
using Optima.ERP;

namespace Optima.Common.Logic.Messages
{
    /// <summary>
    /// Serialized under the element name Message; only the resource keys and flags are XML
    /// attributes, while the resolved texts are XmlIgnore.
    /// </summary>
    [Serializable]
    [XmlType("Message")]
    public class OptimaMessage
    {
        /// <summary>
        /// Each text is kept as a pair: the raw text with unresolved placeholders, and the resource
        /// key it was loaded from, which is empty when the text was set directly.
        /// </summary>
        private string message;
        private string messageResource;

        private string cause;
        private string causeResource;

        private string solution;
        private string solutionResource;

        private string description;
        private string descriptionResource;

        private string advanced;
        private string advancedResource;

        /// <summary>
        /// Shared by all five texts, so a placeholder name used in two texts takes a single value;
        /// keys are only ever added, never removed, even when a text is replaced.
        /// </summary>
        private readonly MessageParameterDictionary parameters;

        private static readonly Regex messageRegex;
        private static readonly Regex parameterRegex;

        /// <summary>Pole sluzace do przechowywania komunikatu ktory zostanie podmieniony niezaleznie od tego co zostanie wybrane w Message</summary>
        private string forceMessageString;

        private int id;
        private string constant;
        private int projects;
        private string notShowDescription;
        private bool notShowProcess;
        private bool notShowProgram;
        private bool notShowRegistry;
        private int logMode;
        private int logTarget;
        private bool eventLog;
        private MessageButtons defaultButton;
        private MessageButtons buttons;
        private MessageType type;

        private static readonly ResourceManager resourceManager;

        /// <summary>
        /// Starts every text and key as empty rather than null, so getters and ToString work before
        /// anything is set.
        /// </summary>
        public OptimaMessage()
        {
            message = string.Empty;
            messageResource = string.Empty;
            cause = string.Empty;
            causeResource = string.Empty;
            solution = string.Empty;
            solutionResource = string.Empty;
            description = string.Empty;
            descriptionResource = string.Empty;
            advanced = string.Empty;
            advancedResource = string.Empty;
            parameters = new MessageParameterDictionary();
            constant = string.Empty;
            notShowDescription = string.Empty;
        }

        static OptimaMessage()
        {
            // Matches a placeholder written as %Name or %[Name]; the lookahead allows the opening
            // bracket only when a closing one follows, and the lookbehind allows the closing
            // bracket only after %[Name, so in %Name] just %Name matches.
            messageRegex = new Regex(@"%(\[(?=[a-zA-Z0-9]+\]))?[a-zA-Z0-9]+((?<=%\[[a-zA-Z0-9]+)\])?", RegexOptions.Compiled);
            // Matches one or more %Name%=Value pairs in a row; a value runs until a % that starts
            // the next Name%= pair, so a lone % inside a value is kept.
            parameterRegex = new Regex(@"(?<Parameter>%(?<ParameterName>[^%]+)%=(?<ParameterValue>([^%]|%(?![^%]+%=))*))+", RegexOptions.Compiled);
            // GetResource looks keys up under this base name in the executing assembly.
            resourceManager = new ResourceManager("Optima.Common.Logic.ViewResources.MessageResources", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// DefaultValue makes XmlSerializer omit the attribute when the value equals it; the same
        /// holds for the other flag properties below.
        /// </summary>
        [DefaultValue(0)]
        [XmlAttribute]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Casts the raw Id to the enum without checking that it is a defined member.
        /// </summary>
        [XmlIgnore]
        public OptimaMessageId MessageId
        {
            get { return (OptimaMessageId)Id; }
        }

        [XmlAttribute]
        [DefaultValue("")]
        public string Constant
        {
            get { return constant; }
            set { constant = value; }
        }

        /// <summary>
        /// The getter is the only one that lets a forced string replace the text; the setter clears
        /// the resource key and applies ReplaceDefaultErpName, which the other texts do not get.
        /// </summary>
        [XmlIgnore]
        public string MessageText
        {
            get { return ApplyParameters(message, true); }
            set
            {
                messageResource = string.Empty;
                message = value.ReplaceDefaultErpName();
                GetParameters(message);
            }
        }

        /// <summary>
        /// Setting the key loads the text from resources and registers its placeholders; XML
        /// deserialization fills the main text this way, since MessageText itself is not
        /// serialized.
        /// </summary>
        [XmlAttribute]
        [DefaultValue("")]
        public string MessageTextResource
        {
            get { return messageResource; }
            set
            {
                messageResource = value;
                message = GetResource(messageResource);
                message = message.ReplaceDefaultErpName();
                GetParameters(message);
            }
        }

        /// <summary>
        /// Advanced, Description, Solution and Cause follow the same text/resource pairing as
        /// MessageText, but without the forced-string override or the name replacement.
        /// </summary>
        [XmlIgnore]
        public string Advanced
        {
            get { return ApplyParameters(advanced); }
            set
            {
                advancedResource = string.Empty;
                advanced = value;
                GetParameters(advanced);
            }
        }

        [DefaultValue("")]
        [XmlAttribute]
        public string AdvancedResource
        {
            get { return advancedResource; }
            set
            {
                advancedResource = value;
                advanced = GetResource(advancedResource);
                GetParameters(advanced);
            }
        }

        [XmlIgnore]
        public string Description
        {
            get { return ApplyParameters(description); }
            set
            {
                descriptionResource = string.Empty;
                description = value;
                GetParameters(description);
            }
        }

        [DefaultValue("")]
        [XmlAttribute]
        public string DescriptionResource
        {
            get { return descriptionResource; }
            set
            {
                descriptionResource = value;
                description = GetResource(descriptionResource);
                GetParameters(description);
            }
        }

        [XmlIgnore]
        public string Solution
        {
            get { return ApplyParameters(solution); }
            set
            {
                solutionResource = string.Empty;
                solution = value;
                GetParameters(solution);
            }
        }

        [DefaultValue("")]
        [XmlAttribute]
        public string SolutionResource
        {
            get { return solutionResource; }
            set
            {
                solutionResource = value;
                solution = GetResource(solutionResource);
                GetParameters(solution);
            }
        }

        [XmlIgnore]
        public string Cause
        {
            get { return ApplyParameters(cause); }
            set
            {
                causeResource = string.Empty;
                cause = value;
                GetParameters(cause);
            }
        }

        [DefaultValue("")]
        [XmlAttribute]
        public string CauseResource
        {
            get { return causeResource; }
            set
            {
                causeResource = value;
                cause = GetResource(causeResource);
                GetParameters(cause);
            }
        }

        [DefaultValue(0)]
        [XmlAttribute]
        public int Projects
        {
            get { return projects; }
            set { projects = value; }
        }

        [DefaultValue("")]
        [XmlAttribute]
        public string NotShowDescription
        {
            get { return notShowDescription; }
            set { notShowDescription = value; }
        }

        [DefaultValue(false)]
        [XmlAttribute]
        public bool NotShowProcess
        {
            get { return notShowProcess; }
            set { notShowProcess = value; }
        }

        [DefaultValue(false)]
        [XmlAttribute]
        public bool NotShowProgram
        {
            get { return notShowProgram; }
            set { notShowProgram = value; }
        }

        [DefaultValue(false)]
        [XmlAttribute]
        public bool NotShowRegistry
        {
            get { return notShowRegistry; }
            set { notShowRegistry = value; }
        }

        [DefaultValue(0)]
        [XmlAttribute]
        public int LogMode
        {
            get { return logMode; }
            set { logMode = value; }
        }

        [DefaultValue(0)]
        [XmlAttribute]
        public int LogTarget
        {
            get { return logTarget; }
            set { logTarget = value; }
        }

        [DefaultValue(false)]
        [XmlAttribute]
        public bool EventLog
        {
            get { return eventLog; }
            set { eventLog = value; }
        }

        [DefaultValue(default(MessageButtons))]
        [XmlAttribute]
        public MessageButtons DefaultButton
        {
            get { return defaultButton; }
            set { defaultButton = value; }
        }

        [DefaultValue(default(MessageButtons))]
        [XmlAttribute]
        public MessageButtons Buttons
        {
            get { return buttons; }
            set { buttons = value; }
        }

        [DefaultValue(default(MessageType))]
        [XmlAttribute]
        public MessageType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Not serialized; AppendAdvanced switches it on.
        /// </summary>
        [XmlIgnore]
        public bool AllowSendReport { get; set; }

        /// <summary>
        /// Method gets unresolved message parameters
        /// and replaces them with real values
        /// </summary>
        /// <param name="messageText">String containing unresolved parameters</param>
        /// <param name="allowForced">Allow using ForcedMessageString field</param>
        /// <returns>Resolved string</returns>
        private string ApplyParameters(string messageText, bool allowForced = false)
        {
            // An empty forced string counts as none set.
            string forcedMessageTextResult = !string.IsNullOrEmpty(forceMessageString) ? forceMessageString : null;
            if (forcedMessageTextResult != null)
            {
                // Only the main text honours the forced string; the other texts still go through
                // substitution.
                if (allowForced)
                    return forcedMessageTextResult;
            }

            // Each %Name or %[Name] match is replaced by the ToString of its value, and a key
            // still holding null becomes an empty string, e.g. 'Left: %[Count]' gives 'Left: 3'
            // with Count=3 and 'Left: ' with Count unset.
            return messageRegex.Replace(messageText ?? string.Empty, match => (parameters[GetKey(match.Value)] ?? string.Empty).ToString());
        }

        /// <summary>
        /// Method selects parameters from unresolved message text
        /// </summary>
        /// <param name="messageText">Message text containing unresolved parameters</param>
        private void GetParameters(string messageText)
        {
            // A null text, such as Advanced set to null, registers nothing.
            if (messageText == null) return;
            foreach (Match match in messageRegex.Matches(messageText))
            {
                string key = GetKey(match.Value);

                // Keys already present keep their current value, so re-setting a text does not
                // wipe values already assigned.
                if (!parameters.Contains(key))
                {
                    parameters.Add(key, null);
                }
            }
        }

        /// <summary>
        /// Method cuts the parameter keyword off
        /// </summary>
        /// <param name="key">Parameter associated with keyword</param>
        /// <returns>Keyword without Cut and Normal Replacement Tags</returns>
        private static string GetKey(string key)
        {
            // Strips any leading % and [ and any trailing ], turning both '%Name' and '%[Name]'
            // into 'Name', so indexer callers may pass the key with or without the markers.
            return key.TrimStart('[', '%').TrimEnd(']');
        }

        /// <summary>
        /// Message Parameter value
        /// </summary>
        /// <param name="key">Parameter keyword</param>
        /// <returns>Parameter value associated with keyword</returns>
        public object this[string key]
        {
            get
            {
                return parameters[GetKey(key)];
            }
            set
            {
                // The key is normalised the same way as placeholders; a key with no matching
                // placeholder in any text is silently ignored.
                key = GetKey(key);

                if (parameters.Contains(key))
                {
                    parameters[key] = value;
                }
            }
        }

        /// <summary>
        /// Message Parameter value
        /// </summary>
        /// <param name="index">Parameter index</param>
        /// <returns>Parameter value with given index</returns>
        public object this[int index]
        {
            get
            {
                return parameters[index];
            }
            set
            {
                // Indexes at or past the parameter count are ignored, so Format with more
                // arguments than parameters drops the extras.
                if (parameters.Count > index)
                {
                    parameters[index] = value;
                }
            }
        }

        public object this[MessageParameters key]
        {
            get
            {
                return parameters[key];
            }
            set
            {
                // Like the string indexer, this sets only keys that a text has already registered.
                if (parameters.Contains(key))
                {
                    parameters[key] = value;
                }
            }
        }

        public int ParametersCount
        {
            get { return parameters.Count; }
        }

        public IEnumerable<string> ParameterNames
        {
            get { return parameters.Keys; }
        }

        /// <summary>
        /// Method used to set parameters
        /// </summary>
        /// <param name="messageParameters">Message parameters</param>
        /// <returns>OptimaMessage after applying parameters</returns>
        public OptimaMessage Format(params object[] messageParameters)
        {
            // Assigns arguments by position through the int indexer; with fewer arguments than
            // parameters, the remaining parameters keep their values.
            for (int i = 0; i < messageParameters.Length; ++i)
            {
                this[i] = messageParameters[i];
            }

            return this;
        }

        /// <summary>
        /// Method used to set parameters
        /// </summary>
        /// <param name="messageParameters">Message parameters</param>
        /// <returns>OptimaMessage after applying parameters</returns>
        public OptimaMessage Format(params MessageParameter[] messageParameters)
        {
            // Each pair goes through the string indexer, so names absent from every text are
            // dropped.
            foreach (MessageParameter parameter in messageParameters)
            {
                this[parameter.Key] = parameter.Value;
            }
            return this;
        }

        /// <summary>
        /// Method used to set parameters
        /// </summary>
        /// <param name="messageParameters">Message parameters</param>
        /// <returns>OptimaMessage after applying parameters</returns>
        public OptimaMessage Format(MessageParameterDictionary messageParameters)
        {
            // Same key-based assignment as the array overload, taken from an existing dictionary.
            foreach (MessageParameter parameter in messageParameters)
            {
                this[parameter.Key] = parameter.Value;
            }
            return this;
        }

        /// <summary>
        /// Parse key=value strings
        /// </summary>
        /// <param name="parameterString">Parameters in the form %Name%=Value</param>
        /// <returns>OptimaMessage</returns>
        public OptimaMessage Format(string parameterString)
        {
            // Match is not anchored, so any text before the first %Name%= is skipped.
            var match = parameterRegex.Match(parameterString);
            if (match.Success)
            {
                // Because the Parameter group repeats, each pair leaves one capture at the same
                // position in all three groups; '%A%=50% off%B%=x' yields A='50% off' and B='x'.
                var cnt = match.Groups["Parameter"].Captures.Count;
                MessageParameter[] pars = new MessageParameter[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    pars[i] = new MessageParameter(match.Groups["ParameterName"].Captures[i].Value,
                        match.Groups["ParameterValue"].Captures[i].Value);
                }
                Format(pars);
            }
            else
            {
                // Without the pair syntax, the whole string becomes one value. It goes to the
                // generic Parameters key when there are no parameters or that key is registered,
                // otherwise to the first parameter. With no parameters at all, the key check in
                // the indexer then drops it.
                if (this.ParametersCount == 0 ||
                    this.parameters.Contains(MessageParameters.Parameters.ToStringKey()))
                {
                    Format(new MessageParameter(MessageParameters.Parameters, parameterString));
                }
                else
                    Format(new MessageParameter(parameters.First().Key, parameterString));
            }

            return this;
        }

        /// <summary>Wymusza aby message komunikat zwracany w przypadku wywolania dla danego obiektu do opakowania w sposob defaultowy komunikatu o bledzie zewnetrznym wywolania</summary>
        /// <param name="forcedMessageString">Zbiorczy komunikat zwracany przez message do prezentacji</param>
        public void ForceMessageString(string forcedMessageString)
        {
            // When a text has a FailureDescription placeholder, the forced string becomes its
            // value and the surrounding text stays; otherwise it is stored to replace the whole
            // MessageText.
            if (this.parameters.Contains(MessageParameters.FailureDescription))
            {
                this.parameters[MessageParameters.FailureDescription] = forcedMessageString;
            }
            else
            {
                this.forceMessageString = forcedMessageString;
            }
        }

        /// <summary>
        /// Returns the resolved main text, forced string included; converting a null message throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator string(OptimaMessage message)
        {
            return message.MessageText;
        }

        /// <summary>
        /// Method clones the current instance
        /// </summary>
        /// <returns>OptimaMessage</returns>
        public OptimaMessage Clone()
        {
            return CloneHelper.Clone(this);
        }

        [Localizable(false)]
        public override string ToString()
        {
            // Builds lines for type, id and main text, then adds a labelled block for each
            // non-empty extra text in the order description, cause, solution, advanced.
            return String.Format("Typ: {0}{1}Id: {2}{1}Komunikat: {3}{1}{1}{4}{5}{6}{7}", this.Type, Environment.NewLine, this.MessageId, this.MessageText, this.GetToStringPart(this.Description, "Opis"), this.GetToStringPart(this.Cause, "Przyczyna"), this.GetToStringPart(this.Solution, "Remedium"), this.GetToStringPart(this.Advanced, "Zaawansowane"));
        }

        [Localizable(false)]
        private string GetToStringPart(string part, string name)
        {
            if (!String.IsNullOrEmpty(part))
            {
                // Produces the label with a colon, a newline, the text and a blank line; empty
                // parts are left out entirely.
                return String.Format("{0}: {1}{2}{1}{1}", name, Environment.NewLine, part);
            }
            return String.Empty;
        }


        public void AppendAdvanced(string appendedText)
        {
            // Null or empty input leaves both the message and AllowSendReport untouched.
            if (!String.IsNullOrEmpty(appendedText))
            {
                // Reads the resolved Advanced text and writes it back with the new text after a
                // blank line, with no separator when Advanced was empty. This clears
                // AdvancedResource, and earlier placeholders are now stored already substituted.
                this.Advanced = String.Format("{0}{1}{1}{2}", this.Advanced, String.IsNullOrEmpty(this.Advanced) ? String.Empty : Environment.NewLine, appendedText);
                this.AllowSendReport = true;
            }
        }

        /// <summary>
        /// Method returns value of message key
        /// </summary>
        /// <param name="resourceKey">Resource key</param>
        /// <returns>True Message</returns>
        public static string GetResource(string resourceKey)
        {
            // An empty key returns an empty string without a lookup; for a key missing from the
            // resources, ResourceManager.GetString returns null.
            if (!String.IsNullOrEmpty(resourceKey))
            {
                return resourceManager.GetString(resourceKey);
            }
            return String.Empty;
        }
    }
}
