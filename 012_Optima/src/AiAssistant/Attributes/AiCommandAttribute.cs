using System;
using Optima.Common.Logic.AiAssistant;

namespace AiAssistant.Attributes
{
	/// <summary>
	/// Zawiera atrybut odwołujący się do wartości rodzaju AiAssistantCommandType.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	class AiCommandAttribute : Attribute
	{
		private readonly AiAssistantCommandType _commandType;

		/// <summary>
		/// Inicjalizuje nową instancję klasy AiCommandAttribute.
		/// </summary>
		/// <param name="commandType">Typ polecenia Kontrolera AI</param>
		public AiCommandAttribute(AiAssistantCommandType commandType)
		{
			_commandType = commandType;
		}

		/// <summary>
		/// Typ polecenia Kontrolera AI
		/// </summary>
		public AiAssistantCommandType CommandType => _commandType;
	}
}
