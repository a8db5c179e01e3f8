/*
 * Edits per-operator customization settings of one view in two modes. In window mode, controls
 * selected on a design-mode copy of the view fill a master grid of operators and a detail grid of
 * list columns. In ribbon mode, nodes chosen in a tree built from the original ribbon fill the
 * visible and available cells. Cell edits write straight into the shared _additionalSettings
 * dictionaries and enforce rules between hidden, unavailable, required and tabulator values. On an
 * OK close, default-valued entries are stripped and entries that depend on hidden or unavailable
 * keys are dropped. Helpers share scratch fields such as _newSettings, so their calls must not
 * interleave.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Messages;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.AdditionalStorage;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Sublists;
using Optima.Common.View.WinForms.ViewResources;
using ColumnVisibilitySync;
using yGdqDiaP6vOrM3QBSdG8;

using OpFlowLayoutPanel = Priteno.Common.View.WinForms.Controls.OpFlowLayoutPanel;
namespace Optima.Common.View.WinForms.Settings.Customization
{
	[Procedure(ProcedureId.AdditionalSettDesignView), View(ViewId.AdditionalSettingsDesignView)]
	public class AdditionalSettDesignView : BaseDesignView
	{
		#region Private fields

		/// <summary>
		/// Answers editability and collective values for selected controls against the settings
		/// dictionaries.
		/// </summary>
		private readonly CustomizationSettingsManager _settingsManager = new CustomizationSettingsManager();
		/// <summary>
		/// Settings keyed by operator id, received from the caller; cell edits, imports and resets
		/// all write into these objects in place.
		/// </summary>
		private readonly Dictionary<int, AdditionalSettings> _additionalSettings;
		/// <summary>
		/// Operator whose settings CurrentSettings returns; Initialize sets it to the logged-in
		/// operator, whose defaults and global settings are then used.
		/// </summary>
		private int _currentOperatorID;

		private Dictionary<string, string> _originalSettings;
		private Dictionary<string, string> _newSettings = new Dictionary<string, string>();
		private readonly List<string> _controlsName = new List<string>();
		private string _defaultValue;

		private readonly BasicEditPresenter<IEditView> _basePresenter;

		/// <summary>
		/// Memo text captured when the tooltip editor gains focus, compared on leave to decide
		/// whether to mark the form dirty.
		/// </summary>
		private string _toolTip;

		/// <summary>
		/// Column items for each registered list, keyed by the list's customization name;
		/// RegisterListInfo fills it and the user-column methods add and remove items.
		/// </summary>
		private readonly Dictionary<string, List<ColumnViewItem>> _listInfo = new Dictionary<string, List<ColumnViewItem>>();

		/// <summary>
		/// Identyfikatory operatorów, dla których kostomizacja została zresetowana
		/// </summary>
		private readonly List<int> _resetedOperatorsIds = new List<int>();

		/// <summary>
		/// Per operator, list name to that operator's column items; computed once by the layout
		/// synchronizer and read by RefreshColumnDetails and the user-column methods. Stays null
		/// outside a common view.
		/// </summary>
		private Dictionary<int, Dictionary<string, List<ColumnViewItem>>> _operatorListInfos;

		/// <summary>
		/// Detail table of list columns, master table of operators for window mode, and operator
		/// table for ribbon mode; _gridOperators is bound to one of the last two at a time.
		/// </summary>
		private DataTable _dtCommonFormDetail;
		private DataTable _dtCommonForm;
		private DataTable _dtRibbonItems;

		/// <summary>
		/// Created only in a common view; RegisterListInfo and the reset and import paths call into
		/// it.
		/// </summary>
		private LayoutSynchronizer _settingsLinker;

		/// <summary>
		/// True while window mode is shown; starts as isCommonView and flips when the ribbon group
		/// is collapsed or expanded, choosing which cell rules and selectors apply.
		/// </summary>
		private bool _commonSettings = false;

		/// <summary>
		/// Width factor from the last ScaleControl call, used in OnLoad to scale the left panel
		/// minimum.
		/// </summary>
		private float _proportionPercentMultiplier;

		/// <summary>
		/// Holds the converted picture of the original ribbon that is shown in window mode.
		/// </summary>
		private readonly OpPanel _flpRibbonTree = new OpPanel();
		/// <summary>
		/// Set once a ribbon tree has been built; ribbon grid refreshes are skipped without it.
		/// </summary>
		private bool _ribbonFound = false;

		/// <summary>
		/// Space-separated image keys and their count; keys met while adding tree nodes are
		/// appended and get the next index.
		/// </summary>
		private int _imagesCount;
		private StringBuilder _imagesCollection;

		/// <summary>
		/// Master row focused when a detail cell began changing; a fallback when no row is focused
		/// at apply time.
		/// </summary>
		private DataRow _focusedRowBeforeClick;

		/// <summary>
		/// Null until ApplyContextId runs; multi-list views cannot resolve a list control without
		/// it.
		/// </summary>
		private int? _availableContextId = null; //odpowiada za id kontekstu formularza

		//_providers przechowuje wszystkie wykorzystane przez zarządcę wyrażenia kolumn własnych
		private readonly Dictionary<ICustomizableListDataProvider, IEnumerable<CustomColumnExpression>> _providers =
			new Dictionary<ICustomizableListDataProvider, IEnumerable<CustomColumnExpression>>();

		/// <summary>
		/// Join expression of each provider, captured together with _providers and restored on
		/// cancel.
		/// </summary>
		private readonly Dictionary<ICustomizableListDataProvider, string> _providerJoinExpressions =
			new Dictionary<ICustomizableListDataProvider, string>();

		#endregion

		#region Controls

		private OpButton _btnCommonReset;
		private OpGroup _uxToolTipGroup;
		private OpTextArea _uxMemoToolTip;
		private OpGroup _tabs;
		/// <summary>
		/// Bound to _dtCommonForm in window mode or _dtRibbonItems in ribbon mode; GetDataSource
		/// reads whichever is current.
		/// </summary>
		private OpListGrid _gridOperators;
		private OpGridListView _gridViewMain;
		private OpGridColumn _columnOperator;
		private OpGridColumn _columnVisible;
		private OpCheckBoxRepositoryItem _chkVisible;
		private OpGridColumn _columnAvailable;
		private OpCheckBoxRepositoryItem _chkAvailable;
		private OpGridColumn _columnRequired;
		private OpCheckBoxRepositoryItem _chkRequired;
		private OpButton _btnCommonImport;
		private OpButton _btnCommonExport;
		private OpGridColumn _columnColumnChoice;
		private OpCheckBoxRepositoryItem _chkColumnChoice;
		private OpGridListView _gridViewDetail;
		private OpGridColumn _columnDetailCaption;
		private OpGridColumn _columnDetailLp;
		private OpGridColumn _columnDetailVisible;
		private OpGridColumn _columnDetailAllowShow;
		private OpGridColumn _columnDetailRequired;
		private OpCheckBoxRepositoryItem _chkDetailVisible;
		private OpCheckBoxRepositoryItem _chkDetailAllowShow;
		private OpCheckBoxRepositoryItem _chkDetailRequired;
		private OpSplitContainerControl splitContainerControl1;
		private OpFlowLayoutPanel flowLayoutPanel1;
		private OpAdvancedAnchorer _anchorer;
		private IContainer components;
		private OpGridColumn _columnDetailViewId;
		private OpAccordionContainer _accordionControl;
		private OpGroup groupRibbon;
		private OpGroup groupWindow;
		private OpScrollableControl scrollableGroupWindowSettings;
		/// <summary>
		/// Each node's Tag holds its ViewSettingDescriptor, whose Name is the settings key.
		/// </summary>
		private OpTreeList _treeRibbon;
		private OpScrollableControl _scrollableControlRibbonTree;
		private OpSublistManager _sublistManager;
		private OpTreeListColumn _treeColumnDescription;
		private OpImageListFromGlobalResource _globalImagesCollection;
		private OpGridColumn _columnTabulator;
		private OpCheckBoxRepositoryItem _chkTabulator;
		private OpGridColumn _columnListCustomizationAvailability;
		private OpButton _uxCustomizeListButton;
		private OpCheckBoxRepositoryItem _chkListCustomizationAvailability;

		#endregion

		/// <summary>
		/// Save and cancel buttons are moved into _tabs so AdjustTabSize can place them on the same
		/// row as the other buttons.
		/// </summary>
		public AdditionalSettDesignView(ICustomizableCommonView originalCustomizableCommonView,
			ViewContext context,
			Dictionary<int, AdditionalSettings> settings)
			: base(originalCustomizableCommonView, context)
		{
			InitializeComponent();
			_additionalSettings = settings;
			_tabs.Controls.Add(uxSaveButton);
			_tabs.Controls.Add(uxCancelButton);
			_basePresenter = new BasicEditPresenter<IEditView>(this);
			AttachPresenter(_basePresenter);
			// A common view therefore opens in window mode.
			_commonSettings = isCommonView;
		}

		/// <summary>
		/// Only builds the controls; _additionalSettings stays null, so CurrentSettings and
		/// Initialize cannot be used after this constructor.
		/// </summary>
		public AdditionalSettDesignView()
		{
			InitializeComponent();
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AdditionalSettings CurrentSettings
		{
			// Throws if the dictionary has no entry for _currentOperatorID, which is 0 until
			// Initialize assigns the logged-in operator.
			get { return _additionalSettings[_currentOperatorID]; }
		}

		/// <summary>
		/// Order matters: loaded settings are normalized first, CreateDataSource reads
		/// CurrentSettings so the operator id is set just before it, and InitSize runs last because
		/// it measures the design-mode view and groups laid out by the earlier steps.
		/// </summary>
		public override void Initialize()
		{
			// Every operator's loaded values are normalized: hidden keys force ribbon availability
			// to "0", and in a common view hidden or unavailable keys also force requirement and
			// tabulator to "0".
			foreach (var adSetting in _additionalSettings.Values)
			{
				if (isCommonView)
				{
					CheckSettInOptComm(adSetting.Availability.Settings, adSetting.Visibility.Settings, adSetting.Requirement.Settings,
						adSetting.Tabulator.Settings);
				}
				CheckSettInOptCommRibbon(adSetting.RibbonItemAvailability.Settings, adSetting.RibbonItemVisibility.Settings);
			}

			// Every checkbox editor stores the strings "0", "1" and "2" (grayed), the same strings
			// the settings dictionaries hold.
			SetSettingsInfoOperatorGrid(_chkVisible);
			SetSettingsInfoOperatorGrid(_chkAvailable);
			SetSettingsInfoOperatorGrid(_chkRequired);
			SetSettingsInfoOperatorGrid(_chkColumnChoice);
			SetSettingsInfoOperatorGrid(_chkDetailVisible);
			SetSettingsInfoOperatorGrid(_chkDetailAllowShow);
			SetSettingsInfoOperatorGrid(_chkDetailRequired);
			SetSettingsInfoOperatorGrid(_chkTabulator);
			SetSettingsInfoOperatorGrid(_chkListCustomizationAvailability);

			Text = viewCaption + " - " + DesignViewResources.FormText;

			_currentOperatorID = OptimaContext.Instance.OptimaAccess.LoginInfo.OperatorID;
			_gridOperators.DataSource = CreateDataSource();
			_gridOperators.ForceInitialize();

			if (isCommonView)
			{
				// Created before design mode is entered; RegisterListInfo calls AddColumnChoice on
				// it, so it must not be null when lists register. ComputeOperatorColumnViews then
				// reads _listInfo.
				_settingsLinker = new LayoutSynchronizer(((IIdentifiedView)originalCustomizableView).ViewId, _currentOperatorID,
					Context.ViewManager.ViewSettingsRepository, Context.ViewManager.AdditionalSettingsRepository);
				MoveViewIntoDesignMode();
				_operatorListInfos = _settingsLinker.ComputeOperatorColumnViews(_additionalSettings, _listInfo);

				// Existing user columns are registered with empty change lists, so
				// AddColumnSettingValue only fills entries an operator lacks and keeps every
				// stored value.
				var listControl = GetProviderListeners();
				if (listControl != null)
				{
					var listCustomization = _additionalSettings[_currentOperatorID].ListCustomization;
					var info = listCustomization.GetListCustomizationInfo((int)((IProceduralView)originalCustomizableView).ProcedureId,
						_availableContextId, string.Empty);
					RegisterUserColumns(listControl.CustomizationName, listControl.MainViewName, listControl.MainViewId, info.ColumnsInfo,
						new UserColumnInfo[0], new UserColumnInfo[0]);
				}
			}

			InitResetButton();
			base.Initialize();
			InitCustomRibbon();
			InitSize();
		}

		/// <summary>
		/// Each Set* call fills one master column from the selected controls; the detail rows are
		/// rebuilt afterwards and focus is moved last.
		/// </summary>
		protected override void ApplySelection()
		{
			SetVisibilitySettings();
			SetAvailabilitySettings();
			SetRequirementSettings();
			SetColumnChoice();
			SetTabulator();
			SetListCustomizationAvailability();
			SetToolTip();
			RefreshColumnDetails();
			SetActiveControl();
		}

		protected override bool IsEditable(Control original)
		{
			return _settingsManager.IsEditable(original.NameForCustomization(), _additionalSettings);
		}

		protected override bool CanClone(Control control)
		{
			// The ribbon is not cloned onto the design surface; its items are edited through the
			// ribbon tree.
			return base.CanClone(control) && !(control is OpRibbon);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			SetActiveControl();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			// Only an OK close writes back; OnSave sets DialogResult.OK once the visible-column
			// check passes.
			if (DialogResult == DialogResult.OK)
			{
				AdditionalSettings setting;
				if (isCommonView)
				{
					// Window-mode values: availability and visibility lose default-valued entries,
					// then FillTreeSettings removes availability, requirement and tabulator keys
					// made irrelevant by a hidden or unavailable key.
					foreach (var operatorSetting in _additionalSettings.Values)
					{
						FillNewSettings(operatorSetting.Availability);
						FillNewSettings(operatorSetting.Visibility);

						FillTreeSettings(operatorSetting.Availability.Settings, operatorSetting.Visibility.Settings,
							operatorSetting.Requirement.Settings, operatorSetting.Tabulator.Settings);
					}

					// Operators reset in this session lose all column visibility entries, unless a
					// later detail edit took them off the list.
					foreach (int operatorID in _resetedOperatorsIds)
					{
						if (_additionalSettings.ContainsKey(operatorID))
						{
							_additionalSettings[operatorID].ColumnVisibility.Settings.Clear();
						}
					}
				}

				// Ribbon settings of every operator, in both modes, are rebuilt from the tree
				// walk, and availability keys of hidden items are dropped.
				foreach (int operatorID in _additionalSettings.Keys)
				{
					setting = _additionalSettings[operatorID];
					NewSettings(setting.RibbonItemAvailability);
					NewSettings(setting.RibbonItemVisibility);
					FillRibbonSettings(setting.RibbonItemAvailability.Settings, setting.RibbonItemVisibility.Settings);
				}
			}
			// Removes the handler added by MoveGroupsAway; removing a handler that was never added
			// has no effect.
			_flpRibbonTree.Click -= ResetFocusInTreeOn_flpRibbonTree_Click;
		}

		/// <summary>
		/// Replaces setting.Settings with a new dictionary holding only its non-default entries,
		/// gathered by the ribbon tree walk plus ApplyDefaultSettings. Example: default "1" and
		/// {a:"1", b:"0"} becomes {b:"0"}.
		/// </summary>
		private void NewSettings(ICustomizationSettings setting)
		{
			CollectModifiedTreeSettings(setting);

			setting.Settings = _newSettings;
		}

		public override void LoadViewSettings(IViewSettings viewSettings)
		{
			AutoPersistSettings = false;

			//sprawdzamy zapis ustawienie rozmiaru zakladki laczenia uprawnien
			bool oldSettings = !viewSettings.Operator.Contains("calledInVersion2014.5");
			// Settings without the marker that SaveViewSettings writes are loaded with the
			// splitter excluded, so its stored position is ignored; the splitter is added back
			// afterwards so it is saved next time. AutoPersistSettings stays off for the duration.
			if (oldSettings) PersistedControls.RemoveIfContains((IPersistDefaultSettings)splitContainerControl1);
			base.LoadViewSettings(viewSettings);
			if (oldSettings) PersistedControls.AddIfNotContains((IPersistDefaultSettings)splitContainerControl1);

			AutoPersistSettings = true;
		}

		public override void SaveViewSettings(IViewSettings viewSettings)
		{
			base.SaveViewSettings(viewSettings);
			// Marker read by LoadViewSettings.
			viewSettings.Operator["calledInVersion2014.5"] = "1";
		}

		protected override void RegisterListInfo(Control original)
		{
			base.RegisterListInfo(original);
			// Lists that offer column choice are recorded by customization name and handed to the
			// layout synchronizer, which must already exist.
			if (original is IColumnChoice)
			{
				string listViewName = original.NameForCustomization();
				IColumnChoice columnChoice = (IColumnChoice)original;
				_listInfo[listViewName] = columnChoice.AvailableColumnNames;
				_settingsLinker.AddColumnChoice(columnChoice);
			}
		}

		//metoda wywoływana przy dostosowywaniu wymiarów kontrolek w formularzu.
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			// Only the width factor is kept; OnLoad multiplies the left panel minimum by it.
			base.ScaleControl(factor, specified);
			_proportionPercentMultiplier = factor.Width;
		}

		protected override void OnLoad(EventArgs e)
		{
			_gridViewMain.SaveDefaultLayout();
			_gridViewDetail.SaveDefaultLayout();
			base.OnLoad(e);
			// Scales the designer minimum by the stored factor, rounded: a factor of 1.25 turns
			// 240 into 300. Without a ScaleControl call the factor is 0 and the minimum becomes 0.
			splitContainerControl1.Panel1.MinSize =
				(int)Math.Round(_proportionPercentMultiplier * splitContainerControl1.Panel1.MinSize);
			RefreshColumnsButtonReadOnlyState();
		}

		protected override void OnSelectionCustomized()
		{
			base.OnSelectionCustomized();
			// A new selection on the surface expands the window group when it is collapsed, so the
			// selection's settings are shown.
			if (groupWindow.IsCollapsed)
			{
				_accordionControl.ApplyFocusedGroup(groupWindow);
			}
		}

		protected override void OnBeforeDispose()
		{
			base.OnBeforeDispose();
			// The ribbon picture is disposed when one exists.
			_flpRibbonTree.ContentImage.DisposeIfNotNull();
		}

		/// <summary>
		/// The Provide* methods each pick one settings object from an operator's
		/// AdditionalSettings; passed as SettingsSelector, they let the same grid routines serve
		/// every setting.
		/// </summary>
		private ICustomizationSettings ProvideVisibilitySetting(AdditionalSettings a)
		{
			return a.Visibility;
		}

		private ICustomizationSettings ProvideAvailabilitySetting(AdditionalSettings a)
		{
			return a.Availability;
		}

		private ICustomizationSettings ProvideAllowShowSetting(AdditionalSettings a)
		{
			return a.AllowShowColumn;
		}

		private ICustomizationSettings ProvideColumnRequiredSetting(AdditionalSettings a)
		{
			return a.ColumnRequirement;
		}

		private ICustomizationSettings ProvideColumnVisibilitySetting(AdditionalSettings a)
		{
			return a.ColumnVisibility;
		}

		private ICustomizationSettings ProvideRequirementSetting(AdditionalSettings a)
		{
			return a.Requirement;
		}

		private ICustomizationSettings ProvideTabulatorSetting(AdditionalSettings a)
		{
			return a.Tabulator;
		}

		private ICustomizationSettings ProvideColumnChoiceSetting(AdditionalSettings a)
		{
			return a.ColumnChoice;
		}

		private ICustomizationSettings ProvideListCustomizationAvailabilitySetting(AdditionalSettings a)
		{
			return a.ListCustomizationAvailability;
		}

		private ICustomizationSettings ProvideRibbonItemVisibility(AdditionalSettings a)
		{
			return a.RibbonItemVisibility;
		}

		private ICustomizationSettings ProvideRibbonItemAvailability(AdditionalSettings a)
		{
			return a.RibbonItemAvailability;
		}

		/// <summary>
		/// Visibility and availability use the routine that locks cells inherited from an ancestor;
		/// requirement, tabulator, column choice and list customization use collective values and
		/// stay editable.
		/// </summary>
		private void SetVisibilitySettings()
		{
			SetSettingsInfoGridDetail(_chkVisible, ProvideVisibilitySetting, _columnVisible);
		}

		private void SetAvailabilitySettings()
		{
			SetSettingsInfoGridDetail(_chkAvailable, ProvideAvailabilitySetting, _columnAvailable);
		}

		private void SetRequirementSettings()
		{
			SetSettingsInfoDetailView(_chkRequired, ProvideRequirementSetting, _columnRequired);
		}

		private void SetTabulator()
		{
			SetSettingsInfoDetailView(_chkTabulator, ProvideTabulatorSetting, _columnTabulator);
		}

		private void SetColumnChoice()
		{
			SetSettingsInfoDetailView(_chkColumnChoice, ProvideColumnChoiceSetting, _columnColumnChoice);
		}

		private void SetToolTip()
		{
			List<string> controlNamesBySetting = GetControlNamesBySetting(CurrentSettings.ToolTip);
			// The tooltip editor is enabled only when exactly one selected control carries a
			// tooltip setting; with zero or several it is cleared and disabled.
			if (controlNamesBySetting.Count == 0 || controlNamesBySetting.Count > 1)
			{
				_uxToolTipGroup.Enabled = false;
				_uxMemoToolTip.Text = string.Empty;
			}
			else
			{
				_uxToolTipGroup.Enabled = true;
				var toolTip = _settingsManager.CollectiveValue(controlNamesBySetting, CurrentSettings.ToolTip);
				_uxMemoToolTip.Text = toolTip ?? string.Empty;
			}
		}

		private void SetListCustomizationAvailability()
		{
			SetSettingsInfoDetailView(_chkListCustomizationAvailability, ProvideListCustomizationAvailabilitySetting,
				_columnListCustomizationAvailability);
		}

		/// <summary>
		/// Rebuilds the detail table only when exactly one control is selected and it is a
		/// registered list; otherwise the table is left empty. Master rows are collapsed first and
		/// updates are batched so the grid redraws once.
		/// </summary>
		private void RefreshColumnDetails()
		{
			SetMasterRowsExpanded(false);
			_gridViewDetail.BeginDataUpdate();
			_dtCommonFormDetail.BeginLoadData();
			DataRowCollection rows = _dtCommonFormDetail.Rows;
			bool singleSelection = selectedControlNames.Count == 1;
			rows.Clear();
			if (singleSelection)
			{
				string listName = selectedControlNames[0];
				if (_listInfo.ContainsKey(listName))
				{
					int id = 0;
					// One block of detail rows per operator row; Id runs across all operators
					// while Lp restarts at 1. Example: two operators with three columns each give
					// Id 0 to 5 and Lp 1 to 3 twice.
					foreach (DataRow operatorRow in GetDataSource().Rows)
					{
						int operatorId = (int)operatorRow["OperatorId"];
						var allowShowSettings = _additionalSettings[operatorId].AllowShowColumn.Settings;
						string allowShowDefault = _additionalSettings[operatorId].AllowShowColumn.DefaultValue;
						var visibilitySettings = _additionalSettings[operatorId].ColumnVisibility.Settings;
						string visibilityDefault = _additionalSettings[operatorId].ColumnVisibility.DefaultValue;
						var requirementSettings = _additionalSettings[operatorId].ColumnRequirement.Settings;
						var currentRequirementSettings = CurrentSettings.ColumnRequirement.Settings;
						int lp = 1;
						if (_operatorListInfos.ContainsKey(operatorId))
						{
							foreach (ColumnViewItem item in _operatorListInfos[operatorId][listName])
							{
								bool listUnavailable = IsListCustomizationUnavailable(operatorId, item);
								DataRow row = _dtCommonFormDetail.NewRow();
								row["Id"] = id;
								row["Lp"] = lp;
								row["OperatorId"] = operatorId;
								row["Name"] = item.CustomizationName;
								row["ListName"] = item.ColumnViewInfoName;
								row["Caption"] = item.Caption;
								row["ViewId"] = item.ViewId;
								row["ColumnVisibility"] = "1";
								string name = item.CustomizationName;
								row["ColumnAllowShow"] = allowShowSettings.ContainsKey(name) ? allowShowSettings[name] : allowShowDefault;
								row["CanEditColumnAllowShow"] = item.CanEditAvailability && !listUnavailable;
								string allowShow = (string)row["ColumnAllowShow"];
								// A column that may not be shown is forced hidden in the
								// operator's settings, not only in the row, and its visibility
								// cell is locked. Example: ColumnAllowShow "0" for colA writes
								// ColumnVisibility[colA] = "0".
								if (allowShow == "0")
								{
									visibilitySettings[name] = "0";
									row["CanEditColumnVisibility"] = false;
								}
								else
								{
									row["CanEditColumnVisibility"] = item.CanEditAvailability && !listUnavailable;
								}
								row["ColumnVisibility"] = visibilitySettings.ContainsKey(name) ? visibilitySettings[name] : visibilityDefault;
								// The operator's own value first; otherwise "0" when the current
								// operator has an entry, else "2", the grayed state the detail
								// ShowingEditor handler refuses to edit. Example: operator 3 lacks
								// colB and the current operator has it, so the cell is "0".
								row["ColumnRequired"] = requirementSettings.ContainsKey(name)
									? requirementSettings[name]
									: currentRequirementSettings.ContainsKey(name) ? "0" : "2";
								row["IsUserColumn"] = item.IsUserColumn;
								rows.Add(row);
								id++;
								lp++;
							}
						}
					}
				}
			}
			_dtCommonFormDetail.EndLoadData();
			_gridViewDetail.EndDataUpdate();
		}

		/// <summary>
		/// True only for user columns whose list has an explicit "0" in the operator's list
		/// customization availability; a missing entry counts as available.
		/// </summary>
		private bool IsListCustomizationUnavailable(int operatorId, ColumnViewItem item)
		{
			bool result = false;
			if (item.IsUserColumn)
			{
				string listName = item.ColumnViewInfoName;
				if (!string.IsNullOrEmpty(listName))
				{
					string value;
					if (_additionalSettings[operatorId].ListCustomizationAvailability.Settings.TryGetValue(listName, out value))
					{
						result = value == "0";
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Expands or collapses the "Detail" relation of each master row.
		/// </summary>
		private void SetMasterRowsExpanded(bool expanded)
		{
			for (int i = 0; i < _gridViewMain.RowCount; i++)
			{
				_gridViewMain.SetMasterRowExpanded(i, "Detail", expanded);
			}
		}

		/// <summary>
		/// Used when no selected item carries the setting: every row's cell becomes grayed ("2")
		/// and read-only, and the column leaves the active filter.
		/// </summary>
		private void SetToDisabled(OpGridColumn column)
		{
			string fieldName = column.FieldName;
			foreach (DataRow row in GetDataSource().Rows)
			{
				row["CanEdit" + fieldName] = false;
				row[fieldName] = "2";
			}
			_gridViewMain.ActiveFilter.Remove(column);
			column.OptionsFilter.AllowAutoFilter = false;
		}

		/// <summary>
		/// Fills one master column per operator from the selected controls. The cell is locked when
		/// every selected control sits below a control with a non-default entry, and it shows the
		/// single common value, or null when the values differ. Example: default "1", a panel holds
		/// "0" and only a child of it is selected, so the value is "0" and the cell is locked.
		/// </summary>
		private void SetSettingsInfoGridDetail(OpCheckBoxRepositoryItem chk, SettingsSelector provider, OpGridColumn column)
		{
			var fieldName = column.FieldName;
			chk.AllowGrayed = true;

			List<string> controlNames = GetControlNamesBySetting(provider(CurrentSettings));

			if (controlNames.Count == 0)
			{
				SetToDisabled(column);
			}
			else
			{
				foreach (DataRow row in GetDataSource().Rows)
				{
					int operatorId = (int)row["OperatorId"];
					var setting = provider(_additionalSettings[operatorId]);
					// Topmost non-default entries only: the walk stops descending at a control
					// whose value differs from the default.
					Dictionary<string, string> originalSettings = CollectModifiedControlSettings(setting);

					bool isStateSame = true;
					if (originalSettings.Count > 0)
					{
						isStateSame = false;
						foreach (string controlName in controlNames)
						{
							// One selected control without an overriding ancestor is enough to
							// keep the cell editable.
							if (string.IsNullOrEmpty(GetParentNameInOriginalSettings(originalSettings, controlName)))
							{
								isStateSame = true;
								break;
							}
						}
					}

					List<string> collectionValues = CollectCollection(originalSettings, controlNames,
						setting.Settings, setting.DefaultValue);
					// controlNames is non-empty in this branch, so index 0 exists.
					string firstResult = collectionValues[0];
					foreach (string value in collectionValues)
					{
						if (value != firstResult)
						{
							firstResult = null;
							break;
						}
					}

					row["CanEdit" + fieldName] = isStateSame;
					row[fieldName] = firstResult;
				}
				column.OptionsFilter.AllowAutoFilter = true;
			}
			chk.AllowGrayed = false;
		}

		/// <summary>
		/// Same shape without inheritance: cells are always editable and take CollectiveValue over
		/// the selected controls.
		/// </summary>
		private void SetSettingsInfoDetailView(OpCheckBoxRepositoryItem chk, SettingsSelector provider, OpGridColumn column)
		{
			var fieldName = column.FieldName;
			chk.AllowGrayed = true;

			List<string> controlNames = GetControlNamesBySetting(provider(CurrentSettings));

			if (controlNames.Count == 0)
			{
				SetToDisabled(column);
			}
			else
			{
				foreach (DataRow row in GetDataSource().Rows)
				{
					int operatorId = (int)row["OperatorId"];
					var setting = provider(_additionalSettings[operatorId]);

					row["CanEdit" + fieldName] = true;
					row[fieldName] = _settingsManager.CollectiveValue(controlNames, setting);
				}

				column.OptionsFilter.AllowAutoFilter = true;
			}
			chk.AllowGrayed = false;
		}

		/// <summary>
		/// Nearest ancestor below the design surface that has an entry in settings; the control's
		/// own entry is ignored. Returns an empty string when there is none. The control must be a
		/// descendant of customizableViewOnDesignSurface, since the loop stops only there.
		/// </summary>
		private string GetParentNameInOriginalSettings(Dictionary<string, string> settings, string controlName)
		{
			Control control = customizableViewOnDesignSurface.FindChildControlByCustomizationName(controlName);
			for (Control parent = control.Parent; parent != customizableViewOnDesignSurface; parent = parent.Parent)
			{
				if (settings.ContainsKey(parent.NameForCustomization()))
				{
					return parent.NameForCustomization();
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// Tree equivalent: climbs parent nodes until one's name is in settings or the root is
		/// passed; returns an empty string when none matches.
		/// </summary>
		private string GetParentNameInTreeSettings(Dictionary<string, string> settings, TreeListNode childNode)
		{
			TreeListNode parentNode = childNode.ParentNode;
			bool isFoundParentSetting = false;
			string controlID = String.Empty;
			while (!isFoundParentSetting && (parentNode != null))
			{
				string parentID = GetControlNameFromNode(parentNode);
				if (settings.ContainsKey(parentID))
				{
					isFoundParentSetting = true;
					controlID = parentID;
				}
				else
				{
					parentNode = parentNode.ParentNode;
				}
			}
			return controlID;
		}

		/// <summary>
		/// One value per control: an ancestor's overriding value, else the control's own entry,
		/// else the default. Example: settings {panel:"0"}, innerSettings {edit2:"0"}, default "1";
		/// edit1 inside panel, edit2 and edit3 outside give "0", "0", "1".
		/// </summary>
		private List<string> CollectCollection(Dictionary<string, string> settings,
			IEnumerable<string> controlNames, Dictionary<string, string> innerSettings, string defaultValue)
		{
			List<string> result = new List<string>();
			string parentName;
			foreach (string controlName in controlNames)
			{
				parentName = GetParentNameInOriginalSettings(settings, controlName);
				result.Add(
					String.IsNullOrEmpty(parentName)
						? (innerSettings.ContainsKey(controlName) ? innerSettings[controlName] : defaultValue)
						: settings[parentName]);
			}
			return result;
		}

		/// <summary>
		/// Same rule for ribbon tree nodes, with node names read from their descriptors.
		/// </summary>
		private List<string> CollectCollection(Dictionary<string, string> settings,
			IEnumerable<TreeListNode> selectedNodes, ICustomizationSettings innerSettings, string defaultValue)
		{
			List<string> result = new List<string>();
			var innerSetts = innerSettings.Settings;
			string parentName, nodeName;
			foreach (TreeListNode node in selectedNodes)
			{
				parentName = GetParentNameInTreeSettings(settings, node);
				nodeName = GetControlNameFromNode(node);
				result.Add(
					String.IsNullOrEmpty(parentName)
						? (innerSetts.ContainsKey(nodeName) ? innerSetts[nodeName] : defaultValue)
						: settings[parentName]);
			}

			return result;
		}

		private string GetControlNameFromNode(TreeListNode node)
		{
			// Throws if a node's Tag is not a ViewSettingDescriptor; AddNodeToTreeList sets one on
			// each node it adds.
			return ((ViewSettingDescriptor)node.Tag).Name;
		}

		/// <summary>
		/// Saving is refused while any operator has a list with no visible column; on success
		/// DialogResult becomes OK so OnClosed writes the settings back.
		/// </summary>
		protected override bool OnSave(bool requestClose)
		{
			bool result = false;

			if (CheckOperatorsHaveVisibleColumns())
			{
				result = base.OnSave(requestClose);
				DialogResult = DialogResult.OK;
			}

			return result;
		}

		/// <summary>
		/// Restores each provider's custom column and join expressions to the snapshot taken before
		/// its first list customization dialog in this session.
		/// </summary>
		public override void OnCancelled()
		{
			foreach (var provider in _providers.Keys)
			{
				provider.RemoveCustomExpressions();
				provider.CustomJoinExpressions = _providerJoinExpressions[provider];
				provider.AddCustomExpressions(_providers[provider]);
			}

			base.OnCancelled();
		}

		/// <summary>
		/// For each operator, visibility keys are split on commas and their first two parts name a
		/// list whose "1" values are counted; the first list with none stops the check with an
		/// error naming the operator. Keys need at least two parts. Example: "f,l,a":"0" and
		/// "f,l,b":"0" give list "f,l" a count of 0.
		/// </summary>
		private bool CheckOperatorsHaveVisibleColumns()
		{
			Dictionary<string, int> countByList = new Dictionary<string, int>();
			string[] elements;
			string key;
			IDictionary<int, string> operatorsAndNames = OptimaContext.Instance.ConfigService.OperatorzyAktywniIdKod;
			foreach (KeyValuePair<int, AdditionalSettings> additionalSettingsPair in _additionalSettings)
			{
				countByList.Clear();
				foreach (KeyValuePair<string, string> pair in additionalSettingsPair.Value.ColumnVisibility.Settings)
				{
					elements = pair.Key.Split(',');
					key = elements[0] + "," + elements[1];
					if (!countByList.ContainsKey(key))
						countByList[key] = 0;
					if (pair.Value == "1")
						countByList[key]++;
				}
				foreach (KeyValuePair<string, int> pair in countByList)
				{
					if (pair.Value == 0)
					{
						Context.ViewManager.ShowMessage(MessageType.Error,
							String.Format(DesignViewResources.AtLeastOneColumnVisible, operatorsAndNames[additionalSettingsPair.Key]),
							String.Empty, MessageButtons.OK);
						return false;
					}
				}
			}
			return true;
		}

		private void MemoToolTip_Enter(object sender, EventArgs e)
		{
			_toolTip = _uxMemoToolTip.Text;
		}

		/// <summary>
		/// The memo text is written to every selected control carrying a tooltip setting, even when
		/// unchanged; only a real change marks the form dirty.
		/// </summary>
		private void MemoToolTip_Leave(object sender, EventArgs e)
		{
			var tooltipOriginal = CurrentSettings.ToolTip.Settings;
			string fieldValue = _uxMemoToolTip.Text;

			if (_toolTip != fieldValue)
				ChangeTracker.MakeDirty();

			foreach (var name in GetControlNamesBySetting(CurrentSettings.ToolTip))
			{
				tooltipOriginal[name] = fieldValue;
			}
		}

		/// <summary>
		/// Rebuilds setting.Settings in place: the surface walk plus ApplyDefaultSettings keeps
		/// each entry whose value differs from the default and drops the rest. _newSettings is
		/// cleared, not replaced, so it must not be the same instance as setting.Settings.
		/// </summary>
		private void FillNewSettings(ICustomizationSettings setting)
		{
			_newSettings.Clear();
			_originalSettings = setting.Settings;
			_defaultValue = setting.DefaultValue;
			_controlsName.Clear();
			FillProceduralNewSettings(customizableViewOnDesignSurface);
			ApplyDefaultSettings();
			setting.Settings.Clear();
			setting.Settings.AddRange(_newSettings);
		}

		/// <summary>
		/// Keeps non-default entries for names the last walk did not visit, such as controls below
		/// a non-default ancestor or names absent from the surface or tree.
		/// </summary>
		private void ApplyDefaultSettings()
		{
			foreach (var originalSetting in _originalSettings)
			{
				if (!_controlsName.Contains(originalSetting.Key) && originalSetting.Value != _defaultValue)
				{
					_newSettings[originalSetting.Key] = originalSetting.Value;
				}
			}
		}

		/// <summary>
		/// Plain filter without a walk: returns a new dictionary of the entries whose value differs
		/// from the default.
		/// </summary>
		private Dictionary<string, string> SaveNewSettings(ICustomizationSettings setting)
		{
			Dictionary<string, string> localDictionary = new Dictionary<string, string>();
			var defaultValue = setting.DefaultValue;
			foreach (var localSetting in setting.Settings)
			{
				if (localSetting.Value != defaultValue)
					localDictionary[localSetting.Key] = localSetting.Value;
			}
			return localDictionary;
		}

		/// <summary>
		/// Walk plus ApplyDefaultSettings into a fresh _newSettings, leaving setting.Settings
		/// untouched.
		/// </summary>
		private Dictionary<string, string> CollectNewSettings(ICustomizationSettings setting)
		{
			CollectModifiedControlSettings(setting);
			ApplyDefaultSettings();
			return _newSettings;
		}

		/// <summary>
		/// Returns only the topmost non-default entries on the design surface; names outside the
		/// surface and entries below an overriding ancestor are left out.
		/// </summary>
		private Dictionary<string, string> CollectModifiedControlSettings(ICustomizationSettings setting)
		{
			_newSettings = new Dictionary<string, string>();
			_originalSettings = setting.Settings;
			_defaultValue = setting.DefaultValue;
			_controlsName.Clear();
			FillProceduralNewSettings(customizableViewOnDesignSurface);
			return _newSettings;
		}

		/// <summary>
		/// Tree walk over every root node followed by ApplyDefaultSettings, so _newSettings ends up
		/// with every non-default entry of the setting.
		/// </summary>
		private void CollectModifiedTreeSettings(ICustomizationSettings setting)
		{
			_newSettings = new Dictionary<string, string>();
			_originalSettings = setting.Settings;
			_defaultValue = setting.DefaultValue;
			_controlsName.Clear();

			foreach (TreeListNode node in _treeRibbon.Nodes)
			{
				FillTreeAndTabsNewSettings(node);
			}
			ApplyDefaultSettings();
		}

		/// <summary>
		/// Records the control as visited, then either copies its non-default value and stops or
		/// descends into its children. Dictionary.Add throws if two visited controls share a
		/// customization name and both hold non-default values.
		/// </summary>
		private void FillProceduralNewSettings(Control control)
		{
			var controlName = control.NameForCustomization();
			_controlsName.Add(controlName);
			if (_originalSettings.ContainsKey(controlName) && _originalSettings[controlName] != _defaultValue)
			{
				_newSettings.Add(controlName, _originalSettings[controlName]);
			}
			else
			{
				foreach (Control innerControl in control.Controls)
				{
					FillProceduralNewSettings(innerControl);
				}
			}
		}

		/// <summary>
		/// Same walk over ribbon tree nodes.
		/// </summary>
		private void FillTreeAndTabsNewSettings(TreeListNode node)
		{
			string controlName = GetControlNameFromNode(node);
			_controlsName.Add(controlName);
			if (_originalSettings.ContainsKey(controlName) && _originalSettings[controlName] != _defaultValue)
			{
				_newSettings.Add(controlName, _originalSettings[controlName]);
			}
			else
			{
				foreach (TreeListNode treeNode in node.Nodes)
				{
					FillTreeAndTabsNewSettings(treeNode);
				}
			}
		}

		/// <summary>
		/// The ribbon table is always built; window-mode tables exist only in a common view. The
		/// relation name "Detail" must match the grid's level node, and the relation puts a unique
		/// constraint on the master OperatorId.
		/// </summary>
		private DataTable CreateDataSource()
		{
			_dtRibbonItems = CreateRibbonItemsTable();
			if (isCommonView)
			{
				_dtCommonForm = CreateCommonFormTable();
				_dtCommonFormDetail = CreateCommonFormDetailTable();
				DataSet dataSet = new DataSet();
				dataSet.Tables.Add(_dtCommonForm);
				dataSet.Tables.Add(_dtCommonFormDetail);
				dataSet.Relations.Add("Detail", _dtCommonForm.Columns["OperatorId"], _dtCommonFormDetail.Columns["OperatorId"]);
			}
			return isCommonView ? _dtCommonForm : _dtRibbonItems;
		}

		/// <summary>
		/// Value columns default to the current operator's defaults and the CanEdit columns to
		/// true, so rows start editable at the default. There is one row per entry of
		/// OperatorzyAktywniIdKod.
		/// </summary>
		private DataTable CreateCommonFormTable()
		{
			DataTable table = new DataTable();
			table.BeginInit();
			DataColumnCollection columns = table.Columns;
			DataRowCollection rows = table.Rows;
			columns.Add("OperatorId", typeof(int));
			columns.Add("Operator", typeof(string));
			columns.Add("Available", typeof(string));
			columns.Add("Visible", typeof(string));
			columns.Add("Required", typeof(string));
			columns.Add("ColumnChoice", typeof(string));
			columns.Add("Tabulator", typeof(string));
			columns.Add("ListCustomizationAvailability", typeof(string));
			columns.Add("CanEditAvailable", typeof(bool));
			columns.Add("CanEditVisible", typeof(bool));
			columns.Add("CanEditRequired", typeof(bool));
			columns.Add("CanEditColumnChoice", typeof(bool));
			columns.Add("CanEditTabulator", typeof(bool));
			columns.Add("CanEditListCustomizationAvailability", typeof(bool));
			columns["Available"].DefaultValue = CurrentSettings.Availability.DefaultValue;
			columns["Visible"].DefaultValue = CurrentSettings.Visibility.DefaultValue;
			columns["Required"].DefaultValue = CurrentSettings.Requirement.DefaultValue;
			columns["ColumnChoice"].DefaultValue = CurrentSettings.ColumnChoice.DefaultValue;
			columns["Tabulator"].DefaultValue = CurrentSettings.Tabulator.DefaultValue;
			columns["ListCustomizationAvailability"].DefaultValue = CurrentSettings.ListCustomizationAvailability.DefaultValue;
			columns["CanEditAvailable"].DefaultValue = true;
			columns["CanEditVisible"].DefaultValue = true;
			columns["CanEditRequired"].DefaultValue = true;
			columns["CanEditColumnChoice"].DefaultValue = true;
			columns["CanEditTabulator"].DefaultValue = true;
			columns["CanEditListCustomizationAvailability"].DefaultValue = true;
			table.EndInit();
			table.BeginLoadData();
			DataRow row;
			foreach (KeyValuePair<int, string> pair in OptimaContext.Instance.ConfigService.OperatorzyAktywniIdKod)
			{
				row = table.NewRow();
				row["OperatorId"] = pair.Key;
				row["Operator"] = pair.Value;
				rows.Add(row);
			}
			table.EndLoadData();
			return table;
		}

		/// <summary>
		/// Ribbon-mode table with only the visible and available columns, defaulting to the ribbon
		/// item defaults.
		/// </summary>
		private DataTable CreateRibbonItemsTable()
		{
			DataTable table = new DataTable();
			DataRowCollection rows = table.Rows;
			table.BeginInit();
			DataRow row;
			DataColumnCollection columns = table.Columns;
			columns.Add("OperatorId", typeof(int));
			columns.Add("Operator", typeof(string));
			columns.Add("Available", typeof(string));
			columns.Add("Visible", typeof(string));
			columns.Add("CanEditAvailable", typeof(bool));
			columns.Add("CanEditVisible", typeof(bool));
			columns["Available"].DefaultValue = CurrentSettings.RibbonItemAvailability.DefaultValue;
			columns["Visible"].DefaultValue = CurrentSettings.RibbonItemVisibility.DefaultValue;
			columns["CanEditAvailable"].DefaultValue = true;
			columns["CanEditVisible"].DefaultValue = true;
			table.EndInit();
			table.BeginLoadData();
			foreach (KeyValuePair<int, string> pair in OptimaContext.Instance.ConfigService.OperatorzyAktywniIdKod)
			{
				row = table.NewRow();
				row["OperatorId"] = pair.Key;
				row["Operator"] = pair.Value;
				rows.Add(row);
			}
			table.EndLoadData();
			return table;
		}

		/// <summary>
		/// Schema only; RefreshColumnDetails adds the rows.
		/// </summary>
		private DataTable CreateCommonFormDetailTable()
		{
			DataTable table = new DataTable();
			table.BeginInit();
			DataColumnCollection columns = table.Columns;
			columns.Add("Id", typeof(int));
			columns.Add("Lp", typeof(int));
			columns.Add("OperatorId", typeof(int));
			columns.Add("Name", typeof(string));
			columns.Add("ListName", typeof(string));
			columns.Add("Caption", typeof(string));
			columns.Add("ColumnVisibility", typeof(string));
			columns.Add("ColumnAllowShow", typeof(string));
			columns.Add("ColumnRequired", typeof(string));
			columns.Add("CanEditColumnVisibility", typeof(bool));
			columns.Add("CanEditColumnAllowShow", typeof(bool));
			columns.Add("ViewId", typeof(int));
			columns.Add("IsUserColumn", typeof(bool));
			columns["ColumnAllowShow"].DefaultValue = CurrentSettings.AllowShowColumn.DefaultValue;
			columns["ColumnVisibility"].DefaultValue = CurrentSettings.ColumnVisibility.DefaultValue;
			columns["ColumnRequired"].DefaultValue = CurrentSettings.ColumnRequirement.DefaultValue;
			columns["CanEditColumnVisibility"].DefaultValue = true;
			columns["CanEditColumnAllowShow"].DefaultValue = true;
			columns["IsUserColumn"].DefaultValue = false;
			table.EndInit();
			return table;
		}

		/// <summary>
		/// Returns whichever table is bound now, or null when the source is not a DataTable.
		/// </summary>
		private DataTable GetDataSource()
		{
			return _gridOperators.DataSource as DataTable;
		}

		private void _gridViewMain_ShowingEditor(object sender, CancelEventArgs e)
		{
			DataRow row = _gridViewMain.GetFocusedDataRow();

			if (row != null)
			{
				// Marks the form dirty as soon as an editor would open, even if the checks below
				// then cancel it.
				ChangeTracker.MakeDirty();

				OpGridColumn column = (OpGridColumn)_gridViewMain.FocusedColumn;

				var fieldName = column.FieldName;

				// For the six master setting columns the paired CanEdit column decides first; the
				// dependency rules apply after.
				if (fieldName == "Available" ||
					fieldName == "Visible" ||
					fieldName == "Required" ||
					fieldName == "ColumnChoice" ||
					fieldName == "Tabulator" ||
					fieldName == "ListCustomizationAvailability")
				{
					e.Cancel = !(bool)row["CanEdit" + fieldName];
				}

				if (!e.Cancel)
				{
					e.Cancel = !CheckColumnRequirement(column, row);
				}
			}
		}

		/// <summary>
		/// Dependency rules between master columns: Available needs Visible not "0"; Required and
		/// Tabulator need both Visible and Available not "0". Example: Visible "1" and Available
		/// "0" lock Required but leave Available editable.
		/// </summary>
		private bool CheckColumnRequirement(OpGridColumn column, DataRow row)
		{
			if (column == _columnAvailable)
			{
				if (row["Visible"].ToString() == "0")
				{
					return false;
				}
			}
			if (column == _columnRequired || column == _columnTabulator)
			{
				if (row["Visible"].ToString() == "0" || row["Available"].ToString() == "0")
				{
					return false;
				}
			}
			return true;
		}

		private void _gridViewDetail_ShowingEditor(object sender, CancelEventArgs e)
		{
			// The row comes from the focused view, which is the detail view while this handler
			// runs.
			DataRow row = ((OpGridListView)_gridOperators.FocusedView).GetFocusedDataRow();

			if (row != null)
			{
				ChangeTracker.MakeDirty();

				var fieldName = (_gridOperators.FocusedView as OpGridViewBase).FocusedColumn.FieldName;

				if (fieldName == _columnDetailAllowShow.FieldName ||
					fieldName == _columnDetailVisible.FieldName)
				{
					e.Cancel = !(bool)row["CanEdit" + fieldName];
				}

				// The required cell is locked when it is "2" (no entry for any operator) or when
				// the column may not be shown.
				if (fieldName == "ColumnRequired")
				{
					if (row["ColumnRequired"].ToString() == "2")
					{
						e.Cancel = true;
					}
					else
					{
						e.Cancel = row["ColumnAllowShow"].ToString() == "0";
					}
				}
			}
		}

		private void SetActiveControl()
		{
			Control activeControl;
			// The grid gets focus unless a restore list exists and nothing is selected; then the
			// save button does.
			if (controlsToRestoreSelectionAfterRollingEnd.Count <= 0 || selectedControlNames.Count != 0)
				activeControl = _gridOperators;
			else
				activeControl = uxSaveButton;
			ActiveControl = activeControl;
		}

		/// <summary>
		/// Uses the controls kept for restoring the selection when there are any, otherwise the
		/// current selection, and passes their names to the manager with the setting.
		/// </summary>
		private List<string> GetControlNamesBySetting(ICustomizationSettings setting)
		{
			if (controlsToRestoreSelectionAfterRollingEnd.Count > 0)
			{
				List<string> currentTreeViewValues = new List<string>();
				foreach (Control control in controlsToRestoreSelectionAfterRollingEnd)
				{
					currentTreeViewValues.Add(control.NameForCustomization());
				}
				return _settingsManager.GetControlNamesBySetting(setting, currentTreeViewValues);
			}
			return _settingsManager.GetControlNamesBySetting(setting, selectedControlNames);
		}

		private void SetSettingsInfoOperatorGrid(OpCheckBoxRepositoryItem chk)
		{
			chk.ValueUnchecked = "0";
			chk.ValueChecked = "1";
			chk.ValueGrayed = "2";
		}

		/// <summary>
		/// Greys cells by the same rules the ShowingEditor handlers apply, so a read-only look
		/// matches a refused edit. In ribbon mode only Available and Visible can be active.
		/// Captions of user-defined columns are drawn in italics.
		/// </summary>
		private void _gridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			OpGridViewBase view = (OpGridViewBase)e.Column.View;

			if (view.IsDataRow(e.RowHandle))
			{
				OpGridColumn column = (OpGridColumn)e.Column;
				bool disable = false;
				var fieldName = column.FieldName;
				DataRow row = view.GetDataRow(e.RowHandle);

				if (_commonSettings)
				{
					if (fieldName == _columnDetailVisible.FieldName || fieldName == _columnDetailAllowShow.FieldName ||
						column == _columnAvailable || column == _columnVisible || column == _columnRequired ||
						column == _columnColumnChoice || column == _columnTabulator)
					{
						if (!(bool)row["CanEdit" + fieldName])
						{
							disable = true;
						}
					}
					if (fieldName == _columnDetailRequired.FieldName)
					{
						if (row["ColumnRequired"].ToString() == "2" || row["ColumnAllowShow"].ToString() == "0")
						{
							disable = true;
						}
					}
					if (!disable)
					{
						disable = !CheckColumnRequirement(column, row);
					}
				}
				else
				{
					if (column == _columnAvailable || column == _columnVisible)
					{
						if (!(bool)row["CanEdit" + fieldName] || !CheckColumnRequirement(column, row))
						{
							disable = true;
						}
					}
					else
					{
						disable = true;
					}
				}

				if (disable)
				{
					ListRowStyle style = ListRowStyle.ReadOnlyCell;
					style.Apply(e.Appearance);
				}

				if (fieldName == _columnDetailCaption.FieldName && (bool)row["IsUserColumn"])
				{
					e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Italic);
				}
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			AdjustTabSize();
		}

		/// <summary>
		/// Stretches _tabs to the left panel and flow panel, sizes the grid to _tabs minus one
		/// button row, then puts every button on that row just below the grid.
		/// </summary>
		private void AdjustTabSize()
		{
			_tabs.Width = splitContainerControl1.Panel1.Width - _tabs.Location.X - _tabs.Margin.Right;
			_tabs.Height = flowLayoutPanel1.Height - _tabs.Location.Y;

			_gridOperators.Width = _tabs.Width - _gridOperators.Location.X - _gridOperators.Margin.Right;
			_uxToolTipGroup.Width = _gridOperators.Width;
			_gridOperators.Height = _tabs.Height - _btnCommonReset.HeightIncludingMargin() - _gridOperators.Location.Y - _gridOperators.Margin.Bottom;

			// Row Y is the grid bottom plus the grid's bottom margin and the reset button's top
			// margin.
			int buttonsY = _gridOperators.Location.Y + _gridOperators.Height + _gridOperators.Margin.Bottom +
						   _btnCommonReset.Margin.Top;

			_uxCustomizeListButton.Location = new Point(_uxCustomizeListButton.Location.X, buttonsY);
			_btnCommonReset.Location = new Point(_btnCommonReset.Location.X, buttonsY);
			_btnCommonImport.Location = new Point(_btnCommonImport.Location.X, buttonsY);
			_btnCommonExport.Location = new Point(_btnCommonExport.Location.X, buttonsY);
			uxSaveButton.Location = new Point(uxSaveButton.Location.X, buttonsY);
			uxCancelButton.Location = new Point(uxCancelButton.Location.X, buttonsY);
		}

		/// <summary>
		/// Cancel goes to the right edge of _tabs and save to its left, both on the reset button's
		/// row; their tab order follows the import button. In a common view the design-mode copy is
		/// hosted in the scrollable area, with its size as the scroll minimum.
		/// </summary>
		private void InitResetButton()
		{
			uxCancelButton.Location = new Point(
				_tabs.Width - uxCancelButton.WidthIncludingMargin(), _btnCommonReset.Location.Y);
			uxSaveButton.Location = new Point(
				uxCancelButton.Location.X - uxSaveButton.WidthIncludingMargin(), uxCancelButton.Location.Y);
			uxSaveButton.TabIndex = _btnCommonImport.TabIndex + 1;
			uxCancelButton.TabIndex = uxSaveButton.TabIndex + 1;

			if (isCommonView)
			{
				scrollableGroupWindowSettings.Controls.Add(viewInDesignMode);
				scrollableGroupWindowSettings.AutoScrollMinSize = viewInDesignMode.Size;
			}

			flowLayoutPanel1.SizeChanged += OnFlowLayoutPanel1SizeChanged;

			AdjustTabSize();
		}

		/// <summary>
		/// The minimum size is 970x590, capped at 80% of the primary monitor. Example: 1920x1080
		/// gives caps of 1536x864, so the minimum stays 970x590. A common view grows to fit the
		/// design-mode view's width and the taller of the flow panel or both groups' content,
		/// within the caps; other views use the minimum.
		/// </summary>
		private void InitSize()
		{
			var workingArea = SystemInformation.PrimaryMonitorSize;
			int maximumWidth = (int)Math.Round(0.8f * workingArea.Width);
			int maximumHeight = (int)Math.Round(0.8f * workingArea.Height);
			int workingWidth = Math.Min(maximumWidth, 970);
			int workingHeight = Math.Min(maximumHeight, 590);

			Size workingSize = new Size(workingWidth, workingHeight);

			if (isCommonView)
			{
				int maximumViewWidthToAllowAdd = Width - ClientSize.Width + splitContainerControl1.Panel2.Location.X +
												 _accordionControl.Location.X + groupWindow.Location.X +
												 viewInDesignMode.WidthIncludingMargin() + groupWindow.Margin.Right + _accordionControl.Margin.Right +
												 splitContainerControl1.Panel2.Margin.Right;

				int maximumViewHeightToAllowAdd = Height - ClientSize.Height + flowLayoutPanel1.HeightIncludingMargin();

				int maximumViewHeightToShowEveryTabContent = Height - ClientSize.Height +
															 splitContainerControl1.Panel2.Location.Y + _accordionControl.Location.Y +
															 groupRibbon.Location.Y +
															 groupRibbon.captionHeight +
															 groupRibbon.UncollapsibleAreaHeight +
															 groupRibbon.Margin.Bottom +
															 groupWindow.Margin.Top +
															 groupWindow.captionHeight +
															 viewInDesignMode.Location.Y +
															 viewInDesignMode.Height +
															 viewInDesignMode.Margin.Bottom +
															 groupWindow.Margin.Bottom + _accordionControl.Margin.Bottom + splitContainerControl1.Panel2.Margin.Bottom;

				int maximumHeight2 = Math.Max(
														maximumViewHeightToAllowAdd,
														maximumViewHeightToShowEveryTabContent);

				MinimumSize = workingSize;
				Size = new Size(
					Math.Min(maximumWidth, maximumViewWidthToAllowAdd),
					Math.Min(maximumHeight, maximumHeight2));
			}
			else
			{
				MinimumSize = workingSize;
				Size = MinimumSize;
			}
		}

		private void MoveGroupsAway(OpRibbon originalRibbon)
		{
			// Converts the original ribbon into a picture at half scale and sets the uncollapsible
			// area to half the ribbon height: a 140-pixel ribbon gives 70.
			controlConvertionHelper.PerformConversion(originalRibbon, _flpRibbonTree, true, 0.5f);
			groupRibbon.UncollapsibleAreaHeight = (int)(originalRibbon.Height * 0.5f);
			_scrollableControlRibbonTree.Controls.Add(_flpRibbonTree);

			_flpRibbonTree.Click += ResetFocusInTreeOn_flpRibbonTree_Click;
		}

		/// <summary>
		/// While the ribbon group is collapsed, clicking the ribbon picture selects that group.
		/// When focus was inside the operators grid, the grid is selected first and the ribbon
		/// group becomes the accordion's focused group.
		/// </summary>
		private void ResetFocusInTreeOn_flpRibbonTree_Click(object sender, EventArgs e)
		{
			if (groupRibbon.IsCollapsed)
			{
				var focusedControl = FocusFinder.GetFocusedControl();
				if (focusedControl != null && focusedControl.Parent != null &&
					focusedControl.Parent == _gridOperators)
				{
					_gridOperators.Select();

					groupRibbon.Select();
					_accordionControl.ApplyFocusedGroup(groupRibbon);
				}
				else
				{
					groupRibbon.Select();
				}
			}
		}

		private void _gridViewMain_BeforeLoadLayout(object sender, LayoutAllowEventArgs e)
		{
			Version version;
			// Rejects a stored layout whose version parses below 2014.5, such as "2014.4" or
			// "2013.9"; unparsable and later versions keep the earlier decision.
			e.Allow &= !(Version.TryParse(e.PreviousVersion, out version) &&
				(version.Major < 2014 || (version.Major == 2014 && version.Minor < 5)));
		}

		//wyszukanie komponentu Ribbon w oryginalnym widoku
		private OpRibbon GetOriginalRibbon()
		{
			// Prefers the merged tools page ribbon of the view, then the main view's ribbon;
			// returns null when neither exists or it is not an OpRibbon.
			RibbonControl originalRibbon = null;

			if (originalCustomizableView is OpRibbonForm && (originalCustomizableView as OpRibbonForm).MergedToolsPage != null)
			{
				originalRibbon = (originalCustomizableView as OpRibbonForm).MergedToolsPage.Ribbon;
			}
			else if (originalCustomizableMainView != null)
			{
				RibbonForm form = originalCustomizableMainView as RibbonForm;
				if (form != null)
					originalRibbon = form.Ribbon;
			}
			return originalRibbon as OpRibbon;
		}

		private void InitCustomRibbon()
		{
			// Without a ribbon, ribbon mode is never entered. Common views show the ribbon
			// picture; other views hide the window group, let the ribbon group fill the panel and
			// enter ribbon mode once the tree is built.
			var originalRibbon = GetOriginalRibbon();
			if (originalRibbon != null)
			{
				if (isCommonView)
				{
					MoveGroupsAway(originalRibbon);
				}
				else
				{
					_accordionControl.CollapseAll();
					_anchorer.SetAnchorProportions(groupWindow, AnchorProportions.Empty);
					_anchorer.SetAnchorProportions(groupRibbon, new AnchorProportions(0, 0, 100, 100));
					groupWindow.Visible = false;
					groupRibbon.CollapsingEnabled = false;
					groupRibbon.Height = groupRibbon.Parent.Height - groupRibbon.Parent.Margin.Bottom - groupRibbon.Location.Y;
					_anchorer.RefreshDefaultSizes();
				}

				// Image keys are collected while nodes are added, so the image list is assigned
				// only after the tree is complete.
				InitRibbonImageList();
				_treeRibbon.BeginUnboundLoad();
				InitRibbonTree(originalRibbon);
				_treeRibbon.EndUnboundLoad();
				_ribbonFound = true;
				if (!isCommonView)
				{
					ShowRibbonSettings();
				}
				_treeRibbon.BeginUpdate();
				_treeRibbon.EndUpdate();
				AssignScriptGlobalImageList();
			}
		}

		private void InitRibbonTree(OpRibbon originalRibbon)
		{
			// With a view, the tree comes from its ribbon page categories and is fully expanded;
			// the view must be an OpRibbonForm. Otherwise the pages of the main view's ribbon are
			// added.
			if (originalCustomizableView != null)
			{
				InitRibbonPages((OpRibbonForm)originalCustomizableView);
				_treeRibbon.ExpandAll();
			}
			else
			{
				if (originalCustomizableMainView != null)
				{
					foreach (RibbonPage page in originalRibbon.Pages)
					{
						AddRibbonPageToTreeList(page, ((ICustomizableCommonView)originalCustomizableMainView).HiddenByCustomizationRibbonItems);
					}
				}
			}
		}

		/// <summary>
		/// Pages and groups are listed when visible or named in the hidden-by-customization list,
		/// so items hidden by settings can still be edited; groups become children of their page.
		/// </summary>
		private void AddRibbonPageToTreeList(RibbonPage page, List<string> hiddenByCustomizationRibbonPages)
		{
			if (page.Visible || hiddenByCustomizationRibbonPages.Contains(page.Name))
			{
				ViewSettingDescriptor ribbonPage = new ViewSettingDescriptor(page.Text, page.ImageIndex, page.Name);
				OpTreeListNode treeNodePageRoot = AddNodeToTreeList(ribbonPage, -1);

				foreach (RibbonPageGroup pageGroup in page.Groups)
				{
					if (pageGroup.Visible || hiddenByCustomizationRibbonPages.Contains(pageGroup.Name))
					{
						ViewSettingDescriptor pageNavigation = new ViewSettingDescriptor(pageGroup.Text, pageGroup.ImageIndex, pageGroup.Name);
						OpTreeListNode treeNodePageNavigation = AddNodeToTreeList(pageNavigation, treeNodePageRoot.Id);

						foreach (BarItemLink itemLink in pageGroup.ItemLinks)
						{
							AddRibbonItemToTreeList(itemLink.Item, treeNodePageNavigation.Id, false, hiddenByCustomizationRibbonPages);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a node under parentId, or as a root for -1. A descriptor with id -1 and a non-empty
		/// key gets a new image: the key is appended and the node takes the next index. Example:
		/// with 4 images, the node gets index 4 and the count becomes 5.
		/// </summary>
		private OpTreeListNode AddNodeToTreeList(ViewSettingDescriptor ribbonPage, int parentId)
		{
			OpTreeListNode node = (OpTreeListNode)_treeRibbon.AppendNode(ribbonPage.Values, parentId, ribbonPage);
			node.Tag = ribbonPage;

			if (ribbonPage.GetId() == -1)
			{
				if (!string.IsNullOrEmpty(ribbonPage.GetKey()))
				{
					_imagesCollection.Append(ribbonPage.GetKey() + " ");
					node.ImageIndex = _imagesCount;
					_imagesCount++;
				}
			}
			else
			{
				node.ImageIndex = ribbonPage.GetId();
			}

			CheckRibbonItem(ribbonPage);
			return node;
		}

		/// <summary>
		/// Gives every operator an entry for each ribbon item that lacks one, using the current
		/// operator's defaults; the closing walk later strips entries equal to the default.
		/// </summary>
		private void CheckRibbonItem(ViewSettingDescriptor ribbonItem)
		{
			string availabilityDefault = _additionalSettings[_currentOperatorID].RibbonItemAvailability.DefaultValue;
			string visibilityDefault = _additionalSettings[_currentOperatorID].RibbonItemVisibility.DefaultValue;
			string name = ribbonItem.Name;
			foreach (AdditionalSettings setting in _additionalSettings.Values)
			{
				if (!setting.RibbonItemAvailability.Settings.ContainsKey(name))
				{
					setting.RibbonItemAvailability.Settings[name] = availabilityDefault;
				}
				if (!setting.RibbonItemVisibility.Settings.ContainsKey(name))
				{
					setting.RibbonItemVisibility.Settings[name] = visibilityDefault;
				}
			}
		}

		/// <summary>
		/// Only pages inside page categories are read. A group needs CanShowPageGroup, and a
		/// non-standard group with no text gets the default caption. Items of standard groups are
		/// added without their sub-items.
		/// </summary>
		private void InitRibbonPages(OpRibbonForm optimaForm)
		{
			ICustomizableMergedRibbonForm operatorForm = optimaForm;
			List<string> hiddenByCustomizationRibbonItems = ((ICustomizableCommonView)originalCustomizableView).HiddenByCustomizationRibbonItems;

			foreach (RibbonPageCategory category in optimaForm.Ribbon.PageCategories)
			{
				foreach (RibbonPage page in category.Pages)
				{
					if (page.Visible || hiddenByCustomizationRibbonItems.Contains(page.Name))
					{
						ViewSettingDescriptor pageToUi = new ViewSettingDescriptor(page.Text, page.ImageIndex, page.Name);
						OpTreeListNode pageRoot = AddNodeToTreeList(pageToUi, -1);

						foreach (RibbonPageGroup pageGroup in page.Groups)
						{
							if ((pageGroup.Visible || hiddenByCustomizationRibbonItems.Contains(pageGroup.Name)) && operatorForm.CanShowPageGroup(pageGroup))
							{
								bool isStandardGroup = operatorForm.IsStandardGroup(pageGroup);
								string pageCaption = (isStandardGroup || !string.IsNullOrEmpty(pageGroup.Text)) ? pageGroup.Text : DesignViewResources.DefaultGroupCaption;

								ViewSettingDescriptor navigationToUi = new ViewSettingDescriptor(
									pageCaption,
									pageGroup.ImageIndex,
									pageGroup.Name);

								OpTreeListNode pageNavigationRoot = AddNodeToTreeList(navigationToUi, pageRoot.Id);

								foreach (BarItemLink itemLink in pageGroup.ItemLinks)
								{
									AddRibbonItemToTreeList(itemLink.Item, pageNavigationRoot.Id, isStandardGroup, hiddenByCustomizationRibbonItems);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds items that are visible at run time or hidden by customization. In non-standard
		/// groups, link containers and button popup menus are recursed into; a button's image key
		/// is its Glyph, else its LargeGlyph.
		/// </summary>
		private void AddRibbonItemToTreeList(BarItem barItem, int parentItemId, bool isStandardGroup, List<string> hiddenByCustomizationRibbonPages)
		{
			if (barItem.GetRunTimeVisibility() || hiddenByCustomizationRibbonPages.Contains(barItem.Name))
			{
				ViewSettingDescriptor itemToAdd = new ViewSettingDescriptor(barItem.Caption.Trim(), barItem.ImageIndex, barItem.Name);
				OpTreeListNode item;

				if (barItem is OpRibbonButton)
				{
					OpRibbonButton btn = (OpRibbonButton)barItem;
					itemToAdd.SetKey(string.IsNullOrEmpty(btn.Glyph) ? btn.LargeGlyph : btn.Glyph);
				}

				item = AddNodeToTreeList(itemToAdd, parentItemId);

				if (!isStandardGroup)
				{
					if (barItem is BarLinkContainerItem)
					{
						BarLinkContainerItem root = (BarLinkContainerItem)barItem;
						foreach (BarItemLink itemLink in root.ItemLinks)
						{
							AddRibbonItemToTreeList(itemLink.Item, item.Id, false, hiddenByCustomizationRibbonPages);
						}
					}
					if (barItem is OpRibbonButton)
					{
						OpRibbonButton btn = (OpRibbonButton)barItem;
						if (btn.DropDownControl is OpPopupMenu)
						{
							OpPopupMenu menu = (OpPopupMenu)btn.DropDownControl;
							foreach (BarItemLink itemLink in menu.ItemLinks)
							{
								AddRibbonItemToTreeList(itemLink.Item, item.Id, false, hiddenByCustomizationRibbonPages);
							}
						}
					}
				}
			}
		}

		private void OnTreeCheckBoxSelectionChanged(object sender, EventArgs e)
		{
			ReflectTreeSelectionOnRibbonGrids();
		}

		private void OnTreeFocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			// Focus changes with no current item are ignored.
			if (_treeRibbon.CurrentItem != null)
			{
				ReflectTreeSelectionOnRibbonGrids();
			}
		}

		/// <summary>
		/// Starts from the image key string of the view, or of the main view when there is no view,
		/// and counts its keys.
		/// </summary>
		private void InitRibbonImageList()
		{
			_imagesCollection = new StringBuilder();
			_imagesCollection.Append(originalCustomizableView == null
				? ((ICustomizableCommonView)originalCustomizableMainView).ImageCollectionString
				: ((ICustomizableCommonView)originalCustomizableView).ImageCollectionString);
			_imagesCount = GetImagesCount(_imagesCollection);
		}

		/// <summary>
		/// Counts space-separated keys after trimming: "a b c" gives 3 and an empty string gives 0.
		/// </summary>
		private int GetImagesCount(StringBuilder stringBuilder)
		{
			string allImages = stringBuilder.ToString().Trim();
			return String.IsNullOrEmpty(allImages) ? 0 : allImages.Split(' ').Length;
		}

		private void AssignScriptGlobalImageList()
		{
			_globalImagesCollection.ImageFromGlobalResourceCollectionString = _imagesCollection.ToString();
		}

		private void ReflectTreeSelectionOnRibbonGrids()
		{
			// Does nothing while window mode is shown or when no ribbon was found.
			if (!groupRibbon.IsCollapsed && _ribbonFound)
			{
				SetupAvailabilityValues();
				SetupVisibilityValues();
			}
		}

		private void SetupAvailabilityValues()
		{
			SetupGridSettingsInfo(_chkAvailable, ProvideRibbonItemAvailability, _columnAvailable);
		}

		private void SetupVisibilityValues()
		{
			SetupGridSettingsInfo(_chkVisible, ProvideRibbonItemVisibility, _columnVisible);
		}

		/// <summary>
		/// Ribbon-tree counterpart of SetSettingsInfoGridDetail. CollectModifiedTreeSettings keeps
		/// every non-default entry, so the nearest ancestor with a non-default value both locks a
		/// node's cell and supplies its value.
		/// </summary>
		private void SetupGridSettingsInfo(OpCheckBoxRepositoryItem chk, SettingsSelector provider, OpGridColumn column)
		{
			var fieldName = column.FieldName;
			chk.AllowGrayed = true;

			IList<TreeListNode> chosenNodes = GetChosenTreeNodes();

			if (chosenNodes.Count == 0)
			{
				SetToDisabled(column);
			}
			else
			{
				foreach (DataRow row in GetDataSource().Rows)
				{
					int operatorId = (int)row["OperatorId"];
					var setting = provider(_additionalSettings[operatorId]);
					CollectModifiedTreeSettings(setting);
					Dictionary<string, string> originalSettings = _newSettings;

					bool isStateSame = true;
					if (originalSettings.Count > 0)
					{
						isStateSame = false;
						foreach (TreeListNode node in chosenNodes)
						{
							string parentName = GetParentNameInTreeSettings(originalSettings, node);
							if (string.IsNullOrEmpty(parentName))
							{
								isStateSame = true;
								break;
							}
						}
					}

					List<string> collectionValues = CollectCollection(originalSettings, chosenNodes, setting, setting.DefaultValue);
					// chosenNodes is non-empty in this branch.
					string firstResult = collectionValues[0];
					foreach (string value in collectionValues)
					{
						if (value != firstResult)
						{
							firstResult = null;
							break;
						}
					}

					row["CanEdit" + fieldName] = isStateSame;
					row[fieldName] = firstResult;
				}
				column.OptionsFilter.AllowAutoFilter = true;
			}
			chk.AllowGrayed = false;
		}

		/// <summary>
		/// Routes an edited cell to its settings object by column name; window mode covers master
		/// and detail columns, ribbon mode only Available and Visible.
		/// </summary>
		private void OnGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			string fieldName = e.Column.FieldName;
			if (_commonSettings)
			{
				if (e.Column.Name == _columnAvailable.Name) ApplyCommonCellValue(fieldName, ProvideAvailabilitySetting);
				if (e.Column.Name == _columnVisible.Name) ApplyCommonCellValue(fieldName, ProvideVisibilitySetting);
				if (e.Column.Name == _columnRequired.Name) ApplyCommonCellValue(fieldName, ProvideRequirementSetting);
				if (e.Column.Name == _columnColumnChoice.Name) ApplyCommonCellValue(fieldName, ProvideColumnChoiceSetting);
				if (e.Column.Name == _columnTabulator.Name) ApplyCommonCellValue(fieldName, ProvideTabulatorSetting);
				if (e.Column.Name == _columnListCustomizationAvailability.Name) ApplyCommonCellValue(fieldName, ProvideListCustomizationAvailabilitySetting);
				if (e.Column.Name == _columnDetailAllowShow.Name) ApplyCommonCellValue(fieldName, ProvideAllowShowSetting);
				if (e.Column.Name == _columnDetailVisible.Name) ApplyCommonCellValue(fieldName, ProvideColumnVisibilitySetting);
				if (e.Column.Name == _columnDetailRequired.Name) ApplyCommonCellValue(fieldName, ProvideColumnRequiredSetting);
			}
			else
			{
				if (e.Column.Name == _columnAvailable.Name) ApplyRibbonCellValue(fieldName, ProvideRibbonItemAvailability);
				if (e.Column.Name == _columnVisible.Name) ApplyRibbonCellValue(fieldName, ProvideRibbonItemVisibility);
			}
		}

		private void OnGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			// Subscribed only on the detail view; remembers the master row focused when the edit
			// started.
			_focusedRowBeforeClick = _gridViewMain.GetFocusedDataRow();
		}

		/// <summary>
		/// Writes a master or detail cell into the settings. For a master cell, a "2" value is
		/// ignored; otherwise the value goes to every selected control for that operator, dependent
		/// settings are adjusted and the affected columns refreshed.
		/// </summary>
		private void ApplyCommonCellValue(string fieldName, SettingsSelector provider)
		{
			OpGridListView view = (OpGridListView)_gridOperators.FocusedView;
			if (view.ParentView == null)
			{
				DataRow row = view.GetFocusedDataRow() ?? _focusedRowBeforeClick;
				if (row != null)
				{
					int operatorId = (int)row["OperatorId"];
					string value = (string)row[fieldName];
					if (value != "2")
					{
						AdditionalSettings operatorSettings = _additionalSettings[operatorId];
						ICustomizationSettings setting = provider(operatorSettings);
						Dictionary<string, string> settingValues = setting.Settings;
						List<string> controlNames = GetControlNamesBySetting(provider(CurrentSettings));
						foreach (string controlName in controlNames)
						{
							settingValues[controlName] = value;
						}
						// Hiding also makes a control unavailable, and making it available keeps
						// "0" wherever it is hidden. Example: Visible "0" for edit writes "0" to
						// both Visibility[edit] and Availability[edit].
						if (setting == operatorSettings.Visibility && value == "0")
						{
							Dictionary<string, string> availabilitySettings = operatorSettings.Availability.Settings;
							foreach (string controlName in controlNames)
							{
								availabilitySettings[controlName] = "0";
							}
						}
						if (setting == operatorSettings.Availability && value == "1")
						{
							Dictionary<string, string> visibilitySettings = operatorSettings.Visibility.Settings;
							Dictionary<string, string> availabilitySettings = operatorSettings.Availability.Settings;
							foreach (string controlName in controlNames)
							{
								if (visibilitySettings.ContainsKey(controlName) && visibilitySettings[controlName] == "0")
								{
									availabilitySettings[controlName] = "0";
								}
							}
						}
						SetAvailabilitySettings();
						// Hidden or unavailable controls, and every control inside them, have "1"
						// requirement and tabulator values turned into "0".
						if ((setting == operatorSettings.Visibility || setting == operatorSettings.Availability) && value == "0")
						{
							ClearLowerLevelSettings(operatorSettings.Requirement.Settings, controlNames);
							ClearLowerLevelSettings(operatorSettings.Tabulator.Settings, controlNames);
						}
						// Turning requirement or tabulator on is reverted to "0" for controls that
						// are hidden or unavailable.
						if (value == "1" && (setting == operatorSettings.Requirement || setting == operatorSettings.Tabulator))
						{
							ClearSettingsOfHiddenControls(controlNames, operatorSettings, setting);
						}
						SetRequirementSettings();
						SetTabulator();
						if (setting == operatorSettings.ListCustomizationAvailability)
						{
							ChangeProviderControlAvailability(operatorId, setting);
						}
					}
				}
			}
			else
			{
				// For a detail cell, the operator comes from the master row above the focused
				// detail view and the key from the detail row's Name.
				DataRow row = ((OpGridListView)view.ParentView).GetDataRow(view.SourceRowHandle);
				int rowOperatorId = (int)row["OperatorId"];
				row = view.GetFocusedDataRow();
				string controlName = (string)row["Name"];
				string settingValue = (string)row[fieldName];

				provider(_additionalSettings[rowOperatorId]).Settings[controlName] = settingValue;

				// Disallowing a column also hides it, locks its visibility cell and sets its
				// requirement to "0" when an entry exists; allowing it copies the allow-show edit
				// flag back to visibility.
				if (fieldName == "ColumnAllowShow")
				{
					if (settingValue == "0")
					{
						_additionalSettings[rowOperatorId].ColumnVisibility.Settings[controlName] = "0";
						row["ColumnVisibility"] = "0";
						_resetedOperatorsIds.RemoveIfContains(rowOperatorId);

						row["CanEditColumnVisibility"] = false;
						if (_additionalSettings[rowOperatorId].ColumnRequirement.Settings.ContainsKey(controlName))
						{
							_additionalSettings[rowOperatorId].ColumnRequirement.Settings[controlName] = "0";
							row["ColumnRequired"] = "0";
						}
					}
					else
					{
						row["CanEditColumnVisibility"] = row["CanEditColumnAllowShow"];
					}
				}

				if (fieldName == "ColumnVisibility")
				{
					// An edited operator leaves the reset list, so OnClosed keeps its column
					// visibility.
					_resetedOperatorsIds.RemoveIfContains(rowOperatorId);
				}
			}
		}

		/// <summary>
		/// For each name whose visibility or availability is "0", a "1" in the given setting
		/// becomes "0"; missing entries stay missing.
		/// </summary>
		private static void ClearSettingsOfHiddenControls(IEnumerable<string> controlNames, AdditionalSettings operatorSettings,
			ICustomizationSettings setting)
		{
			Dictionary<string, string> visibilitySettings = operatorSettings.Visibility.Settings;
			Dictionary<string, string> availabilitySettings = operatorSettings.Availability.Settings;
			Dictionary<string, string> settings = setting.Settings;
			foreach (string controlName in controlNames)
			{
				if ((visibilitySettings.ContainsKey(controlName) && visibilitySettings[controlName] == "0") ||
					(availabilitySettings.ContainsKey(controlName) && availabilitySettings[controlName] == "0"))
				{
					if (settings.ContainsKey(controlName) && settings[controlName] == "1")
					{
						settings[controlName] = "0";
					}
				}
			}
		}

		/// <summary>
		/// Skips the surface walk when no entry in settings is "1", since nothing could change.
		/// </summary>
		private void ClearLowerLevelSettings(Dictionary<string, string> settings, IEnumerable<string> controlNames)
		{
			bool anySet = false;
			List<string> controlNamesList = new List<string>();
			foreach (string controlName in controlNames)
			{
				controlNamesList.Add(controlName);
			}
			if (controlNamesList.Count > 0)
			{
				foreach (KeyValuePair<string, string> pair in settings)
				{
					if (pair.Value == "1")
					{
						anySet = true;
						break;
					}
				}
				if (anySet)
				{
					PutSettingValueInLowerLevel(customizableViewOnDesignSurface, false, controlNamesList, settings);
				}
			}
		}

		/// <summary>
		/// Applies a ribbon cell; "2" is ignored. Availability is refreshed after either column
		/// because hiding forces availability to "0".
		/// </summary>
		private void ApplyRibbonCellValue(string fieldName, SettingsSelector provider)
		{
			DataRow row = _gridViewMain.GetFocusedDataRow();
			if (row != null)
			{
				int operatorId = (int)row["OperatorId"];
				string value = (string)row[fieldName];
				if (value != "2")
				{
					SetRibbonItemValuesInASingleOperator(provider, value, operatorId);
					SetupAvailabilityValues();
				}
			}
		}

		/// <summary>
		/// Applies the window-mode visibility and availability rules to the chosen tree nodes only,
		/// not to their descendants.
		/// </summary>
		private void SetRibbonItemValuesInASingleOperator(SettingsSelector provider, string value, int operatorId)
		{
			AdditionalSettings operatorSettings = _additionalSettings[operatorId];
			ICustomizationSettings setting = provider(operatorSettings);
			Dictionary<string, string> settingValues = setting.Settings;
			List<string> controlNames = GetFilteredListOfControlNamesFromSelectedRibbonItems();
			foreach (string controlName in controlNames)
			{
				settingValues[controlName] = value;
			}
			if (setting == operatorSettings.RibbonItemVisibility && value == "0")
			{
				Dictionary<string, string> availabilitySettings = operatorSettings.RibbonItemAvailability.Settings;
				foreach (string controlName in controlNames)
				{
					availabilitySettings[controlName] = "0";
				}
			}
			if (setting == operatorSettings.RibbonItemAvailability && value == "1")
			{
				Dictionary<string, string> visibilitySettings = operatorSettings.RibbonItemVisibility.Settings;
				Dictionary<string, string> availabilitySettings = operatorSettings.RibbonItemAvailability.Settings;
				foreach (string controlName in controlNames)
				{
					if (visibilitySettings.ContainsKey(controlName) && visibilitySettings[controlName] == "0")
					{
						availabilitySettings[controlName] = "0";
					}
				}
			}
		}

		private List<string> GetFilteredListOfControlNamesFromSelectedRibbonItems()
		{
			List<string> listOfRibbonItemNames = new List<string>();
			foreach (TreeListNode node in GetChosenTreeNodes())
			{
				listOfRibbonItemNames.Add(GetControlNameFromNode(node));
			}
			return listOfRibbonItemNames;
		}

		/// <summary>
		/// The checked nodes; when there are none, the focused node unless it is the auto-filter
		/// row.
		/// </summary>
		private IList<TreeListNode> GetChosenTreeNodes()
		{
			IList<TreeListNode> listOfSelectedNodes =
				_treeRibbon.GetSelectedNodes() ??
				new List<TreeListNode>();

			if (listOfSelectedNodes.Count == 0 && !_treeRibbon.IsAutoFilterNode(_treeRibbon.FocusedNode) &&
				_treeRibbon.FocusedNode != null)
				listOfSelectedNodes.Add(_treeRibbon.FocusedNode);

			return listOfSelectedNodes;
		}

		/// <summary>
		/// Walks the surface; once a listed control is reached, a "1" becomes "0" for it and for
		/// everything inside it. Example: list [panel] and settings {panel:"1", edit:"1",
		/// other:"1"}, with edit inside panel, turn panel and edit to "0" and leave other.
		/// </summary>
		private void PutSettingValueInLowerLevel(Control control, bool value, List<string> controlNamesList,
			Dictionary<string, string> settings)
		{
			string currentControlName = control.NameForCustomization();
			if (!value)
				value = controlNamesList.Contains(currentControlName);

			if (value && settings.ContainsKey(currentControlName) &&
				settings[currentControlName] == "1")
				settings[currentControlName] = "0";

			foreach (Control innerControl in control.Controls)
			{
				PutSettingValueInLowerLevel(innerControl, value, controlNamesList, settings);
			}
		}

		/// <summary>
		/// Exports without changing live settings. For each operator, window settings keep their
		/// non-default entries with dependents pruned, column visibility is copied whole and ribbon
		/// settings come from the tree walk; globals come from the current operator. When
		/// OptimaAccess.CIV is set, a temporary file is written and sent to the remote client path.
		/// </summary>
		private void btnCommonExport_Click(object sender, EventArgs e)
		{
			SaveOpenFileChooser fileChooser = new SaveOpenFileChooser(false) { AlwaysLocalForNonCiv = true };

			string path = fileChooser.GetXmlFileName();

			if (path != null)
			{
				Dictionary<int, AdditionalSettings> operatorsSettings = new Dictionary<int, AdditionalSettings>();
				AdditionalSettings settingsCopy, tempSettingsCopy;

				Dictionary<string, string> availability, visibility, requirement, tabulator;
				AdditionalSettings globalSettings;
				AdditionalSettingsStorage settingsStorage;

				foreach (int operatorId in _additionalSettings.Keys)
				{
					tempSettingsCopy = new AdditionalSettings();
					settingsCopy = _additionalSettings[operatorId];
					if (isCommonView)
					{
						// Availability and visibility go through the surface walk; the other
						// settings use the plain default filter.
						availability = CollectNewSettings(settingsCopy.Availability);
						visibility = CollectNewSettings(settingsCopy.Visibility);
						requirement = SaveNewSettings(settingsCopy.Requirement);
						tabulator = SaveNewSettings(settingsCopy.Tabulator);

						FillTreeSettings(availability, visibility, requirement, tabulator);

						tempSettingsCopy.Availability.Settings = availability;
						tempSettingsCopy.Visibility.Settings = visibility;
						tempSettingsCopy.Requirement.Settings = requirement;
						tempSettingsCopy.Tabulator.Settings = tabulator;

						tempSettingsCopy.ColumnChoice.Settings = SaveNewSettings(settingsCopy.ColumnChoice);
						tempSettingsCopy.AllowShowColumn.Settings = SaveNewSettings(settingsCopy.AllowShowColumn);
						tempSettingsCopy.ColumnVisibility.Settings.AddRange(settingsCopy.ColumnVisibility.Settings);
						tempSettingsCopy.ColumnRequirement.Settings = SaveNewSettings(settingsCopy.ColumnRequirement);
						tempSettingsCopy.ListCustomizationAvailability.Settings = SaveNewSettings(settingsCopy.ListCustomizationAvailability);
					}

					// Each CollectModifiedTreeSettings call replaces _newSettings, so the two
					// assignments get separate dictionaries.
					CollectModifiedTreeSettings(settingsCopy.RibbonItemAvailability);
					tempSettingsCopy.RibbonItemAvailability.Settings = _newSettings;
					CollectModifiedTreeSettings(settingsCopy.RibbonItemVisibility);
					tempSettingsCopy.RibbonItemVisibility.Settings = _newSettings;

					FillRibbonSettings(tempSettingsCopy.RibbonItemAvailability.Settings,
						tempSettingsCopy.RibbonItemVisibility.Settings);

					operatorsSettings[operatorId] = tempSettingsCopy;
				}

				globalSettings = new AdditionalSettings();
				if (isCommonView)
				{
					globalSettings.ToolTip.Settings = SaveNewSettings(CurrentSettings.ToolTip);
					globalSettings.ListCustomization.Settings = SaveNewSettings(CurrentSettings.ListCustomization);
				}

				settingsStorage = new AdditionalSettingsStorage();
				if (OptimaContext.Instance.OptimaAccess != null && OptimaContext.Instance.OptimaAccess.CIV)
				{
					var tempFile = Path.GetTempFileName();

					settingsStorage.Save(tempFile, operatorsSettings, globalSettings);

					var file = new RDPFileLib.RDPFile();
					file.SaveFileToRemoteClient(path, tempFile);

					File.Delete(tempFile);
				}
				else
					settingsStorage.Save(path, operatorsSettings, globalSettings);
			}
		}

		/// <summary>
		/// Clears the reset list and marks the form dirty before loading. When OptimaAccess.CIV is
		/// set, the file is downloaded to a temporary file; if deleting it fails, deletion is
		/// handed to the presenter context.
		/// </summary>
		private void btnCommonImport_Click(object sender, EventArgs e)
		{
			SaveOpenFileChooser fileChooser = new SaveOpenFileChooser(true) { AlwaysLocalForNonCiv = true };

			string path = fileChooser.GetXmlFileName();

			if (path != null)
			{
				_resetedOperatorsIds.Clear();

				ChangeTracker.MakeDirty();

				AdditionalSettingsStorage settingsStorage = new AdditionalSettingsStorage();

				if (OptimaContext.Instance.OptimaAccess != null && OptimaContext.Instance.OptimaAccess.CIV)
				{
					var tempFile = Path.GetTempFileName();

					var file = new RDPFileLib.RDPFile();

					file.UploadFileFromRemoteClient(path, tempFile);

					settingsStorage.Load(tempFile);
					try
					{
						File.Delete(tempFile);
					}
					catch
					{
						_basePresenter.Context.AddFileToDeleteOnDispose(tempFile, false);
					}
				}
				else
					settingsStorage.Load(path);

				// Operators in the file are merged; the global tooltip and list customization go
				// into the current operator's settings.
				CopyOperatorSettings(settingsStorage.ExportOperatorsSettings, _additionalSettings);

				CopySettingsValues(settingsStorage.Global.ToolTip, CurrentSettings.ToolTip);
				CopySettingsValues(settingsStorage.Global.ListCustomization, CurrentSettings.ListCustomization);

				RefreshSettings();
			}
		}

		/// <summary>
		/// For each imported operator also present here: every value, global ones included, is
		/// reset to its default, column visibility is restored from saved layouts, then the
		/// imported values are normalized and copied over. Keys missing from the file keep the
		/// default; operators not present here are skipped.
		/// </summary>
		private void CopyOperatorSettings(Dictionary<int, AdditionalSettings> importSetts, Dictionary<int, AdditionalSettings> operatorsSetts)
		{
			AdditionalSettings importSetting, operatorSetting;
			foreach (KeyValuePair<int, AdditionalSettings> importPair in importSetts)
			{
				if (_additionalSettings.ContainsKey(importPair.Key))
				{
					importSetting = importPair.Value;
					operatorSetting = operatorsSetts[importPair.Key];

					ResetSettValuesInSingleOperSetting(operatorSetting, true);

					if (isCommonView)
					{
						_settingsLinker.RestoreSavedColumnVisibility(_additionalSettings, new List<object>() { importPair.Key });
						CheckSettInOptComm(importSetting.Availability.Settings, importSetting.Visibility.Settings, importSetting.Requirement.Settings,
							importSetting.Tabulator.Settings);
					}
					CheckSettInOptCommRibbon(importSetting.RibbonItemAvailability.Settings, importSetting.RibbonItemVisibility.Settings);

					if (isCommonView)
					{
						CopySettingsValues(importSetting.Availability, operatorSetting.Availability);
						CopySettingsValues(importSetting.Visibility, operatorSetting.Visibility);
						CopySettingsValues(importSetting.Requirement, operatorSetting.Requirement);
						CopySettingsValues(importSetting.ColumnChoice, operatorSetting.ColumnChoice);
						CopySettingsValues(importSetting.Tabulator, operatorSetting.Tabulator);
						CopySettingsValues(importSetting.AllowShowColumn, operatorSetting.AllowShowColumn);
						CopySettingsValues(importSetting.ColumnVisibility, operatorSetting.ColumnVisibility);
						CopySettingsValues(importSetting.ColumnRequirement, operatorSetting.ColumnRequirement);
						CopySettingsValues(importSetting.ListCustomizationAvailability, operatorSetting.ListCustomizationAvailability);
					}
					CopySettingsValues(importSetting.RibbonItemAvailability, operatorSetting.RibbonItemAvailability);
					CopySettingsValues(importSetting.RibbonItemVisibility, operatorSetting.RibbonItemVisibility);
				}
			}
		}

		private void RefreshSettings()
		{
			if (_commonSettings)
			{
				ApplySelection();
			}
			else
			{
				ReflectTreeSelectionOnRibbonGrids();
			}
		}

		/// <summary>
		/// Normalizes values in place: hidden keys get availability, requirement and tabulator "0";
		/// unavailable keys get requirement and tabulator "0". Keys are gathered first so no
		/// dictionary is written while enumerated. Example: visibility {a:"0"} and availability
		/// {b:"0"} set requirement and tabulator of a and b, and availability of a, to "0".
		/// </summary>
		[Localizable(false)]
		private void CheckSettInOptComm(Dictionary<string, string> availabilitySetts, Dictionary<string, string> visibilitySetts,
			Dictionary<string, string> requirementSetts, Dictionary<string, string> tabulatorSetts)
		{
			List<string> hiddenKeys = new List<string>();
			List<string> unavailableKeys = new List<string>();

			visibilitySetts.ForEach(x => { if (x.Value == "0") hiddenKeys.Add(x.Key); });
			availabilitySetts.ForEach(x => { if (x.Value == "0") unavailableKeys.Add(x.Key); });
			unavailableKeys.ForEach(key =>
			{
				requirementSetts[key] = "0";
				tabulatorSetts[key] = "0";
			});
			hiddenKeys.ForEach(key =>
			{
				availabilitySetts[key] = "0";
				requirementSetts[key] = "0";
				tabulatorSetts[key] = "0";
			});
		}

		/// <summary>
		/// Like CheckSettInOptComm, but removes the dependent entries. Example: visibility {a:"0"},
		/// availability {a:"1", b:"0"} and requirement {a:"1", b:"1", c:"1"} end as availability
		/// {b:"0"} and requirement {c:"1"}.
		/// </summary>
		[Localizable(false)]
		private void FillTreeSettings(Dictionary<string, string> availabilitySetts, Dictionary<string, string> visibilitySetts,
			Dictionary<string, string> requirementSetts, Dictionary<string, string> tabulatorSetts)
		{
			List<string> hiddenKeys = new List<string>();
			List<string> unavailableKeys = new List<string>();

			visibilitySetts.ForEach(x => { if (x.Value == "0") hiddenKeys.Add(x.Key); });
			availabilitySetts.ForEach(x => { if (x.Value == "0") unavailableKeys.Add(x.Key); });
			unavailableKeys.ForEach(key =>
			{
				requirementSetts.RemoveIfContains(key);
				tabulatorSetts.RemoveIfContains(key);
			});
			hiddenKeys.ForEach(key =>
			{
				availabilitySetts.RemoveIfContains(key);
				requirementSetts.RemoveIfContains(key);
				tabulatorSetts.RemoveIfContains(key);
			});
		}

		/// <summary>
		/// Ribbon form: hidden keys get availability "0".
		/// </summary>
		[Localizable(false)]
		private void CheckSettInOptCommRibbon(Dictionary<string, string> availabilitySetts, Dictionary<string, string> visibilitySetts)
		{
			List<string> hiddenKeys = new List<string>();

			visibilitySetts.ForEach(x => { if (x.Value == "0") hiddenKeys.Add(x.Key); });
			hiddenKeys.ForEach(key => availabilitySetts[key] = "0");
		}

		/// <summary>
		/// Ribbon form of FillTreeSettings: hidden keys lose their availability entry.
		/// </summary>
		[Localizable(false)]
		private void FillRibbonSettings(Dictionary<string, string> availabilitySetts, Dictionary<string, string> visibilitySetts)
		{
			List<string> hiddenKeys = new List<string>();

			visibilitySetts.ForEach(x => { if (x.Value == "0") hiddenKeys.Add(x.Key); });
			hiddenKeys.ForEach(key => availabilitySetts.RemoveIfContains(key));
		}

		/// <summary>
		/// Merges: each source key overwrites the target, and target keys missing from the source
		/// remain.
		/// </summary>
		private void CopySettingsValues(ICustomizationSettings source, ICustomizationSettings target)
		{
			Dictionary<string, string> targetSettings = target.Settings;
			foreach (KeyValuePair<string, string> pair in source.Settings)
			{
				targetSettings[pair.Key] = pair.Value;
			}
		}

		/// <summary>
		/// Opens a multi-select operator lookup; the accept handler performs the reset.
		/// </summary>
		private void btnCommonReset_Click(object sender, EventArgs e)
		{
			using (OpeListaLoginView view = new OpeListaLoginView(Context))
			{
				view.LookupMode = true;
				view.CanAcceptManyItems = true;
				view.ItemAccepted += OnResetOperatorsAccepted;
				view.Text = view.Text + " - " + Properties.Resources.AdditionalSett_ResetOperatorsInfo;
				view.ShowDialog(this);
			}
		}

		private void OnResetOperatorsAccepted(object sender, EventArgs e)
		{
			// The handler unsubscribes itself; each selected key must be a boxed int.
			ILookupListView lookupView = (ILookupListView)sender;
			lookupView.ItemAccepted -= OnResetOperatorsAccepted;
			object[] selectedKeys = (object[])lookupView.SelectedItemsKeys;
			if (selectedKeys != null && selectedKeys.Length != 0)
			{
				ChangeTracker.MakeDirty();
				foreach (int operatorId in selectedKeys)
				{
					ResetOperatorSettings(_additionalSettings, false, operatorId);
					_resetedOperatorsIds.AddIfNotContains(operatorId);
				}
				// In a common view, saved column visibility is restored for the selected operators
				// after their values were reset.
				if (isCommonView)
				{
					_settingsLinker.RestoreSavedColumnVisibility(_additionalSettings, selectedKeys);
				}
				RefreshSettings();
			}
		}

		private void ResetOperatorSettings(Dictionary<int, AdditionalSettings> operatorsSettings, bool resetGlobal, int operatorId)
		{
			AdditionalSettings setting;
			if (operatorsSettings.TryGetValue(operatorId, out setting))
			{
				ResetSettValuesInSingleOperSetting(setting, resetGlobal);
				ResetListCustomizationAvailability(setting);
			}
		}

		/// <summary>
		/// Sets every existing key to its default in each setting, skipping global settings unless
		/// resetGlobal; the entries are kept, not removed. Keys are copied first so the dictionary
		/// is not written while its keys are enumerated.
		/// </summary>
		private void ResetSettValuesInSingleOperSetting(AdditionalSettings operatorSetting, bool resetGlobal)
		{
			List<string> keys = new List<string>();
			Dictionary<string, string> settings;
			string defaultValue;
			foreach (ICustomizationSettings setting in operatorSetting.AvailableSettings)
			{
				if (resetGlobal || !setting.Global)
				{
					settings = setting.Settings;
					defaultValue = setting.DefaultValue;
					keys.Clear();
					keys.AddRange(settings.Keys);
					foreach (string key in keys)
					{
						settings[key] = defaultValue;
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the entries from the view's customizable list names, each at the default; left
		/// empty when the view is not an ICustomizableListView.
		/// </summary>
		private void ResetListCustomizationAvailability(AdditionalSettings operatorSetting)
		{
			Dictionary<string, string> settings = operatorSetting.ListCustomizationAvailability.Settings;
			settings.Clear();
			ICustomizableListView listView = originalCustomizableView as ICustomizableListView;
			if (listView != null)
			{
				string defaultValue = operatorSetting.ListCustomizationAvailability.DefaultValue;
				foreach (string listName in listView.GetCustomizableListControlsNames())
				{
					settings.Add(listName, defaultValue);
				}
			}
		}

		/// <summary>
		/// Collapsing the ribbon group enters window mode: the tree is hidden, the ribbon picture
		/// is shown, the window-only columns become editable and the grid is rebound to the
		/// operator table that carries the detail relation.
		/// </summary>
		private void groupRibbon_Collapsed(object sender, EventArgs e)
		{
			if (isCommonView)
			{
				_commonSettings = true;
				_treeRibbon.Visible = false;
				_scrollableControlRibbonTree.Visible = true;
				_columnColumnChoice.OptionsColumn.AllowEdit = true;
				_columnRequired.OptionsColumn.AllowEdit = true;
				_columnTabulator.OptionsColumn.AllowEdit = true;
				_gridOperators.DataSource = _dtCommonForm;
			}
		}

		/// <summary>
		/// Expanding it clears the surface selection and enters ribbon mode.
		/// </summary>
		private void groupRibbon_Expanded(object sender, EventArgs e)
		{
			if (isCommonView)
			{
				ClearSelection();
				_commonSettings = false;
				ShowRibbonSettings();
			}
		}

		/// <summary>
		/// Ribbon mode: the tree replaces the picture, window-only columns become read-only, and
		/// the grid is rebound to the ribbon table and refilled from the tree selection.
		/// </summary>
		private void ShowRibbonSettings()
		{
			_treeRibbon.Visible = true;
			_scrollableControlRibbonTree.Visible = false;
			_columnColumnChoice.OptionsColumn.AllowEdit = false;
			_columnRequired.OptionsColumn.AllowEdit = false;
			_columnTabulator.OptionsColumn.AllowEdit = false;
			_gridOperators.DataSource = _dtRibbonItems;
			ReflectTreeSelectionOnRibbonGrids();
		}

		/// <summary>
		/// Resolves the list control and data provider from a provider list view directly, from a
		/// multi-list view by context id, or from an unbound list view by the single selected
		/// control. A customizable unbound list with no data gets a warning; otherwise missing
		/// parts throw. On OK the list info is saved, default entries are added and user columns
		/// re-registered, with only changed columns overwriting operator values.
		/// </summary>
		private void _uxCustomizeListButton_Click(object sender, EventArgs e)
		{
			ICustomizableListControl listControl = null;
			ICustomizableUnboundListControl unboundListControl = null;
			ICustomizableListDataProvider provider = null;
			string customizationName = String.Empty;

			ICustomizableProviderListView providerListView = originalCustomizableView as ICustomizableProviderListView;
			string[] nonCustomizableColumnNames;
			ListCustomizationSettings listCustomization;
			ListCustomizationInfo listCustomizationInfo;
			if (providerListView != null)
			{
				listControl = providerListView.CustomizableListControl;
				unboundListControl = listControl as ICustomizableUnboundListControl;
				provider = providerListView.DataProviderForCustomization;
			}
			else
			{
				ICustomizableMultiListView multiListView = originalCustomizableView as ICustomizableMultiListView;
				if (multiListView != null)
				{
					if (_availableContextId.HasValue)
					{
						listControl = multiListView.GetCustomizableListControl(_availableContextId.Value);
						unboundListControl = listControl as ICustomizableUnboundListControl;
						provider = multiListView.GetDataProviderForCustomization(_availableContextId.Value);
					}
				}
				else
				{
					ICustomizableUnboundListView unboundListView = originalCustomizableView as ICustomizableUnboundListView;
					if (unboundListView != null)
					{
						if (selectedControlNames.Count == 1)
						{
							unboundListControl = unboundListView.GetCustomizableUnboundListControl(selectedControlNames[0]);
							listControl = unboundListControl;
							provider = unboundListControl.CustomizableUnboundListDataProvider;
							customizationName = unboundListControl.CustomizationName;
						}
					}
				}
			}

			if (unboundListControl != null &&
				unboundListControl.CanCustomizeUnbound && !unboundListControl.DataReadyForCustomization)
			{
				Context.ViewManager.ShowMessage(MessageType.Warning, ListCustomizationResources.NoDataLoadedError);
			}
			else
			{
				if (listControl == null)
				{
					throw new InvalidOperationException("List control not set for columns customization.");
				}
				if (provider == null)
				{
					throw new InvalidOperationException("Data provider not set for columns customization.");
				}

				nonCustomizableColumnNames = listControl.CurrentNonCustomizedFieldNames;
				listCustomization = _additionalSettings[_currentOperatorID].ListCustomization;

				listCustomizationInfo = listCustomization.GetListCustomizationInfo((int)((IProceduralView)originalCustomizableView).ProcedureId,
					_availableContextId, customizationName);

				AddColumsToCustomExpressions(provider, listCustomizationInfo);

				using (UserColumnsSettingsView view = new UserColumnsSettingsView(Context, listCustomizationInfo, provider, nonCustomizableColumnNames))
				{
					if (Context.ViewManager.ShowDialog(this, view) == DialogResult.OK)
					{
						listCustomization.SaveListCustomizationInfo(view.ListCustomizationInfo);
						MakeDirty();

						if (view.ListCustomizationInfo.ColumnsInfo.Count > 0)
						{
							CreateDefaultEntriesForDefaultColumns(listControl);
						}

						RegisterUserColumns(listControl.CustomizationName, listControl.MainViewName, listControl.MainViewId,
							view.ListCustomizationInfo.ColumnsInfo, view.ChangedVisibleColumns, view.ChangedAvailableColumns);
					}
				}
			}
		}

		private void AddColumsToCustomExpressions(ICustomizableListDataProvider provider,
			ListCustomizationInfo listCustomizationInfo)
		{
			// The snapshot is taken only on first use per provider, so OnCancelled restores the
			// state from before any dialog in this session.
			if (!_providers.ContainsKey(provider))
			{
				_providers[provider] = listCustomizationInfo.ColumnsInfo.GetColumnExpressions();
				_providerJoinExpressions[provider] = listCustomizationInfo.TablesInfo.GetTablesExpression();
			}
		}

		/// <summary>
		/// Replaces all user columns of a list: old names are kept aside, user items removed
		/// everywhere, new items added and their settings written, settings of dropped columns
		/// removed, then the lists are sorted and the detail grid refreshed. A visible column gets
		/// index Int32.MaxValue and a hidden one -1.
		/// </summary>
		private void RegisterUserColumns(string listName, string mainViewName, int viewId,
			IEnumerable<UserColumnInfo> columnsInfo, ICollection<UserColumnInfo> visibilityColumns, ICollection<UserColumnInfo> availabilityColumns)
		{
			IEnumerable<string> currentColumns = GetUserColumnsForList(listName);

			RemoveAllUserColumnsData(listName);

			foreach (UserColumnInfo info in columnsInfo)
			{
				var visibleIndex = info.Visible ? Int32.MaxValue : -1;
				ColumnViewItem item = new ColumnViewItem(info.Caption, info.Alias, visibleIndex, listName, mainViewName, false, true, viewId, true);
				AddUserColumnViewItem(listName, item);

				bool canEditVisibility = visibilityColumns.Contains(info);
				bool canEditAvailability = availabilityColumns.Contains(info);
				AddColumnSettingValue(item.CustomizationName, info, canEditVisibility, canEditAvailability);
			}

			RemoveUnnecessaryColumns(listName, currentColumns);

			SortAllUserColumns(listName);

			RefreshColumnDetails();
		}

		private IEnumerable<string> GetUserColumnsForList(string listName)
		{
			var items = GetColumnListForControl(_listInfo, listName);
			// ToArray fixes the names now; RemoveAllUserColumnsData later removes the items a
			// deferred query would read.
			return items.Where(item => item.IsUserColumn).Select(item => item.CustomizationName).ToArray();
		}

		/// <summary>
		/// For each operator, allow-show and visibility are written from the column info when the
		/// dialog changed them or no entry exists. Example: a visible column absent from
		/// visibilityColumns keeps an operator's existing "0", while a new column gets "1".
		/// </summary>
		[Localizable(false)]
		private void AddColumnSettingValue(string itemCustomizationName, UserColumnInfo columnInfo, bool canEditVisibility, bool canEditAvailability)
		{
			foreach (var operatorSetting in _additionalSettings)
			{
				if (canEditAvailability || !operatorSetting.Value.AllowShowColumn.Settings.ContainsKey(itemCustomizationName))
				{
					operatorSetting.Value.AllowShowColumn.Settings[itemCustomizationName] = columnInfo.Available ? "1" : "0";
				}
				if (canEditVisibility || !operatorSetting.Value.ColumnVisibility.Settings.ContainsKey(itemCustomizationName))
				{
					operatorSetting.Value.ColumnVisibility.Settings[itemCustomizationName] = columnInfo.Visible ? "1" : "0";
				}
			}
		}

		/// <summary>
		/// Settings of user columns present before re-registration but absent after it are removed
		/// for all operators.
		/// </summary>
		private void RemoveUnnecessaryColumns(string listName, IEnumerable<string> currentColumns)
		{
			IEnumerable<string> allUserColumns = GetUserColumnsForList(listName);
			IEnumerable<string> unnecessaryCustomizationItemNames = currentColumns.Except(allUserColumns);
			foreach (var customizationItemName in unnecessaryCustomizationItemNames)
			{
				foreach (var operatorSetting in _additionalSettings)
				{
					operatorSetting.Value.AllowShowColumn.Settings.Remove(customizationItemName);
					operatorSetting.Value.ColumnVisibility.Settings.Remove(customizationItemName);
				}
			}
		}

		/// <summary>
		/// Lists with no column items yet in _listInfo or in an operator's map receive all
		/// available columns, and each operator lacking a visibility entry for one of them gets "1"
		/// when VisibleIndex &gt;= 0, else "0".
		/// </summary>
		[Localizable(false)]
		private void CreateDefaultEntriesForDefaultColumns(IColumnChoice columnChoice)
		{
			List<ColumnViewItem> viewDefaultColumns = columnChoice.AllAvailableColumnNames;
			if (viewDefaultColumns.Count > 0)
			{
				var defaultColumnsSetForView = new List<ColumnViewItem>();
				var userColumn = GetColumnListForControl(_listInfo, columnChoice.CustomizationName);
				if (userColumn.Count == 0)
				{
					foreach (var column in viewDefaultColumns)
					{
						userColumn.Add(column);
						defaultColumnsSetForView.AddIfNotContains(column);
					}
				}

				foreach (var mergedOperatorElements in _operatorListInfos)
				{
					var operatorColumns = GetColumnListForControl(mergedOperatorElements.Value, columnChoice.CustomizationName);
					if (operatorColumns.Count == 0)
					{
						foreach (var column in viewDefaultColumns)
						{
							operatorColumns.Add(column);
							defaultColumnsSetForView.AddIfNotContains(column);
						}
					}
				}

				foreach (var defaultColumn in defaultColumnsSetForView)
				{
					foreach (var operatorSettings in _additionalSettings)
					{
						if (!operatorSettings.Value.ColumnVisibility.Settings.ContainsKey(defaultColumn.CustomizationName))
						{
							operatorSettings.Value.ColumnVisibility.Settings[defaultColumn.CustomizationName] =
								defaultColumn.VisibleIndex >= 0 ? "1" : "0";
						}
					}
				}
			}
		}

		/// <summary>
		/// The same item instance goes into _listInfo and into every operator's list.
		/// </summary>
		private void AddUserColumnViewItem(string listName, ColumnViewItem item)
		{
			List<ColumnViewItem> userColumn = GetColumnListForControl(_listInfo, listName);
			userColumn.Add(item);

			foreach (var mergedOperatorElements in _operatorListInfos)
			{
				List<ColumnViewItem> operatorColumn = GetColumnListForControl(mergedOperatorElements.Value, listName);
				operatorColumn.Add(item);
			}
		}

		/// <summary>
		/// Get-or-create: a missing list name is added with an empty list, so a lookup also creates
		/// an entry.
		/// </summary>
		private static List<ColumnViewItem> GetColumnListForControl(IDictionary<string, List<ColumnViewItem>> listInfo,
			string userListName)
		{
			List<ColumnViewItem> userColumn;
			if (!listInfo.TryGetValue(userListName, out userColumn))
			{
				userColumn = new List<ColumnViewItem>();
				listInfo.Add(userListName, userColumn);
			}
			return userColumn;
		}

		private void RemoveAllUserColumnsData(string listName)
		{
			List<ColumnViewItem> userColumn;
			if (_listInfo.TryGetValue(listName, out userColumn))
			{
				userColumn.RemoveAll(item => item.IsUserColumn);
			}

			foreach (var mergedOperatorElements in _operatorListInfos)
			{
				List<ColumnViewItem> operatorColumn;
				if (mergedOperatorElements.Value.TryGetValue(listName, out operatorColumn))
				{
					operatorColumn.RemoveAll(item => item.IsUserColumn);
				}
			}
		}

		/// <summary>
		/// Sorts each operator's list with ColumnViewItemComparer; _listInfo keeps its order.
		/// </summary>
		private void SortAllUserColumns(string listName)
		{
			ColumnViewItemComparer comparer = new ColumnViewItemComparer();
			foreach (var mergedOperatorElements in _operatorListInfos)
			{
				List<ColumnViewItem> operatorColumn = GetColumnListForControl(mergedOperatorElements.Value, listName);
				operatorColumn.Sort(comparer);
			}
		}

		protected override void SelectionChanged(object sender, EventArgs e)
		{
			base.SelectionChanged(sender, e);
			RefreshColumnsButtonReadOnlyState();
		}

		/// <summary>
		/// The columns button is enabled when a provider list view allows provider customization,
		/// when a multi-list view with a context id allows it, or, for a single selection in an
		/// unbound list view, when the control can be customized or has no data source set.
		/// </summary>
		private void RefreshColumnsButtonReadOnlyState()
		{
			bool forceAllowProviderCustomization = false;

			ICustomizableProviderListView providerListView = originalCustomizableView as ICustomizableProviderListView;
			if (providerListView != null)
			{
				forceAllowProviderCustomization = providerListView.AllowProviderCustomization;
			}
			else
			{
				ICustomizableMultiListView multiListView = originalCustomizableView as ICustomizableMultiListView;
				if (multiListView != null)
				{
					forceAllowProviderCustomization = _availableContextId.HasValue && multiListView.GetAllowProviderCustomization(_availableContextId.Value);
				}
				else if (selectedControlNames.Count == 1)
				{
					ICustomizableUnboundListView unboundListView = originalCustomizableView as ICustomizableUnboundListView;
					if (unboundListView != null)
					{
						ICustomizableUnboundListControl unboundListControl =
							unboundListView.GetCustomizableUnboundListControl(selectedControlNames[0]);
						forceAllowProviderCustomization = unboundListControl != null && (unboundListControl.CanCustomizeUnbound || !unboundListControl.DataSourceSet);
					}
				}
			}

			_uxCustomizeListButton.ReadOnly = !forceAllowProviderCustomization;
		}

		/// <summary>
		/// The stored context id is used for list lookups and for the columns button state.
		/// </summary>
		protected override void ApplyContextId(int contextId)
		{
			base.ApplyContextId(contextId);
			_availableContextId = contextId;
			RefreshColumnsButtonReadOnlyState();
		}

		/// <summary>
		/// Returns the provider list view's control, or a multi-list view's control for the context
		/// id; null otherwise, including for unbound list views.
		/// </summary>
		private ICustomizableListControl GetProviderListeners()
		{
			ICustomizableListControl listControl = null;

			ICustomizableProviderListView providerListView = originalCustomizableView as ICustomizableProviderListView;
			if (providerListView != null)
			{
				listControl = providerListView.CustomizableListControl;
			}
			else if (_availableContextId.HasValue)
			{
				ICustomizableMultiListView multiListView = originalCustomizableView as ICustomizableMultiListView;
				if (multiListView != null)
				{
					listControl = multiListView.GetCustomizableListControl(_availableContextId.Value);
				}
			}
			return listControl;
		}

		private string GetControlNameFromList()
		{
			var listControl = GetProviderListeners();
			return listControl != null ? listControl.CustomizationName : string.Empty;
		}

		/// <summary>
		/// For user-column detail rows of this operator on the provider list, both edit flags
		/// follow the list's availability entry, where "1" means editable.
		/// </summary>
		private void ChangeProviderControlAvailability(int operatorId, ICustomizationSettings setting)
		{
			if (setting is ListCustomizationAvailabilitySettings)
			{
				foreach (DataRow row in _dtCommonFormDetail.Rows)
				{
					if ((bool)row["IsUserColumn"] && (int)row["OperatorId"] == operatorId)
					{
						var listName = GetControlNameFromList();
						if (!string.IsNullOrEmpty(listName) && (string)row["ListName"] == listName)
						{
							string value;
							if (setting.Settings.TryGetValue(listName, out value))
							{
								var isAvailable = value == "1";
								row["CanEditColumnAllowShow"] = isAvailable;
								row["CanEditColumnVisibility"] = isAvailable;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the control tree and wires grid, tree and button events; the level node ties
		/// _gridViewDetail to relation "Detail", which CreateDataSource must create under that
		/// name.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(AdditionalSettDesignView));
			GridLevelNode gridLevelNode1 = new GridLevelNode();
			splitContainerControl1 = new OpSplitContainerControl();
			flowLayoutPanel1 = new OpFlowLayoutPanel();
			_tabs = new OpGroup();
			_uxCustomizeListButton = new OpButton();
			_uxToolTipGroup = new OpGroup();
			_uxMemoToolTip = new OpTextArea();
			_gridOperators = new OpListGrid();
			_gridViewDetail = new OpGridListView();
			_columnDetailCaption = new OpGridColumn();
			_columnDetailLp = new OpGridColumn();
			_columnDetailVisible = new OpGridColumn();
			_chkDetailVisible = new OpCheckBoxRepositoryItem();
			_columnDetailAllowShow = new OpGridColumn();
			_chkDetailAllowShow = new OpCheckBoxRepositoryItem();
			_columnDetailRequired = new OpGridColumn();
			_chkDetailRequired = new OpCheckBoxRepositoryItem();
			_columnDetailViewId = new OpGridColumn();
			_gridViewMain = new OpGridListView();
			_columnOperator = new OpGridColumn();
			_columnVisible = new OpGridColumn();
			_chkVisible = new OpCheckBoxRepositoryItem();
			_columnAvailable = new OpGridColumn();
			_chkAvailable = new OpCheckBoxRepositoryItem();
			_columnRequired = new OpGridColumn();
			_chkRequired = new OpCheckBoxRepositoryItem();
			_columnColumnChoice = new OpGridColumn();
			_chkColumnChoice = new OpCheckBoxRepositoryItem();
			_columnTabulator = new OpGridColumn();
			_chkTabulator = new OpCheckBoxRepositoryItem();
			_columnListCustomizationAvailability = new OpGridColumn();
			_chkListCustomizationAvailability = new OpCheckBoxRepositoryItem();
			_btnCommonExport = new OpButton();
			_btnCommonImport = new OpButton();
			_btnCommonReset = new OpButton();
			_accordionControl = new OpAccordionContainer();
			groupRibbon = new OpGroup();
			_treeRibbon = new OpTreeList();
			_treeColumnDescription = new OpTreeListColumn();
			_globalImagesCollection = new OpImageListFromGlobalResource(components);
			_scrollableControlRibbonTree = new OpScrollableControl();
			groupWindow = new OpGroup();
			scrollableGroupWindowSettings = new OpScrollableControl();
			_anchorer = new OpAdvancedAnchorer(components);
			_sublistManager = new OpSublistManager();
			((ISupportInitialize)uxValidationProvider).BeginInit();
			((ISupportInitialize)uxStatusMessageProvider).BeginInit();
			((ISupportInitialize)uxHotKeyProvider).BeginInit();
			((ISupportInitialize)uxRibbon).BeginInit();
			((ISupportInitialize)splitContainerControl1).BeginInit();
			splitContainerControl1.SuspendLayout();
			flowLayoutPanel1.SuspendLayout();
			((ISupportInitialize)_tabs).BeginInit();
			_tabs.SuspendLayout();
			((ISupportInitialize)_uxToolTipGroup).BeginInit();
			_uxToolTipGroup.SuspendLayout();
			((ISupportInitialize)_uxMemoToolTip.Properties).BeginInit();
			((ISupportInitialize)_gridOperators).BeginInit();
			((ISupportInitialize)_gridViewDetail).BeginInit();
			((ISupportInitialize)_chkDetailVisible).BeginInit();
			((ISupportInitialize)_chkDetailAllowShow).BeginInit();
			((ISupportInitialize)_chkDetailRequired).BeginInit();
			((ISupportInitialize)_gridViewMain).BeginInit();
			((ISupportInitialize)_chkVisible).BeginInit();
			((ISupportInitialize)_chkAvailable).BeginInit();
			((ISupportInitialize)_chkRequired).BeginInit();
			((ISupportInitialize)_chkColumnChoice).BeginInit();
			((ISupportInitialize)_chkTabulator).BeginInit();
			((ISupportInitialize)_chkListCustomizationAvailability).BeginInit();
			_accordionControl.SuspendLayout();
			((ISupportInitialize)groupRibbon).BeginInit();
			groupRibbon.SuspendLayout();
			((ISupportInitialize)_treeRibbon).BeginInit();
			((ISupportInitialize)_globalImagesCollection).BeginInit();
			((ISupportInitialize)groupWindow).BeginInit();
			groupWindow.SuspendLayout();
			((ISupportInitialize)_anchorer).BeginInit();
			SuspendLayout();
			// 
			// uxSaveButton
			// 
			resources.ApplyResources(uxSaveButton, "uxSaveButton");
			uxSaveButton.ImageOptions.Image = (Image)resources.GetObject("uxSaveButton.ImageOptions.Image");
			uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			// 
			// uxCancelButton
			// 
			resources.ApplyResources(uxCancelButton, "uxCancelButton");
			uxCancelButton.ImageOptions.Image = (Image)resources.GetObject("uxCancelButton.ImageOptions.Image");
			uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			uxStatusMessageProvider.SetStatusMessage(uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			// 
			// uxRibbon
			// 
			uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(uxRibbon, "uxRibbon");
			// 
			// opSplitContainerControl1
			// 
			resources.ApplyResources(splitContainerControl1, "opSplitContainerControl1");
			splitContainerControl1.Name = "opSplitContainerControl1";
			splitContainerControl1.Panel1.Controls.Add(flowLayoutPanel1);
			splitContainerControl1.Panel1.MinSize = 240;
			resources.ApplyResources(splitContainerControl1.Panel1, "opSplitContainerControl1.Panel1");
			splitContainerControl1.Panel2.Controls.Add(_accordionControl);
			resources.ApplyResources(splitContainerControl1.Panel2, "opSplitContainerControl1.Panel2");
			splitContainerControl1.PersistenceMode = ControlSettingPersistenceMode.Always;
			splitContainerControl1.SplitterPosition = 502;
			// 
			// opFlowLayoutPanel1
			// 
			flowLayoutPanel1.Controls.Add(_tabs);
			resources.ApplyResources(flowLayoutPanel1, "opFlowLayoutPanel1");
			flowLayoutPanel1.Name = "opFlowLayoutPanel1";
			// 
			// uxToolBoxGroup
			// 
			_tabs.CollapsingEnabled = false;
			_tabs.Controls.Add(_uxCustomizeListButton);
			_tabs.Controls.Add(_uxToolTipGroup);
			_tabs.Controls.Add(_gridOperators);
			_tabs.Controls.Add(_btnCommonExport);
			_tabs.Controls.Add(_btnCommonImport);
			_tabs.Controls.Add(_btnCommonReset);
			resources.ApplyResources(_tabs, "uxToolBoxGroup");
			_tabs.Name = "uxToolBoxGroup";
			// 
			// uxUserColumnsSettings
			// 
			resources.ApplyResources(_uxCustomizeListButton, "uxUserColumnsSettings");
			_uxCustomizeListButton.ImageOptions.Image = (Image)resources.GetObject("uxUserColumnsSettings.ImageOptions.Image");
			_uxCustomizeListButton.Name = "uxUserColumnsSettings";
			_uxCustomizeListButton.Click += _uxCustomizeListButton_Click;
			// 
			// uxToolTipGroup
			// 
			_uxToolTipGroup.CollapsingEnabled = false;
			_uxToolTipGroup.Controls.Add(_uxMemoToolTip);
			resources.ApplyResources(_uxToolTipGroup, "uxToolTipGroup");
			_uxToolTipGroup.Name = "uxToolTipGroup";
			// 
			// uxToolTipMemo
			// 
			resources.ApplyResources(_uxMemoToolTip, "uxToolTipMemo");
			_uxMemoToolTip.MenuManager = uxRibbon;
			_uxMemoToolTip.Name = "uxToolTipMemo";
			_uxMemoToolTip.Properties.ScrollBars = ScrollBars.None;
			_uxMemoToolTip.Enter += MemoToolTip_Enter;
			_uxMemoToolTip.Leave += MemoToolTip_Leave;
			// 
			// uxOperatorsGrid
			// 
			_gridOperators.ContainerControl = this;
			gridLevelNode1.LevelTemplate = _gridViewDetail;
			gridLevelNode1.RelationName = "Detail";
			_gridOperators.LevelTree.Nodes.AddRange(new GridLevelNode[] { gridLevelNode1 });
			resources.ApplyResources(_gridOperators, "uxOperatorsGrid");
			_gridOperators.MainView = _gridViewMain;
			_gridOperators.MenuManager = uxRibbon;
			_gridOperators.Name = "uxOperatorsGrid";
			_gridOperators.PersistenceMode = ControlSettingPersistenceMode.Always;
			_gridOperators.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				_chkVisible,
				_chkAvailable,
				_chkRequired,
				_chkColumnChoice,
				_chkDetailVisible,
				_chkDetailAllowShow,
				_chkDetailRequired,
				_chkTabulator,
				_chkListCustomizationAvailability});
			_gridOperators.ViewCollection.AddRange(new BaseView[] {
				_gridViewDetail,
				_gridViewMain});
			// 
			// uxOperatorsGrid_DetailView
			// 
			_gridViewDetail.Columns.AddRange(new GridColumn[] {
				_columnDetailCaption,
				_columnDetailLp,
				_columnDetailVisible,
				_columnDetailAllowShow,
				_columnDetailRequired,
				_columnDetailViewId});
			_gridViewDetail.GridControl = _gridOperators;
			_gridViewDetail.Name = "uxOperatorsGrid_DetailView";
			_gridViewDetail.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
			_gridViewDetail.OptionsBehavior.AllowAddSerial = false;
			_gridViewDetail.OptionsBehavior.AllowCloneRows = false;
			_gridViewDetail.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
			_gridViewDetail.OptionsBehavior.AllowEditRows = false;
			_gridViewDetail.OptionsBehavior.AllowRowPreview = false;
			_gridViewDetail.OptionsBehavior.AllowSelectRows = false;
			_gridViewDetail.OptionsDetail.EnableMasterViewMode = true;
			_gridViewDetail.OptionsDetail.ShowDetailTabs = false;
			_gridViewDetail.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
			_gridViewDetail.OptionsSelection.CheckBoxMultiSelect = false;
			_gridViewDetail.OptionsView.ShowFooter = false;
			_gridViewDetail.OptionsView.ShowGroupPanel = false;
			_gridViewDetail.SortInfo.AddRange(new GridColumnSortInfo[] {
				new GridColumnSortInfo(_columnDetailLp, DevExpress.Data.ColumnSortOrder.Ascending)});
			_gridViewDetail.RowCellStyle += _gridView_RowCellStyle;
			_gridViewDetail.ShowingEditor += _gridViewDetail_ShowingEditor;
			_gridViewDetail.CellValueChanged += OnGridView_CellValueChanged;
			_gridViewDetail.CellValueChanging += OnGridView_CellValueChanging;
			// 
			// uxOperatorsGrid_DetailView_ColumnName
			// 
			resources.ApplyResources(_columnDetailCaption, "uxOperatorsGrid_DetailView_ColumnName");
			_columnDetailCaption.FieldName = "Caption";
			_columnDetailCaption.Name = "uxOperatorsGrid_DetailView_ColumnName";
			_columnDetailCaption.OptionsColumn.AllowShowHide = false;
			// 
			// uxOperatorsGrid_DetailView_Lp
			// 
			resources.ApplyResources(_columnDetailLp, "uxOperatorsGrid_DetailView_Lp");
			_columnDetailLp.FieldName = "Lp";
			_columnDetailLp.Name = "uxOperatorsGrid_DetailView_Lp";
			_columnDetailLp.OptionsColumn.AllowShowHide = false;
			// 
			// uxOperatorsGrid_DetailView_Visible
			// 
			resources.ApplyResources(_columnDetailVisible, "uxOperatorsGrid_DetailView_Visible");
			_columnDetailVisible.ColumnEdit = _chkDetailVisible;
			_columnDetailVisible.FieldName = "ColumnVisibility";
			_columnDetailVisible.Name = "uxOperatorsGrid_DetailView_Visible";
			_columnDetailVisible.OptionsColumn.AllowEdit = true;
			// 
			// uxColumnEditDetailVisible
			// 
			resources.ApplyResources(_chkDetailVisible, "uxColumnEditDetailVisible");
			_chkDetailVisible.Name = "uxColumnEditDetailVisible";
			// 
			// uxOperatorsGrid_DetailView_AllowShow
			// 
			resources.ApplyResources(_columnDetailAllowShow, "uxOperatorsGrid_DetailView_AllowShow");
			_columnDetailAllowShow.ColumnEdit = _chkDetailAllowShow;
			_columnDetailAllowShow.FieldName = "ColumnAllowShow";
			_columnDetailAllowShow.Name = "uxOperatorsGrid_DetailView_AllowShow";
			_columnDetailAllowShow.OptionsColumn.AllowEdit = true;
			// 
			// uxColumnEditDetailAllowShow
			// 
			resources.ApplyResources(_chkDetailAllowShow, "uxColumnEditDetailAllowShow");
			_chkDetailAllowShow.Name = "uxColumnEditDetailAllowShow";
			// 
			// uxOperatorsGrid_DetailView_Required
			// 
			resources.ApplyResources(_columnDetailRequired, "uxOperatorsGrid_DetailView_Required");
			_columnDetailRequired.ColumnEdit = _chkDetailRequired;
			_columnDetailRequired.FieldName = "ColumnRequired";
			_columnDetailRequired.Name = "uxOperatorsGrid_DetailView_Required";
			_columnDetailRequired.OptionsColumn.AllowEdit = true;
			// 
			// uxColumnEditDetailRequired
			// 
			resources.ApplyResources(_chkDetailRequired, "uxColumnEditDetailRequired");
			_chkDetailRequired.Name = "uxColumnEditDetailRequired";
			// 
			// uxOperatorsGrid_DetailView_ViewId
			// 
			resources.ApplyResources(_columnDetailViewId, "uxOperatorsGrid_DetailView_ViewId");
			_columnDetailViewId.FieldName = "ViewId";
			_columnDetailViewId.Name = "uxOperatorsGrid_DetailView_ViewId";
			// 
			// uxOperatorsGrid_GridView
			// 
			_gridViewMain.Columns.AddRange(new GridColumn[] {
				_columnOperator,
				_columnVisible,
				_columnAvailable,
				_columnRequired,
				_columnColumnChoice,
				_columnTabulator,
				_columnListCustomizationAvailability});
			_gridViewMain.GridControl = _gridOperators;
			_gridViewMain.Name = "uxOperatorsGrid_GridView";
			_gridViewMain.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
			_gridViewMain.OptionsBehavior.AllowAddSerial = false;
			_gridViewMain.OptionsBehavior.AllowCloneRows = false;
			_gridViewMain.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
			_gridViewMain.OptionsBehavior.AllowEditRows = false;
			_gridViewMain.OptionsBehavior.AllowRowPreview = false;
			_gridViewMain.OptionsBehavior.AllowSelectRows = false;
			_gridViewMain.OptionsDetail.EnableMasterViewMode = true;
			_gridViewMain.OptionsDetail.ShowDetailTabs = false;
			_gridViewMain.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
			_gridViewMain.OptionsSelection.CheckBoxMultiSelect = false;
			_gridViewMain.OptionsView.ShowGroupPanel = false;
			_gridViewMain.SortInfo.AddRange(new GridColumnSortInfo[] {
				new GridColumnSortInfo(_columnOperator, DevExpress.Data.ColumnSortOrder.Ascending)});
			_gridViewMain.RowCellStyle += _gridView_RowCellStyle;
			_gridViewMain.ShowingEditor += _gridViewMain_ShowingEditor;
			_gridViewMain.CellValueChanged += OnGridView_CellValueChanged;
			_gridViewMain.BeforeLoadLayout += _gridViewMain_BeforeLoadLayout;
			// 
			// uxOperatorsGrid_uxOperator
			// 
			resources.ApplyResources(_columnOperator, "uxOperatorsGrid_uxOperator");
			_columnOperator.FieldName = "Operator";
			_columnOperator.Name = "uxOperatorsGrid_uxOperator";
			_columnOperator.OptionsColumn.AllowShowHide = false;
			// 
			// uxOperatorsGrid_Visible
			// 
			resources.ApplyResources(_columnVisible, "uxOperatorsGrid_Visible");
			_columnVisible.ColumnEdit = _chkVisible;
			_columnVisible.FieldName = "Visible";
			_columnVisible.Name = "uxOperatorsGrid_Visible";
			_columnVisible.OptionsColumn.AllowEdit = true;
			// 
			// uxColumnEditVisible
			// 
			resources.ApplyResources(_chkVisible, "uxColumnEditVisible");
			_chkVisible.Name = "uxColumnEditVisible";
			// 
			// uxOperatorsGrid_Available
			// 
			resources.ApplyResources(_columnAvailable, "uxOperatorsGrid_Available");
			_columnAvailable.ColumnEdit = _chkAvailable;
			_columnAvailable.FieldName = "Available";
			_columnAvailable.Name = "uxOperatorsGrid_Available";
			_columnAvailable.OptionsColumn.AllowEdit = true;
			// 
			// uxColumnEditAvailable
			// 
			resources.ApplyResources(_chkAvailable, "uxColumnEditAvailable");
			_chkAvailable.Name = "uxColumnEditAvailable";
			// 
			// uxOperatorsGrid_Required
			// 
			resources.ApplyResources(_columnRequired, "uxOperatorsGrid_Required");
			_columnRequired.ColumnEdit = _chkRequired;
			_columnRequired.FieldName = "Required";
			_columnRequired.Name = "uxOperatorsGrid_Required";
			_columnRequired.OptionsColumn.AllowEdit = true;
			// 
			// uxColumnEditRequired
			// 
			resources.ApplyResources(_chkRequired, "uxColumnEditRequired");
			_chkRequired.Name = "uxColumnEditRequired";
			// 
			// uxOperatorsGrid_ColumnChoice
			// 
			resources.ApplyResources(_columnColumnChoice, "uxOperatorsGrid_ColumnChoice");
			_columnColumnChoice.ColumnEdit = _chkColumnChoice;
			_columnColumnChoice.FieldName = "ColumnChoice";
			_columnColumnChoice.Name = "uxOperatorsGrid_ColumnChoice";
			_columnColumnChoice.OptionsColumn.AllowEdit = true;
			// 
			// uxColumnEditColumnChoice
			// 
			resources.ApplyResources(_chkColumnChoice, "uxColumnEditColumnChoice");
			_chkColumnChoice.Name = "uxColumnEditColumnChoice";
			// 
			// uxOperatorsGrid_Tabulator
			// 
			resources.ApplyResources(_columnTabulator, "uxOperatorsGrid_Tabulator");
			_columnTabulator.ColumnEdit = _chkTabulator;
			_columnTabulator.FieldName = "Tabulator";
			_columnTabulator.Name = "uxOperatorsGrid_Tabulator";
			_columnTabulator.OptionsColumn.AllowEdit = true;
			_columnTabulator.PrecedingColumn = _columnColumnChoice;
			// 
			// uxColumnEditTabulator
			// 
			resources.ApplyResources(_chkTabulator, "uxColumnEditTabulator");
			_chkTabulator.Name = "uxColumnEditTabulator";
			// 
			// uxOperatorsGrid_ListCustomizationAvailability
			// 
			resources.ApplyResources(_columnListCustomizationAvailability, "uxOperatorsGrid_ListCustomizationAvailability");
			_columnListCustomizationAvailability.ColumnEdit = _chkListCustomizationAvailability;
			_columnListCustomizationAvailability.FieldName = "ListCustomizationAvailability";
			_columnListCustomizationAvailability.Name = "uxOperatorsGrid_ListCustomizationAvailability";
			_columnListCustomizationAvailability.OptionsColumn.AllowEdit = true;
			// 
			// uxColumnEditListCustomizationAvailability
			// 
			resources.ApplyResources(_chkListCustomizationAvailability, "uxColumnEditListCustomizationAvailability");
			_chkListCustomizationAvailability.Name = "uxColumnEditListCustomizationAvailability";
			// 
			// uxExport
			// 
			resources.ApplyResources(_btnCommonExport, "uxExport");
			_btnCommonExport.ImageOptions.Image = (Image)resources.GetObject("uxExport.ImageOptions.Image");
			_btnCommonExport.Name = "uxExport";
			_btnCommonExport.Click += btnCommonExport_Click;
			// 
			// uxImport
			// 
			resources.ApplyResources(_btnCommonImport, "uxImport");
			_btnCommonImport.ImageOptions.Image = (Image)resources.GetObject("uxImport.ImageOptions.Image");
			_btnCommonImport.Name = "uxImport";
			_btnCommonImport.Click += btnCommonImport_Click;
			// 
			// uxReset
			// 
			resources.ApplyResources(_btnCommonReset, "uxReset");
			_btnCommonReset.ImageOptions.Image = (Image)resources.GetObject("uxReset.ImageOptions.Image");
			_btnCommonReset.Name = "uxReset";
			_btnCommonReset.Click += btnCommonReset_Click;
			// 
			// opAccordionContainer1
			// 
			_accordionControl.Controls.Add(groupRibbon);
			_accordionControl.Controls.Add(groupWindow);
			_accordionControl.DefaultExpandedGroup = groupWindow;
			resources.ApplyResources(_accordionControl, "opAccordionContainer1");
			_accordionControl.Name = "opAccordionContainer1";
			// 
			// groupRibbon
			// 
			_anchorer.SetAnchorProportions(groupRibbon, new AnchorProportions(0, 0, 100, 0));
			groupRibbon.Controls.Add(_treeRibbon);
			groupRibbon.Controls.Add(_scrollableControlRibbonTree);
			resources.ApplyResources(groupRibbon, "groupRibbon");
			groupRibbon.Name = "groupRibbon";
			groupRibbon.ShowUncollapsibleAreaSeparatorInDesign = true;
			groupRibbon.TopDownCollapse = false;
			groupRibbon.UncollapsibleAreaAlwaysAtTheBottom = false;
			groupRibbon.UncollapsibleAreaHeight = 90;
			groupRibbon.Collapsed += groupRibbon_Collapsed;
			groupRibbon.Expanded += groupRibbon_Expanded;
			// 
			// uxTree
			// 
			_treeRibbon.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				_treeColumnDescription});
			_treeRibbon.ContainerControl = this;
			resources.ApplyResources(_treeRibbon, "uxTree");
			_treeRibbon.FocusedNodeIsDirty = false;
			_treeRibbon.Name = "uxTree";
			_treeRibbon.OptionsBehavior.AllowAddItems = false;
			_treeRibbon.OptionsBehavior.AllowCloneItems = false;
			_treeRibbon.OptionsBehavior.AllowDeleteItems = false;
			_treeRibbon.OptionsBehavior.AllowEditItems = false;
			_treeRibbon.OptionsBehavior.AllowExpandOnDblClick = true;
			_treeRibbon.OptionsBehavior.AllowResetLayout = false;
			_treeRibbon.OptionsBehavior.AllowSummaries = false;
			_treeRibbon.OptionsMenu.EnableColumnMenu = false;
			_treeRibbon.OptionsMenu.EnableFooterMenu = false;
			_treeRibbon.OptionsSelection.CheckBoxMultiSelect = true;
			_treeRibbon.OptionsSelection.EnableAppearanceFocusedCell = false;
			_treeRibbon.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
			_treeRibbon.OptionsView.ShowColumns = false;
			_treeRibbon.OptionsView.ShowRoot = true;
			_treeRibbon.OptionsView.ShowSummaryFooter = false;
			_treeRibbon.SelectImageList = _globalImagesCollection;
			_treeRibbon.CheckBoxSelectionChanged += OnTreeCheckBoxSelectionChanged;
			_treeRibbon.FocusedNodeChanged += OnTreeFocusedNodeChanged;
			// 
			// uxTreeColumn_Description
			// 
			resources.ApplyResources(_treeColumnDescription, "uxTreeColumn_Description");
			_treeColumnDescription.FieldName = "Description";
			_treeColumnDescription.Name = "uxTreeColumn_Description";
			_treeColumnDescription.OptionsColumn.AllowSort = false;
			// 
			// uxGlobalImages
			// 
			resources.ApplyResources(_globalImagesCollection, "uxGlobalImages");
			// 
			// opScrollableControl2
			// 
			resources.ApplyResources(_scrollableControlRibbonTree, "opScrollableControl2");
			_scrollableControlRibbonTree.Name = "opScrollableControl2";
			// 
			// groupWindow
			// 
			_anchorer.SetAnchorProportions(groupWindow, new AnchorProportions(0, 0, 100, 0));
			groupWindow.Controls.Add(scrollableGroupWindowSettings);
			resources.ApplyResources(groupWindow, "groupWindow");
			groupWindow.Name = "groupWindow";
			groupWindow.ShowUncollapsibleAreaSeparatorInDesign = true;
			groupWindow.TopDownCollapse = false;
			groupWindow.UncollapsibleAreaAlwaysAtTheBottom = false;
			groupWindow.UncollapsibleAreaHeight = 97;
			// 
			// opScrollableControl1
			// 
			resources.ApplyResources(scrollableGroupWindowSettings, "opScrollableControl1");
			scrollableGroupWindowSettings.Name = "opScrollableControl1";
			// 
			// opSublistManager1
			// 
			_sublistManager.ContainerControl = this;
			// 
			// AdditionalSettDesignView
			// 
			AutoPersistSettingsForChildren = false;
			resources.ApplyResources(this, "$this");
			Controls.Add(splitContainerControl1);
			Customizable = false;
			EnableUserCustomizationByDefault = false;
			FormBorderStyle = FormBorderStyle.Sizable;
			Name = "AdditionalSettDesignView";
			Controls.SetChildIndex(uxCancelButton, 0);
			Controls.SetChildIndex(uxSaveButton, 0);
			Controls.SetChildIndex(uxRibbon, 0);
			Controls.SetChildIndex(splitContainerControl1, 0);
			((ISupportInitialize)uxValidationProvider).EndInit();
			((ISupportInitialize)uxStatusMessageProvider).EndInit();
			((ISupportInitialize)uxHotKeyProvider).EndInit();
			((ISupportInitialize)uxRibbon).EndInit();
			((ISupportInitialize)splitContainerControl1).EndInit();
			splitContainerControl1.ResumeLayout(false);
			flowLayoutPanel1.ResumeLayout(false);
			((ISupportInitialize)_tabs).EndInit();
			_tabs.ResumeLayout(false);
			((ISupportInitialize)_uxToolTipGroup).EndInit();
			_uxToolTipGroup.ResumeLayout(false);
			((ISupportInitialize)_uxMemoToolTip.Properties).EndInit();
			((ISupportInitialize)_gridOperators).EndInit();
			((ISupportInitialize)_gridViewDetail).EndInit();
			((ISupportInitialize)_chkDetailVisible).EndInit();
			((ISupportInitialize)_chkDetailAllowShow).EndInit();
			((ISupportInitialize)_chkDetailRequired).EndInit();
			((ISupportInitialize)_gridViewMain).EndInit();
			((ISupportInitialize)_chkVisible).EndInit();
			((ISupportInitialize)_chkAvailable).EndInit();
			((ISupportInitialize)_chkRequired).EndInit();
			((ISupportInitialize)_chkColumnChoice).EndInit();
			((ISupportInitialize)_chkTabulator).EndInit();
			((ISupportInitialize)_chkListCustomizationAvailability).EndInit();
			_accordionControl.ResumeLayout(false);
			((ISupportInitialize)groupRibbon).EndInit();
			groupRibbon.ResumeLayout(false);
			((ISupportInitialize)_treeRibbon).EndInit();
			((ISupportInitialize)_globalImagesCollection).EndInit();
			((ISupportInitialize)groupWindow).EndInit();
			groupWindow.ResumeLayout(false);
			((ISupportInitialize)_anchorer).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private void OnFlowLayoutPanel1SizeChanged(object sender, EventArgs e)
		{
			AdjustTabSize();
		}

		/// <summary>
		/// Signature shared by the Provide* methods.
		/// </summary>
		private delegate ICustomizationSettings SettingsSelector(AdditionalSettings setting);
	}
}
