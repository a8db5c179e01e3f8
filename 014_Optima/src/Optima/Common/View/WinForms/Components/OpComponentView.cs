/*
 * Non-visual component that attaches itself to the container control hosting it and relays that
 * container's view lifecycle as its own events. Setting ContainerControl, directly or through
 * Site, unhooks the previous container, captures its context and procedure id, and subscribes to
 * the parent view's Initialized, ViewClosing and ViewClosed events, the form's Shown event and the
 * container's Disposed event. The parent's Initialized runs Initialize, which only then subscribes
 * to the parent's Load. Disposing the container disposes this component, and disposing the
 * component clears ContainerControl to drop its subscriptions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View;
namespace Optima.Common.View.WinForms.Components;

[ToolboxItem(false)]
public class OpComponentView : Component, IView, IDisposable
{
	/// <summary>
	/// Keys into the inherited Events handler list, so each event keeps its handlers under its own
	/// key object instead of a delegate field.
	/// </summary>
	private static readonly object LoadEventKey;

	private static readonly object ViewClosingEventKey;

	private static readonly object ViewClosedEventKey;

	private static readonly object InitializedEventKey;

	private ContainerControl containerControl;

	private ViewContext context;

	private IView parentView;

	private ProcedureId procedureId;

	public event EventHandler Initialized
	{
		add
		{
			Events.AddHandler(InitializedEventKey, value);
		}
		remove
		{
			Events.RemoveHandler(InitializedEventKey, value);
		}
	}

	public event EventHandler Load
	{
		add
		{
			Events.AddHandler(LoadEventKey, value);
		}
		remove
		{
			Events.RemoveHandler(LoadEventKey, value);
		}
	}

	public event CancelEventHandler ViewClosing
	{
		add
		{
			Events.AddHandler(ViewClosingEventKey, value);
		}
		remove
		{
			Events.RemoveHandler(ViewClosingEventKey, value);
		}
	}

	public event EventHandler ViewClosed
	{
		add
		{
			Events.AddHandler(ViewClosedEventKey, value);
		}
		remove
		{
			Events.RemoveHandler(ViewClosedEventKey, value);
		}
	}

	[Browsable(false)]
	public ProcedureId ProcedureId => procedureId;

	bool IView.Visible => Parent?.Visible ?? false;

	/// <summary>
	/// Closing is passed to the parent view, so this needs a container that implements IView.
	/// </summary>
	public void Close()
	{
		Parent.Close();
	}

	public override ISite Site
	{
		get
		{
			return base.Site;
		}
		set
		{
			base.Site = value;
			// The container is looked up again from the designer host; when the site offers none,
			// the result is null and the previous container is detached.
			ContainerControl = ContainerControlFinder.GetContainerControl(value);
		}
	}

	[Browsable(false)]
	public virtual ContainerControl ContainerControl
	{
		get
		{
			return containerControl;
		}
		set
		{
			// Handlers are removed from the old container before it is replaced, so a component
			// moved between containers stops reacting to the previous one.
			if (containerControl != null)
			{
				if (parentView != null)
				{
					parentView.Initialized -= OnParentInitialized;
					parentView.ViewClosing -= OnParentViewClosing;
					parentView.ViewClosed -= OnParentViewClosed;
				}
				if (containerControl is Form form2)
				{
					form2.Shown -= OnContainerShown;
				}
				containerControl.Disposed -= Dispose;
			}
			containerControl = value;
			if (value is IContextable contextable)
			{
				context = contextable.Context;
			}
			if (value is IView)
			{
				parentView = value as IView;
				parentView.Initialized += OnParentInitialized;
				parentView.ViewClosing += OnParentViewClosing;
				parentView.ViewClosed += OnParentViewClosed;
			}
			if (value is IProceduralView)
			{
				procedureId = ((IProceduralView)value).ProcedureId;
			}
			if (value is Form form)
			{
				form.Shown += OnContainerShown;
			}
			if (value != null)
			{
				// The field already holds value here; the private Dispose(object, EventArgs)
				// overload makes disposing the container dispose this component.
				containerControl.Disposed += Dispose;
			}
		}
	}

	private void Dispose(object sender, EventArgs e)
	{
		Dispose();
	}

	private void OnContainerShown(object sender, EventArgs e)
	{
		OnShown();
	}

	private void OnParentInitialized(object sender, EventArgs e)
	{
		Initialize();
	}

	private void OnParentViewClosed(object sender, EventArgs e)
	{
		OnViewClosed();
	}

	private void OnParentViewClosing(object sender, CancelEventArgs e)
	{
		OnViewClosing(e);
	}

	protected virtual void OnLoad()
	{
		if (Events[LoadEventKey] is EventHandler eventHandler)
		{
			eventHandler(this, EventArgs.Empty);
		}
	}

	protected virtual void OnShown()
	{
	}

	protected virtual void Initialize()
	{
		// Load is subscribed here and not in the ContainerControl setter, so OnLoad runs only for
		// a parent that has raised Initialized first.
		parentView.Load += OnParentLoad;
		if (Events[InitializedEventKey] is EventHandler eventHandler)
		{
			eventHandler(this, EventArgs.Empty);
		}
	}

	protected virtual void OnViewClosed()
	{
		if (Events[ViewClosedEventKey] is EventHandler eventHandler)
		{
			eventHandler(this, EventArgs.Empty);
		}
	}

	protected virtual void OnViewClosing(CancelEventArgs e)
	{
		if (Events[ViewClosingEventKey] is CancelEventHandler cancelEventHandler)
		{
			cancelEventHandler(this, e);
		}
	}

	protected ViewContext Context => context;

	protected IView Parent => parentView;

	protected override void Dispose(bool disposing)
	{
		// Clearing ContainerControl runs the setter's unhook path, removing every handler this
		// component added to the container and parent view.
		ContainerControl = null;
		base.Dispose(disposing);
	}

	public OpComponentView()
	{
		procedureId = default(ProcedureId);
	}

	static OpComponentView()
	{
		LoadEventKey = new object();
		ViewClosingEventKey = new object();
		ViewClosedEventKey = new object();
		InitializedEventKey = new object();
	}

	private void OnParentLoad(object sender, EventArgs e)
	{
		OnLoad();
	}
}
