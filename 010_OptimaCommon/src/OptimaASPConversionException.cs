/*
 * Application exception that carries only a message and adds no members of its own.
 */
using System;

namespace Optima.Common
{
	public class OptimaASPConversionException : ApplicationException
	{
		public OptimaASPConversionException(string message) : base(message)
		{
		}
	}
}
