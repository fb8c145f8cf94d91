// Stand-in for the DevExpress grid, over DataGridView: a grid bound to DataSource shows its main
// view's visible columns in VisibleIndex order under their captions. Where the bound table has a
// relation in its DataSet and the grid has a level whose view MasterRowGetLevelDefaultView names,
// the focused master row's detail rows show below, in that view's columns.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// Visible and VisibleIndex are independent in this stub, and Bind shows only columns whose
    /// Visible is true. In DevExpress, setting VisibleIndex to zero or more makes the column
    /// visible, and setting Visible gives it an index.
    /// </summary>
    public class GridColumn
    {
        private string m_Caption;
        internal DataGridViewColumn Column;

        public GridColumn()
        {
            VisibleIndex = -1;
            Width = 75;
        }

        public string Name { get; set; }
        public string FieldName { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }

        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; if (Column != null) Column.HeaderText = value; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int PrevFocusedRowHandle, int FocusedRowHandle)
        {
            this.PrevFocusedRowHandle = PrevFocusedRowHandle;
            this.FocusedRowHandle = FocusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int RowHandle)
        {
            this.RowHandle = RowHandle;
        }

        public int RowHandle { get; private set; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn Column, object Value, string DisplayText)
        {
            this.Column = Column;
            this.Value = Value;
            this.DisplayText = DisplayText;
        }

        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckDefaultDetail }

    public class MasterRowGetLevelDefaultViewEventArgs : EventArgs
    {
        public MasterRowGetLevelDefaultViewEventArgs(int RowHandle)
        {
            this.RowHandle = RowHandle;
        }

        public int RowHandle { get; private set; }
        public BaseView DefaultView { get; set; }
    }

    public delegate void MasterRowGetLevelDefaultViewEventHandler(object sender, MasterRowGetLevelDefaultViewEventArgs e);

    public class RowClickEventArgs : EventArgs
    {
        public RowClickEventArgs(int RowHandle)
        {
            this.RowHandle = RowHandle;
        }

        public int RowHandle { get; private set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class GridOptionsBehavior
    {
        public bool AutoSelectAllInEditor { get; set; }
        public bool Editable { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
    }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; }
        public bool ShowDetailButtons { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowViewCaption { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridOptionsDetail
    {
        public bool AllowExpandEmptyDetails { get; set; }
        public bool ShowDetailTabs { get; set; }
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
    }

    public class ColumnViewOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; }
        public bool AllowFilterEditor { get; set; }
        public bool AllowFilterIncrementalSearch { get; set; }
        public bool AllowMRUFilterList { get; set; }
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; }
        public bool FilterEditorUseMenuForOperandsAndOperators { get; set; }
        public bool ShowAllTableValuesInCheckedFilterPopup { get; set; }
    }

    public class ColumnViewOptionsFind
    {
        public bool AllowFindPanel { get; set; }
    }

    public class GridViewAppearances
    {
        private readonly AppearanceObject m_ViewCaption = new AppearanceObject();
        public AppearanceObject ViewCaption { get { return m_ViewCaption; } }
    }

    /// <summary>
    /// Only MultiSelect, ColumnAutoWidth, ShowViewCaption, RowHeight and ViewCaption change what
    /// this stub shows. The other options, FocusRectStyle and Appearance are stored and ignored,
    /// whereas in DevExpress they shape the view.
    /// </summary>
    public class GridView : BaseView
    {
        private readonly List<GridColumn> m_Columns = new List<GridColumn>();
        private readonly GridOptionsBehavior m_OptionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsSelection m_OptionsSelection = new GridOptionsSelection();
        private readonly GridOptionsView m_OptionsView = new GridOptionsView();
        private readonly GridOptionsDetail m_OptionsDetail = new GridOptionsDetail();
        private readonly ColumnViewOptionsFilter m_OptionsFilter = new ColumnViewOptionsFilter();
        private readonly ColumnViewOptionsFind m_OptionsFind = new ColumnViewOptionsFind();
        private readonly GridViewAppearances m_Appearance = new GridViewAppearances();
        private DataGridView m_Grid;
        private int m_Focused = -1;
        private bool m_InFocusChange;

        public List<GridColumn> Columns { get { return m_Columns; } }
        public GridOptionsBehavior OptionsBehavior { get { return m_OptionsBehavior; } }
        public GridOptionsSelection OptionsSelection { get { return m_OptionsSelection; } }
        public GridOptionsView OptionsView { get { return m_OptionsView; } }
        public GridOptionsDetail OptionsDetail { get { return m_OptionsDetail; } }
        public ColumnViewOptionsFilter OptionsFilter { get { return m_OptionsFilter; } }
        public ColumnViewOptionsFind OptionsFind { get { return m_OptionsFind; } }
        public GridViewAppearances Appearance { get { return m_Appearance; } }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int RowHeight { get; set; }
        public string ViewCaption { get; set; }

        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowClickEventHandler RowClick;
        public event MasterRowGetLevelDefaultViewEventHandler MasterRowGetLevelDefaultView;
        public event SelectionChangedEventHandler SelectionChanged;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
#pragma warning disable 67
        public event RowEventHandler FocusedRowLoaded;
#pragma warning restore 67
        public event EventHandler DoubleClick;

        /// <summary>
        /// The focused row's index, -1 when no row has focus.
        /// </summary>
        public int FocusedRowHandle
        {
            // The handle here is the DataGridView row index, and -1 means no focus. In DevExpress,
            // negative handles mark group or special rows, and no focus gives
            // GridControl.InvalidRowHandle.
            get { return (m_Grid != null && m_Grid.CurrentRow != null) ? m_Grid.CurrentRow.Index : -1; }
        }

        public int SelectedRowsCount
        {
            get { return m_Grid == null ? 0 : m_Grid.SelectedRows.Count; }
        }

        public int[] GetSelectedRows()
        {
            if (m_Grid == null) return new int[0];
            return m_Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        /// <summary>
        /// The row's DataRow, null for a handle with no data row.
        /// </summary>
        public DataRow GetDataRow(int RowHandle)
        {
            DataRowView View = GetRowView(RowHandle);
            return View == null ? null : View.Row;
        }

        internal DataRowView GetRowView(int RowHandle)
        {
            if (m_Grid == null || RowHandle < 0 || RowHandle >= m_Grid.Rows.Count) return null;
            return m_Grid.Rows[RowHandle].DataBoundItem as DataRowView;
        }

        public DataRow GetFocusedDataRow()
        {
            return GetDataRow(FocusedRowHandle);
        }

        /// <summary>
        /// Does nothing in this stub, while DevExpress collapses every expanded master row; the
        /// detail grid keeps showing the focused row's children.
        /// </summary>
        public void CollapseAllDetails()
        {
        }

        internal BaseView GetLevelDefaultView(int RowHandle)
        {
            MasterRowGetLevelDefaultViewEventArgs e = new MasterRowGetLevelDefaultViewEventArgs(RowHandle);
            if (MasterRowGetLevelDefaultView != null) MasterRowGetLevelDefaultView(this, e);
            return e.DefaultView;
        }

        /// <summary>
        /// Shows source in grid, in this view's visible columns.
        /// </summary>
        internal void Bind(DataGridView Grid, object Source)
        {
            if (m_Grid != Grid)
            {
                m_Grid = Grid;
                Grid.CurrentCellChanged += Grid_CurrentCellChanged;
                Grid.SelectionChanged += delegate { if (SelectionChanged != null) SelectionChanged(this, new SelectionChangedEventArgs()); };
                Grid.CellDoubleClick += delegate { if (DoubleClick != null) DoubleClick(this, EventArgs.Empty); };
                // Header clicks also raise RowClick here, with handle -1. The args carry only the
                // handle, unlike DevExpress, whose RowClickEventArgs also give the mouse button
                // and click count.
                Grid.CellClick += (s, e) => { if (RowClick != null) RowClick(this, new RowClickEventArgs(e.RowIndex)); };
                Grid.CellFormatting += Grid_CellFormatting;
            }
            Grid.MultiSelect = m_OptionsSelection.MultiSelect;
            if (RowHeight > 0) Grid.RowTemplate.Height = RowHeight;
            Grid.AutoSizeColumnsMode = m_OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            Grid.DataSource = null;
            Grid.Columns.Clear();
            foreach (GridColumn Col in m_Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                DataGridViewTextBoxColumn GridCol = new DataGridViewTextBoxColumn();
                GridCol.Name = Col.Name;
                GridCol.DataPropertyName = Col.FieldName;
                GridCol.HeaderText = Col.Caption;
                GridCol.Width = Col.Width;
                GridCol.Tag = Col;
                Col.Column = GridCol;
                Grid.Columns.Add(GridCol);
            }
            Grid.DataSource = Source;
        }

        /// <summary>
        /// Raises FocusedRowChanged when the current row moves. A handler that changes the bound
        /// data makes the grid rebind and move its current row; the focus is kept where it was.
        /// </summary>
        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (m_InFocusChange) return;
            int Prev = m_Focused;
            m_Focused = FocusedRowHandle;
            if (Prev == m_Focused) return;
            m_InFocusChange = true;
            try
            {
                if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(Prev, m_Focused));
                if (m_Focused >= 0 && m_Focused < m_Grid.Rows.Count && FocusedRowHandle != m_Focused && m_Grid.Columns.Count > 0)
                    m_Grid.CurrentCell = m_Grid.Rows[m_Focused].Cells[0];
                if (GridControl != null && GridControl.MainView == this) GridControl.ShowDetail();
            }
            finally
            {
                m_InFocusChange = false;
            }
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (CustomColumnDisplayText == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            GridColumn Col = m_Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (Col == null) return;
            CustomColumnDisplayTextEventArgs Args = new CustomColumnDisplayTextEventArgs(Col, e.Value, Convert.ToString(e.Value));
            CustomColumnDisplayText(this, Args);
            e.Value = Args.DisplayText;
            e.FormattingApplied = true;
        }
    }
}

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
    }

    public class GridLevelTree
    {
        private readonly List<GridLevelNode> m_Nodes = new List<GridLevelNode>();
        public List<GridLevelNode> Nodes { get { return m_Nodes; } }
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        private readonly DataGridView m_Master = NewGrid();
        private DataGridView m_Detail;
        private readonly GridLevelTree m_LevelTree = new GridLevelTree();
        private readonly List<BaseView> m_ViewCollection = new List<BaseView>();
        private object m_DataSource;

        public GridControl()
        {
            Controls.Add(m_Master);
        }

        private static DataGridView NewGrid()
        {
            DataGridView Grid = new DataGridView();
            Grid.Dock = DockStyle.Fill;
            // Cells stay read-only whatever OptionsBehavior.Editable holds, unlike DevExpress,
            // where an editable view lets the user change cell values.
            Grid.ReadOnly = true;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.AutoGenerateColumns = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.BackgroundColor = System.Drawing.SystemColors.Window;
            return Grid;
        }

        public GridLevelTree LevelTree { get { return m_LevelTree; } }
        public List<BaseView> ViewCollection { get { return m_ViewCollection; } }
        public BaseView MainView { get; set; }

        public object DataSource
        {
            get { return m_DataSource; }
            set
            {
                m_DataSource = value;
                GridView View = MainView as GridView;
                if (View != null) View.Bind(m_Master, value);
                ShowDetail();
            }
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Adds the view caption above the rows and, for a grid with levels, the detail rows below.
        /// </summary>
        public void EndInit()
        {
            GridView View = MainView as GridView;
            if (View != null && View.OptionsView.ShowViewCaption)
            {
                Label Caption = new Label();
                Caption.Text = View.ViewCaption;
                Caption.Dock = DockStyle.Top;
                Caption.Height = 24;
                Caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                Controls.Add(Caption);
            }
            if (m_LevelTree.Nodes.Count > 0 && m_Detail == null)
            {
                m_Detail = NewGrid();
                m_Detail.Dock = DockStyle.Bottom;
                m_Detail.Height = 200;
                Controls.Add(m_Detail);
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            ShowDetail();
        }

        /// <summary>
        /// Shows the focused master row's detail rows in the view that the level names.
        /// </summary>
        internal void ShowDetail()
        {
            GridView Master = MainView as GridView;
            if (m_Detail == null || Master == null) return;

            DataRowView Row = Master.GetRowView(Master.FocusedRowHandle);
            GridView Detail = null;
            DataView Children = null;
            // This stub raises MasterRowGetLevelDefaultView on each focus change, uses only the
            // table's first child relation and never reads a level's RelationName. It shows the
            // rows in a separate grid below the master, whereas DevExpress matches levels to
            // relations by name and shows details inside an expanded master row.
            if (Row != null && Row.Row.Table.ChildRelations.Count > 0)
            {
                Detail = Master.GetLevelDefaultView(Master.FocusedRowHandle) as GridView;
                if (Detail != null && m_LevelTree.Nodes.Exists(n => n.LevelTemplate == Detail))
                {
                    Children = Row.CreateChildView(Row.Row.Table.ChildRelations[0]);
                }
            }
            if (Detail != null && Children != null)
                Detail.Bind(m_Detail, Children);
            else
                m_Detail.DataSource = null;
        }
    }
}
