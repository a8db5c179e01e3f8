using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Messages;

namespace Optima.Common.Logic
{
	/// <summary>
	/// Chcecks and shows messages exceptions.
	/// </summary>
	public class MessageExceptionHelper
	{
		private readonly IMessageShower _messageShower;

		/// <summary>
		/// Creates <see cref="MessageExceptionHelper"/> class instance.
		/// </summary>
		/// <param name="messageShower">Message shower.</param>
		public MessageExceptionHelper(IMessageShower messageShower)
		{
			_messageShower = messageShower;
		}

		/// <summary>
		/// Wykonuje akcje i sprawdza czy zostal rzucony wyjatek OptimaMessageException.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <returns><c>true</c>, jesli akcja nie rzucila wyjatku.</returns>
		public bool Try(Action action)
		{
			try
			{
				action();
				return true;
			}
			catch (TargetInvocationException ex)
			{
				// Reflection wraps the real exception. It is unwrapped so that a message exception
				// or COM error thrown through Invoke is shown instead of failing.
				Exception exceptionToShow = GetExceptionToShow(ex);
				if (exceptionToShow is OptimaMessageException)
				{
					_messageShower.ShowMessage((OptimaMessageException)exceptionToShow);
				}
				else if (exceptionToShow is COMException)
				{
					_messageShower.ShowMessage((COMException)exceptionToShow);
				}
				else
				{
					// Any other inner exception is rethrown with the original wrapper.
					throw;
				}
			}
			catch (OptimaMessageException ex)
			{
				_messageShower.ShowMessage(ex);
			}
			catch (COMException ex)
			{
				_messageShower.ShowMessage(ex);
			}
			return false;
		}

		/// <summary>
		/// Gets the exception to show.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns>Exception to show.</returns>
		public static Exception GetExceptionToShow(Exception exception)
		{
			if (exception != null && exception.InnerException != null)
			{
				// Any exception whose inner exception is a message exception is unwrapped one
				// level. Other wrappers are returned unchanged.
				if (exception is TargetInvocationException || exception.InnerException is OptimaMessageException)
				{
					return exception.InnerException;
				}
			}
			return exception;
		}
	}
}
