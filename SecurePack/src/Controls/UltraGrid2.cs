/*
 * Extends the Infragistics grid with designer-exposed switches for filtering, the column chooser,
 * the group panel, row selection and a right-click context menu, most of which read and write the
 * grid's DisplayLayout directly. The constructor applies fixed layout defaults and hooks the
 * mouse, layout, filter and activation events. After each layout initialization, the chosen
 * auto-selection mode is applied and a counter event reports the bound and visible row counts;
 * that event is raised again whenever a row filter changes. A right-click selects the row under
 * the cursor before the menu opens, and disposal notifies subscribers before the base grid is torn
 * down.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using SecurePack;
using SecurePack.Logic;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

namespace SecurePack.Controls
{
	public class UltraGrid2 : Infragistics.Win.UltraWinGrid.UltraGrid
	{
		/// <summary>
		/// Mode applied by _ApplyGridRowSelectionMode on every layout init; none clears any
		/// selection.
		/// </summary>
		private UltraGrid2.RowSelectionMode m_AlwaysSelectRowAfterInitMode = UltraGrid2.RowSelectionMode.none;
		private Infragistics.Win.DefaultableBoolean m_AllowFiltering = Infragistics.Win.DefaultableBoolean.True;
		private bool m_DisableDoubleClick = false;
		private bool m_AllowColumnChooser = true;
		private bool m_AllowContextMenu = true;
		private bool m_ShowGroupPanel = true;
		/// <summary>
		/// Cached multiselect flag; _SelectionDisabled reads it to choose Extended or Single when
		/// selection is turned back on.
		/// </summary>
		private bool m_AllowMultiselect = false;
		/// <summary>
		/// Set on each mouse-up that lands on a grid element: true when a data-bound row was under
		/// the cursor, false otherwise, and unchanged when no element was hit.
		/// </summary>
		private bool m_RowAreaClicked;
		private ContextMenuStrip contextMenuStrip;

		#region Events

		public event EventHandler<EventArgs> GridDispose;
		public event EventHandler<CustomGridEventArgs> GridItemCounterValueChanged;

		protected virtual void OnGridDispose(object sender, EventArgs e) { if (GridDispose != null) GridDispose(this, e); }
		protected virtual void OnGridItemCounterValueChanged(object sender, CustomGridEventArgs e) { if (GridItemCounterValueChanged != null) GridItemCounterValueChanged(this, e); }

		#endregion Eventy

		public UltraGrid2()
		{
			InitializeComponent();
			this.DrawFilter = SecurePack.Logic.AppUITweaks.HideFocusRect;

			this.MouseUp += new MouseEventHandler(Grid_MouseUp);
			this.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(Grid_InitializeLayout);
			this.BeforeColumnChooserDisplayed += new Infragistics.Win.UltraWinGrid.BeforeColumnChooserDisplayedEventHandler(Grid_BeforeColumnChooserDisplayed);
			this.AfterRowFilterChanged += new AfterRowFilterChangedEventHandler(Grid_AfterRowFilterChanged);
			this.AfterRowActivate += new EventHandler(Grid_AfterRowActivate);
		}

		private void Grid_AfterRowActivate(object sender, EventArgs e)
		{
			// With row selection set to None, a row can still become active; clearing ActiveRow
			// right away keeps any row from staying active.
			if (this._SelectionDisabled)
				this.ActiveRow = null;
		}

		private void Grid_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
		{
			// Uses the two-count constructor, so subscribers receive SelectedItemsCount as null.
			this.OnGridItemCounterValueChanged(this, new CustomGridEventArgs(this._BoundItemsCount, _VisibleItemsCount));
		}

		private void Grid_BeforeColumnChooserDisplayed(object sender, Infragistics.Win.UltraWinGrid.BeforeColumnChooserDisplayedEventArgs e)
		{
			if (!this.m_AllowColumnChooser)
			{
				e.Cancel = true;
				return;
			}

			var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)sender;

			// BeginInvoke queues the move on the grid's message loop, so it runs after this
			// handler returns rather than inside the event.
			grid.BeginInvoke(new PositionColumnChooserDialogDelegate(PositionColumnChooserDialog), e.Dialog, grid);
		}

		private void Grid_MouseUp(object sender, MouseEventArgs e)
		{
			UIElement elementClicked = null;
			Infragistics.Win.UltraWinGrid.UltraGridRow row = null;

			Point point = e.Location;
			// Hit-test in grid client coordinates; GetContext walks from the element to the row it
			// belongs to, if any.
			elementClicked = ((Infragistics.Win.UltraWinGrid.UltraGrid)sender).DisplayLayout.UIElement.ElementFromPoint(point);
			if (elementClicked != null)
			{
				row = (UltraGridRow)elementClicked.GetContext(typeof(UltraGridRow));
				// Rows with no ListObject have no bound data item behind them, so they count as
				// empty area both for _RowAreaClicked and for the selection below.
				if (row != null && row.ListObject == null)
					row = null;

				m_RowAreaClicked = (row != null);

				if (e.Button == MouseButtons.Right)
				{
					// A right-click on an unselected row replaces the selection with that row, so
					// the menu acts on it; right-clicking an already selected row keeps a
					// multi-row selection intact.
					if (row != null && row.Selected == false)
					{
						this.Selected.Rows.Clear();
						row.Selected = true;
						row.Activated = true;
					}

					// The menu opens even when the click hit empty grid space, as long as some
					// element was under the cursor.
					if (this.m_AllowContextMenu && contextMenuStrip != null)
						this.contextMenuStrip.Show(this, point);
				}
			}
		}

		private void Grid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			_ApplyGridRowSelectionMode();
			this.OnGridItemCounterValueChanged(this, new CustomGridEventArgs(this._BoundItemsCount, _VisibleItemsCount));
		}

		private int _VisibleItemsCount
		{
			get
			{
				// Example: 10 rows with 3 passing the filter give 3. When the non-group-by count
				// is 0 or less, FilteredInRowCount is returned instead, which counts filtered-in
				// rows of every kind in the top collection.
				int filteredCount = this.Rows.FilteredInNonGroupByRowCount;
				if (filteredCount <= 0)
					return this.Rows.FilteredInRowCount;
				return filteredCount;
			}
		}

		private int _BoundItemsCount
		{
			// Counts rows in the layout's root collection, regardless of filtering.
			get { return this.DisplayLayout.Rows.Count; }
		}

		private int _SelectedItemsCount
		{
			get { return this.Selected.Rows.Count; }
		}

		/// <summary>
		/// Reflects the most recent mouse-up; Grid_MouseUp is attached in the constructor, so
		/// MouseUp handlers a form adds later see the value for the current click.
		/// </summary>
		public bool _RowAreaClicked
		{
			get { return this.m_RowAreaClicked; }
		}

		#region Properties

		[Localizable(true)]
		[Category("_Grid"), Description("Zpusob vyberu zaznamu po bindingu dat")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(UltraGrid2.RowSelectionMode.none)]
		public UltraGrid2.RowSelectionMode _AlwaysSelectRowAfterInitMode
		{
			get { return this.m_AlwaysSelectRowAfterInitMode; }
			set { this.m_AlwaysSelectRowAfterInitMode = value; }
		}

		[Localizable(true)]
		[Category("_Grid"), Description("Kontextove menu, ktere se vyvola pravym tlacitkem mysi")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(null)]
		public ContextMenuStrip _ContextMenuStrip
		{
			get { return this.contextMenuStrip; }
			set { this.contextMenuStrip = value; }
		}

		[Localizable(true)]
		[Category("_RUltraGrid")]
		[Description("Zakazat double click")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool _DisableDoubleClick
		{
			get { return this.m_DisableDoubleClick; }
			set { this.m_DisableDoubleClick = value; }
		}

		[Localizable(true)]
		[Category("_Grid"), Description("Povolit zobrazeni context menu")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool _AllowContextMenu
		{
			get { return this.m_AllowContextMenu; }
			set { this.m_AllowContextMenu = value; }
		}

		[Localizable(true)]
		[Category("_Grid"), Description("Povolit column chooser")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool _AllowColumnChooser
		{
			get
			{
				// The layout is the source of truth: each read overwrites the field from
				// ColumnChooserEnabled, so a value set directly on DisplayLayout wins.
				m_AllowColumnChooser = (this.DisplayLayout.ColumnChooserEnabled == DefaultableBoolean.True);
				return m_AllowColumnChooser;
			}
			set
			{
				m_AllowColumnChooser = value;
				// The row-selector header serves as the chooser button only while the chooser is
				// on; otherwise it becomes a plain separate element.
				if (m_AllowColumnChooser)
				{
					this.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.True;
					this.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
				}
				else
				{
					this.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
					this.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
				}
			}
		}

		[Localizable(true)]
		[Category("_Grid"), Description("Zobrazit group panel nahore")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool _ShowGroupPanel
		{
			get
			{
				// Read back from GroupByBox.Hidden each time, so the field mirrors the layout.
				m_ShowGroupPanel = !(this.DisplayLayout.GroupByBox.Hidden);
				return m_ShowGroupPanel;
			}
			set
			{
				m_ShowGroupPanel = value;
				this.DisplayLayout.GroupByBox.Hidden = !(m_ShowGroupPanel);
			}
		}

		[Localizable(true)]
		[Category("_Grid"), Description("Povolit vyber vice radku")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool _AllowMultiselect
		{
			// Returns true only for SelectType.Extended. While selection is disabled
			// (SelectType.None) this reads false; re-enabling through _SelectionDisabled uses the
			// cached field instead.
			get
			{
				if (this.DisplayLayout.Override.SelectTypeRow == Infragistics.Win.UltraWinGrid.SelectType.Extended)
					return m_AllowMultiselect = true;
				else
					return m_AllowMultiselect = false;
			}
			set
			{
				m_AllowMultiselect = value;
				// Setting false writes Single, which also turns selection back on if
				// _SelectionDisabled had set None.
				if (m_AllowMultiselect)
					this.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
				else
					this.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			}
		}

		[Localizable(true)]
		[Category("_Grid"), Description("Zakazat vyber radku")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool _SelectionDisabled
		{
			get
			{
				if (this.DisplayLayout.Override.SelectTypeRow == Infragistics.Win.UltraWinGrid.SelectType.None)
					return true;
				else
					return false;
			}
			set
			{
				if (value)
				{
					this.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
				}
				else
				{
					// The cached flag holds the last value set or read through _AllowMultiselect;
					// a read made while selection was None stored false, so re-enabling after it
					// yields Single.
					if (m_AllowMultiselect)
						this.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
					else
						this.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
				}
			}
		}

		[Localizable(true)]
		[Category("_Grid"), Description("Povolit filtrovani")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(Infragistics.Win.DefaultableBoolean.True)]
		public Infragistics.Win.DefaultableBoolean _AllowFiltering
		{
			get
			{
				// Each read re-syncs the cached field from AllowRowFiltering.
				m_AllowFiltering = this.DisplayLayout.Override.AllowRowFiltering;
				return m_AllowFiltering;
			}
			set
			{
				m_AllowFiltering = value;
				this.DisplayLayout.Override.AllowRowFiltering = m_AllowFiltering;
			}
		}

		[Localizable(true)]
		[Category("_Grid"), Description("Zobrazovat \"row selectors\"")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(Infragistics.Win.DefaultableBoolean.Default)]
		public Infragistics.Win.DefaultableBoolean _ShowRowSelectors
		{
			get { return this.DisplayLayout.Override.RowSelectors; }
			set { this.DisplayLayout.Override.RowSelectors = value; }
		}

		#endregion Properties

		#region Methods

		public void _DeselectAll()
		{
			try
			{
				// BeginUpdate suspends painting, so clearing the selection and the active row
				// redraws once; finally keeps EndUpdate paired even if either step throws.
				this.BeginUpdate();
				this.Selected.Rows.Clear();
				this.ActiveRow = null;
			}
			finally
			{
				this.EndUpdate();
			}
		}

		public void _ApplyGridRowSelectionMode()
		{
			UltraGridRow row = null;

			switch (this._AlwaysSelectRowAfterInitMode)
			{
				case RowSelectionMode.none:
					this._DeselectAll();
					break;
				// Selecting the first or last row adds to any existing selection rather than
				// clearing it; an empty Rows collection yields null, and nothing is selected.
				case RowSelectionMode.select_first:
					row = this.Rows.FirstOrDefault<UltraGridRow>();
					if (row != null)
					{
						row.Selected = true;
						this.ActiveRow = row;
					}
					break;
				case RowSelectionMode.select_last:
					row = this.Rows.LastOrDefault<UltraGridRow>();
					if (row != null)
					{
						row.Selected = true;
						this.ActiveRow = row;
					}
					break;
				// Integer values outside the enum land here and leave the selection as it is.
				default:
					break;
			}
		}

		public virtual void _ResetGridDataSource()
		{
		}

		#endregion Methods

		#region Scoped methods

		public delegate void PositionColumnChooserDialogDelegate(Infragistics.Win.UltraWinGrid.ColumnChooserDialog dialog, Infragistics.Win.UltraWinGrid.UltraGrid grid);
		private void PositionColumnChooserDialog(Infragistics.Win.UltraWinGrid.ColumnChooserDialog dialog, UltraGrid grid)
		{
			// PointToScreen converts the given point from the grid's client coordinates to screen
			// coordinates, and the dialog is placed at the result.
			dialog.Location = grid.PointToScreen(grid.Location);
		}

		#endregion Scoped methods

		#region Enums

		/// <summary>
		/// These are the values the designer serializes for _AlwaysSelectRowAfterInitMode; none (0)
		/// is the default.
		/// </summary>
		public enum RowSelectionMode : int
		{
			none = 0,
			select_first = 1,
			select_last = 2,
		}

		#endregion Enums

		#region SysGen

		/// <summary>
		/// Fixed layout defaults: a single root band (MaxBandDepth 1, SingleBand view), no caption,
		/// hidden new columns and bands, columns resized to fill the width, and no column swapping.
		/// The chooser starts enabled, matching the initial true of m_AllowColumnChooser.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// (*this)
			// 
			this.DisplayLayout.MaxBandDepth = 1;
			this.DisplayLayout.CellHottrackInvalidationStyle = Infragistics.Win.UltraWinGrid.CellHottrackInvalidationStyle.Always;
			this.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			this.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.True;
			this.DisplayLayout.GroupByBox.ShowBandLabels = Infragistics.Win.UltraWinGrid.ShowBandLabels.None;
			this.DisplayLayout.NewBandLoadStyle = Infragistics.Win.UltraWinGrid.NewBandLoadStyle.Hide;
			this.DisplayLayout.NewColumnLoadStyle = Infragistics.Win.UltraWinGrid.NewColumnLoadStyle.Hide;
			this.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.DisplayLayout.Appearance.BorderColor = Colors.BorderBlueColor;
			this.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.ResumeLayout(false);
		}

		#endregion SysGen

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// Raised before base.Dispose, so subscribers still see a live grid; it fires on every
			// Dispose call, whatever the disposing flag.
			OnGridDispose(this, EventArgs.Empty);
			base.Dispose(disposing);
		}


		#endregion Dispose
	}

	/// <summary>
	/// Argumenty custom eventy UltraGrid2.
	/// </summary>
	public class CustomGridEventArgs : EventArgs
	{
		/// <summary>
		/// Each count stays null unless the chosen constructor supplied it, letting subscribers
		/// tell an unreported count from zero.
		/// </summary>
		private Nullable<int> m_BoundItemsCount;
		private Nullable<int> m_VisibleItemsCount;
		private Nullable<int> m_SelectedItemsCount;

		public CustomGridEventArgs(Nullable<int> boundItemsCount, Nullable<int> visibleItemsCount, Nullable<int> selectedItemsCount)
		{
			this.m_BoundItemsCount = boundItemsCount;
			this.m_VisibleItemsCount = visibleItemsCount;
			this.m_SelectedItemsCount = selectedItemsCount;
		}

		public CustomGridEventArgs(Nullable<int> boundItemsCount, Nullable<int> visibleItemsCount)
		{
			this.m_BoundItemsCount = boundItemsCount;
			this.m_VisibleItemsCount = visibleItemsCount;
		}

		public CustomGridEventArgs(Nullable<int> selectedItemsCount)
		{
			this.m_SelectedItemsCount = selectedItemsCount;
		}

		public Nullable<int> BoundItemsCount { get { return this.m_BoundItemsCount; } }
		public Nullable<int> VisibleItemsCount { get { return this.m_VisibleItemsCount; } }
		public Nullable<int> SelectedItemsCount { get { return this.m_SelectedItemsCount; } }
	}
}
