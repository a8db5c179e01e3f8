/*
 * Combines its own dirty flag, set by MakeDirty, with a list of inner change trackers into one
 * IChangeTracker. Edit and reset calls are passed on to every inner tracker. The tracker counts as
 * dirty when its own flag or any inner tracker is dirty. Session views are wrapped in a nested
 * tracker that keeps a view's dirty state after the view closes or is saved.
 */
namespace Optima.Common.View.WinForms {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class CompositeChangeTracker : IChangeTracker {

		private readonly List<IChangeTracker> innerTrackers;
		private bool isDirty;
		private bool enabled;

		public CompositeChangeTracker() {
			this.innerTrackers = new List<IChangeTracker>();
			this.isDirty = false;
			this.enabled = true;
		}

		#region IChangeTracker Members

		public bool IsDirty {
			get {
				if (this.enabled) {
					this.ReloadInnerTrackers();
				} else {
					return false;
				}
				return this.isDirty ||
					this.innerTrackers
						.Any(t => t.IsDirty);
			}
		}

		private void ReloadInnerTrackers() {
		}

		/// <summary>
		/// Works like IsDirty but ignores trackers that wrap session views, so only the own flag
		/// and directly added trackers count.
		/// </summary>
		public bool IsCurrentDirty {
			get {
				if (!this.enabled) {
					return false;
				}

				return this.isDirty || 
					this.innerTrackers
						.Any(t => t.IsDirty && !(t is SessionViewChangeTracker));
            }
		}

		public void Reset() {
			this.Reset(true);
		}

		/// <summary>
		/// With resetInner false, only the flag set by MakeDirty is cleared and the inner trackers
		/// keep their state.
		/// </summary>
		public void Reset(bool resetInner) {
			this.isDirty = false;
			if (resetInner) {
				this.ResetTrackers();
			}
		}

		internal void ResetTrackers() {
			this.innerTrackers
				.ForEach(t => t.Reset());
		}

		public void EndEdit() {
			this.innerTrackers
				.ForEach(t => t.EndEdit());
		}

		public void CancelEdit() {
			this.innerTrackers
				.ForEach(t => t.CancelEdit());
		}

		bool IChangeTracker.TrackChangesOnList {
			get {
				return true;
			}
		}

		#endregion

		/// <summary>
		/// While this is false, IsDirty and IsCurrentDirty report false without consulting any
		/// tracker, but the stored flags are kept.
		/// </summary>
		public bool Enabled {
			get {
				return this.enabled;
			}
			set {
				this.enabled = value;
			}
		}

		public void MakeDirty() {
			this.isDirty = true;
		}

		internal void AddTracker(IChangeTracker tracker) {
			this.innerTrackers
				.Add(tracker);
		}

		/// <summary>
		/// The view is skipped if a wrapper still holds it. A wrapper whose view has closed holds
		/// null, so the same view added again after closing gets a second wrapper.
		/// </summary>
		internal void AddSessionView(IChangeableSessionView view) {
			if (!this.innerTrackers.Any(t => (t is SessionViewChangeTracker) && ((SessionViewChangeTracker)t).GetSessionView() == view)) {
				this.innerTrackers
					.Add(new SessionViewChangeTracker(view));
            }
        }

        private class SessionViewChangeTracker : IChangeTracker {
			private IChangeableSessionView sessionView;
			private ISavableView savableView;
            /// <summary>
            /// Records dirtiness seen on close or save, so IsDirty stays true after the view is
            /// gone, until Reset clears it.
            /// </summary>
            private bool wasDirty;

			internal SessionViewChangeTracker(IChangeableSessionView view) {
				this.sessionView = view;
				savableView = view as ISavableView;
				((IView)view).ViewClosed += this.OnViewClosed;
				if (savableView != null) {
                    savableView.Saved += OnSaved;
                }
            }

			/// <summary>
			/// Stores the view's last dirty state first, then detaches both handlers and drops the
			/// view reference.
			/// </summary>
			private void OnViewClosed(object sender, EventArgs e) {
				this.wasDirty |= this.sessionView.IsDirty;
				((IView)this.sessionView).ViewClosed -= this.OnViewClosed;
				this.sessionView = null;
				if (savableView != null) {
					savableView.Saved -= OnSaved;
					savableView = null;
				}
			}

			private void OnSaved(object sender, SavedEventArgs e) {
				wasDirty |= ((IChangeableSessionView)sessionView).IsDirty;
			}

			public bool IsDirty {
				get {
					return this.wasDirty || (this.sessionView != null &&
						this.sessionView.IsDirty);
				}
			}

			public void Reset() {
				this.wasDirty = false;
				if (this.sessionView != null) {
					this.sessionView.Reset();
				}
			}

			public void EndEdit() {
			}

			public void CancelEdit() {
			}

			public bool TrackChangesOnList {
				get { return false; }
			}

			internal IChangeableSessionView GetSessionView() {
				return this.sessionView;
			}
        }
	}
}
