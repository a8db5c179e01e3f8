/*
 * A DevExpress repository item that drives an OpProgressBar from an attached IProgress source. The
 * static constructor registers the editor type before the class is first used. Attatch subscribes
 * to the source's End, PositionChanged and DefinitionChanged events, and each event flows into
 * ChangeDefinition or ChangePosition. Those copy Min/Max/Step, Visible and Position onto the item
 * and its OwnerEdit, using Invoke when the caller is not on the control's thread. The progress
 * field is shared state guarded by progressLock, and End clears it so that later events are
 * ignored.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic.Log;

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// <see cref="RepositoryItem"/> dla <see cref="OpProgressBar"/>.
	/// </summary>
	[UserRepositoryItem(nameof(Register))]
	public class OpProgressBarRepositoryItem : RepositoryItemProgressBar, IGridColumnRepositoryItem
	{
		/// <summary>
		/// In the shown code these locks are taken in the order definitionLock, refreshLock,
		/// progressLock and never in reverse. refreshLock serializes position writes,
		/// definitionLock serializes definition updates, and progressLock guards the progress
		/// field.
		/// </summary>
		private static readonly object refreshLock = new object();
		private static readonly object definitionLock = new object();
		private static readonly object progressLock = new object();

		private readonly ErrorTextHelper errorTextHelper;
		/// <summary>
		/// Only stored and returned through the explicit IGridColumnRepositoryItem property at the
		/// end of the class.
		/// </summary>
		private IBestFittableGridColumn columnForBestFit;
		/// <summary>
		/// The currently attached source; null before Attatch, after Attatch(null), or after the
		/// source raises End.
		/// </summary>
		private IProgress progress;

		static OpProgressBarRepositoryItem()
		{
			// Runs once per AppDomain, before the first instance is created or any static member
			// is accessed.
			Register();
		}

		/// <summary>
		/// Nowa instancja <see cref="OpProgressBarRepositoryItem"/>.
		/// </summary>
		public OpProgressBarRepositoryItem()
		{
			this.progress = null;
			this.columnForBestFit = null;
			this.errorTextHelper = new ErrorTextHelper(this);
		}
		/// <summary>
		/// Metoda rejestrująca ten typ <see cref="OpProgressBar"/> dla <see cref="EditorRegistrationInfo.Default"/> .
		/// </summary>
		public static void Register()
		{
			// Maps the editor name to the OpProgressBar control and this repository item, with the
			// stock ProgressBarViewInfo, painter and accessibility types.
			EditorRegistrationInfo.Default.Editors.Add(
				new EditorClassInfo(
					nameof(OpProgressBar),
					typeof(OpProgressBar),
					typeof(OpProgressBarRepositoryItem),
					typeof(DevExpress.XtraEditors.ViewInfo.ProgressBarViewInfo),
					new ProgressBarPainter(),
					true,
					EditImageIndexes.ProgressBar,
					typeof(DevExpress.Accessibility.ProgressBarAccessible)));
		}
		/// <summary>
		/// Przeładowana wartość z nazwą edytora używanego w LayoutControlu i innych miejscach.
		/// </summary>
		public override string EditorTypeName { get { return nameof(OpProgressBar); } }
		/// <summary>
		/// Metoda powoduje połączenie go z interfejsem <see cref="IProgress"/>. Tylko jeden <see cref="IProgress"/> może być połączony w jednym czasie. 
		/// Ostatnie wywołanie tej metody decyduje, który <see cref="IProgress"/> będzie używany.
		/// </summary>
		/// <param name="progress">Podłączany <see cref="IProgress"/></param>
		public void Attatch(IProgress progress)
		{
			// Old handlers are removed before the field is replaced, so the previous source no
			// longer updates this item. Attaching the same instance again removes and re-adds its
			// handlers, so it stays subscribed exactly once. Passing null only detaches.
			lock (progressLock)
			{
				if (this.progress != null)
				{
					this.progress.End -= Progress_End;
					this.progress.PositionChanged -= Progress_PositionChanged;
					this.progress.DefinitionChanged -= Progress_DefinitionChanged;
				}
				this.progress = progress;
				if (this.progress != null)
				{
					this.progress.End += Progress_End;
					this.progress.PositionChanged += Progress_PositionChanged;
					this.progress.DefinitionChanged += Progress_DefinitionChanged;
				}
			}
			// Called outside the lock so the control shows the new source's range, visibility and
			// position at once rather than waiting for its first event. With null, Minimum,
			// Maximum and Step keep their old values.
			ChangeDefinition();
		}

		private void Progress_PositionChanged(object sender, EventArgs e)
		{
			ChangePosition();
		}
		private void ChangePosition()
		{
			// The position is applied before DoEvents is read, so any pumped repaint shows the new
			// value.
			RefreshProgress();
			bool doEvents = false;
			lock (progressLock)
			{
				if (progress != null)
				{
					doEvents = progress.DoEvents;
				}
			}
			// Pumping the message queue lets the bar repaint while a long operation reports
			// progress from the UI thread itself.
			if (doEvents)
			{
				Application.DoEvents();
			}
		}
		private void RefreshProgress()
		{
			// Does nothing without a source or an owning control. Invoke is synchronous, so a
			// worker thread waits here until the UI thread has written Position.
			if ((progress != null) && (OwnerEdit != null))
			{
				if (OwnerEdit.InvokeRequired)
				{
					OwnerEdit.Invoke(new Action(CheckOwnerEditPosition));
				}
				else
				{
					CheckOwnerEditPosition();
				}
			}
		}
		private void CheckOwnerEditPosition()
		{
			lock (refreshLock)
			{
				lock (progressLock)
				{
					if (progress != null)
					{
						// Re-checked under the lock because Progress_End may clear the field
						// between the outer check and this call.
						OwnerEdit.Position = progress.Position;
					}
				}
			}
		}

		private void Progress_End(object sender, EventArgs e)
		{
			// Detaches completely, so the control keeps its last values and later events from the
			// same source have no effect.
			lock (progressLock)
			{
				if (this.progress != null)
				{
					this.progress.End -= Progress_End;
					this.progress.PositionChanged -= Progress_PositionChanged;
					this.progress.DefinitionChanged -= Progress_DefinitionChanged;
					this.progress = null;
				}
			}
		}
		private void Progress_DefinitionChanged(object sender, EventArgs e)
		{
			ChangeDefinition();
		}
		private void ChangeDefinition()
		{
			// Unlike RefreshProgress, this runs even with no OwnerEdit, because Minimum, Maximum
			// and Step belong to the item itself.
			if ((OwnerEdit != null) && OwnerEdit.InvokeRequired)
			{
				OwnerEdit.Invoke(new Action(CheckOwnerEditDefinition));
			}
			else
			{
				CheckOwnerEditDefinition();
			}
		}
		private void CheckOwnerEditDefinition()
		{
			lock (definitionLock)
			{
				lock (progressLock)
				{
					if (progress != null)
					{
						Minimum = progress.Min;
						Maximum = progress.Max;
						Step = progress.Step;
					}
				}
				// Visibility is applied first. The position is then written twice, once by
				// RefreshProgress and again inside ChangePosition, which may also pump messages.
				CheckOwnerEditVisibility();
				RefreshProgress();
				ChangePosition();
			}
		}
		private void CheckOwnerEditVisibility()
		{
			if ((progress != null) && (OwnerEdit != null))
			{
				if (OwnerEdit.InvokeRequired)
				{
					OwnerEdit.Invoke(new Action(CheckOwnerEditVisible));
				}
				else
				{
					CheckOwnerEditVisible();
				}
			}
		}
		private void CheckOwnerEditVisible()
		{
			lock (progressLock)
			{
				if (progress != null)
				{
					OwnerEdit.Visible = progress.Visible;
				}
			}
		}

		/// <summary>
		/// When the item is bound to a new control, the current visibility and position are pushed
		/// to it, and the error text helper re-attaches to the new owner.
		/// </summary>
		protected override void OnOwnerEditChanged()
		{
			base.OnOwnerEditChanged();
			CheckOwnerEditVisibility();
			RefreshProgress();
			errorTextHelper.Retatch();
		}

		IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit { get => columnForBestFit; set => columnForBestFit = value; }
	}
}
