/*
 * Shows read-only details of the row selected in a list control, inside a layout docked to fill
 * the given parent. Callers register text fields and grids with AddField and AddList, each stored
 * under its name as a DetailInfo. On every ItemSelected event the handler clears all detail
 * controls, then, if the parent is visible, loads each detail's data on background tasks under a
 * splash overlay and writes the results back. A load counter throws away results from selections
 * that a newer selection has replaced. Dispose detaches the ItemSelected handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Layout;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Customization.ListDetails
{
	public class DetailsHandler : IDisposable
	{
		/// <summary>
		/// Control name to detail description; its keys drive both loading and display.
		/// </summary>
		private readonly IDictionary<string, DetailInfo> _detailColumnsControls;

		private readonly OpSplashScreenManager _splashScreenManager;

		private readonly Control _parentControl;
		private readonly IListControl _listControl;
		private readonly ICustomDetailsDataProvider _dataProvider;

		private readonly OpCustomDataLayoutControl _layout;

		/// <summary>
		/// Raised on each selection; a load applies its results only if the counter still matches.
		/// </summary>
		private int _loadVersion;
		/// <summary>
		/// Written on the UI thread and read by the background tasks in getFieldData.
		/// </summary>
		private volatile DataRow _currentRow;

		public DetailsHandler(ViewContext context, Control parentControl, IListControl listControl, ICustomDetailsDataProvider dataProvider)
		{
			if (context == null) throw new ArgumentNullException("context");
			if (parentControl == null) throw new ArgumentNullException("parentControl");
			if (listControl == null) throw new ArgumentNullException("listControl");
			if (dataProvider == null) throw new ArgumentNullException("dataProvider");

			_splashScreenManager = new OpSplashScreenManager(context);

			_detailColumnsControls = new Dictionary<string, DetailInfo>();

			_parentControl = parentControl;
			_listControl = listControl;
			_dataProvider = dataProvider;

			_layout = new OpCustomDataLayoutControl { Dock = DockStyle.Fill };

			parentControl.Controls.Add(_layout);

			listControl.ItemSelected += OnListItemSelected;
		}

		public void Dispose()
		{
			_listControl.ItemSelected -= OnListItemSelected;
		}

		public void AddField(string name, string label, string fieldName)
		{
			// The name is the dictionary key, so a repeated name makes Dictionary.Add throw.
			_dataProvider.AddField(fieldName);
			OpTextBox control = new OpTextBox { Name = name, ReadOnly = true };
			_detailColumnsControls.Add(name, new DetailInfo(control, DetailType.Field, fieldName));
			_layout.AddItem(label, control);
		}

		public void AddList(string name, string label)
		{
			OpListGrid gridControl = new OpListGrid
			{
				Name = name,
				MainView = new OpGridListView()
			};
			_detailColumnsControls.Add(name, new DetailInfo(gridControl, DetailType.List, null));

			var listItem = _layout.AddItem(label, gridControl);
			listItem.TextLocation = DevExpress.Utils.Locations.Left;
			listItem.TextVisible = true;
		}

		private void setColumnData(string name, object data)
		{
			DetailInfo controlType = _detailColumnsControls[name];
			assignDataToControl(controlType, data);
		}

		private static void assignDataToControl(DetailInfo controlType, object data)
		{
			switch (controlType.Type)
			{
				case DetailType.Field:
					// Data must be a string or null, matching what getFieldData returns.
					controlType.Control.Text = (string)data;
					break;
				case DetailType.List:
					setGridData((GridControl)controlType.Control, data);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private static void setGridData(GridControl grid, object data)
		{
			var view = (GridView)grid.MainView;
			grid.DataSource = data;
			view.PopulateColumns();
			view.BestFitColumns();
		}

		/// <summary>
		/// Passing null blanks text boxes and unbinds grids.
		/// </summary>
		private void clearDetaiLData()
		{
			foreach (var detail in _detailColumnsControls.Values)
			{
				assignDataToControl(detail, null);
			}
		}

		private async void OnListItemSelected(object sender, EventArgs e)
		{
			try
			{
				await fillDataAsync();
			}
			catch (Exception ex)
			{
				// Loader errors go to the application's thread-exception handler instead of
				// escaping the async void handler.
				Application.OnThreadException(ex);
			}
		}

		private async Task fillDataAsync()
		{
			// Clearing comes first so stale values never stay visible, even when nothing is
			// loaded.
			clearDetaiLData();
			int version = ++_loadVersion;
			// With a hidden parent the details stay cleared and no data is fetched.
			if (_parentControl.Visible)
			{
				var splash = _splashScreenManager.ShowOverlayForm(_parentControl);
				try
				{
					// CurrentItem must be a DataRow here, or the cast throws.
					_currentRow = (DataRow)_listControl.CurrentItem;

					var cbag = new ConcurrentDictionary<string, object>();
					var tasks = new List<Task>();
					foreach (string key in _detailColumnsControls.Keys)
					{
						// Each task writes its own key into a concurrent dictionary, since the
						// tasks run in parallel; key is a fresh variable per iteration, so each
						// lambda sees its own name.
						tasks.Add(Task.Run(() => cbag[key] = getControlData(key)));
					}

					await Task.WhenAll(tasks);

					// A later selection started while these tasks ran has raised the counter, so
					// these older results are dropped rather than overwriting newer ones.
					if (version != _loadVersion)
					{
						return;
					}

					// Results are written to the controls here after the await, not inside the
					// background tasks.
					foreach (var kvp in cbag)
					{
						setColumnData(kvp.Key, kvp.Value);
					}
				}
				finally
				{
					// The overlay closes on every exit, including the stale-version return and
					// failures.
					splash.Close();
				}
			}
		}

		private object getControlData(string name)
		{
			DetailInfo controlType = _detailColumnsControls[name];
			switch (controlType.Type)
			{
				case DetailType.Field:
					return getFieldData(controlType.FieldName);
				case DetailType.List:
					return getListData();
				default:
					throw new ArgumentOutOfRangeException();
			}
		}


		private string getFieldData(string fieldName)
		{
			DataRow row = _currentRow;
			// A DBNull value passes this null check and becomes an empty string.
			return row[fieldName] != null ? row[fieldName].ToString() : null;
		}

		private object getListData()
		{
			return null;
		}
	}
}
