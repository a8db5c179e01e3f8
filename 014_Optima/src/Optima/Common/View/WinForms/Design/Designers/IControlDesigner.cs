/*
 * Lets a control designer be asked for a service by its type.
 */
using System;

namespace Optima.Common.View.WinForms.Design.Designers
{
	public interface IControlDesigner
	{
		object GetService(Type serviceType);
	}
}
