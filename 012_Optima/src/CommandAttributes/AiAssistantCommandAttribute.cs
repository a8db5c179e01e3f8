/*
 * Tags a command class with the assistant command type it handles. AiAssistantCommandHandler reads
 * the tag during discovery to map each type to a class. A class can carry only one tag, and
 * subclasses do not inherit it.
 */
using Optima.Common.Logic.AiAssistant;
using System;


namespace CommandAttributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    class AiAssistantCommandAttribute : Attribute
    {
        private readonly AiAssistantCommandType operationType;

        public AiAssistantCommandAttribute(AiAssistantCommandType operationType)
        {
            this.operationType = operationType;
        }

        public AiAssistantCommandType CommandType { get { return operationType; } }
    }
}
