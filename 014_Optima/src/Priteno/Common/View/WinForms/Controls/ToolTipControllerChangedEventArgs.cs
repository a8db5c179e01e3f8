/*
 * Event data for a tooltip controller swap, holding the previous and the new controller; both are
 * fixed at construction and handlers cannot change them.
 */
using System;
using DevExpress.Utils;

namespace Priteno.Common.View.WinForms.Controls
{
	public class ToolTipControllerChangedEventArgs: EventArgs
	{
    public ToolTipControllerChangedEventArgs( ToolTipController oldController,
		  ToolTipController newController)
		{
      m_oldController = oldController;
      m_newController = newController;
    }

    private readonly ToolTipController m_oldController;
    public ToolTipController OldController
    {
      get{ return m_oldController;}
    }

    private readonly ToolTipController m_newController;
    public ToolTipController NewController
    {
      get{ return m_newController;}
    }
	}
}
