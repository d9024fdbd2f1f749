// Stand-in for the DevComponents DotNetBar SuperGrid (not served by NuGet here): the grid's
// elements, bound to a DataSet with one nested panel per related parent row.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid.Style;

namespace DevComponents.DotNetBar.SuperGrid
{
    public enum ExpandButtonType { Glyph }
    public enum SelectionGranularity { Cell, Row }
    public enum NullValue { DBNull, Null }
    public enum CellEditMode { Modal, NonModal }
    public enum StretchBehavior { None, Both }
    public enum ValueChangeBehavior { None, InvalidateRender }

    public class EditorPanel : Panel
    {
    }

    /// <summary>
    /// A control that draws the cells of a column; the grid makes one per column from its
    /// EditorType and EditorParams.
    /// </summary>
    public interface IGridCellEditControl
    {
        void InitializeContext(GridCell cell, CellVisualStyle style);
        Size GetProposedSize(Graphics g, GridCell cell, CellVisualStyle style, Size constraintSize);
        void CellRender(Graphics g);
    }

    public class FilterExprColors
    {
        public Color SysFunction { get; set; }
    }

    public class GridCaption
    {
        public string Text { get; set; }
    }

    public class GridElement
    {
        public GridElement Parent { get; internal set; }
        public GridPanel GridPanel => this as GridPanel ?? Parent?.GridPanel;
        internal virtual SuperGridControl SuperGrid => GridPanel?.SuperGrid;
    }

    public class GridContainer : GridElement
    {
        public GridContainer()
        {
            Rows = new GridElementCollection(this);
        }

        public GridElementCollection Rows { get; }
    }

    /// <summary>
    /// Clearing the rows lays the grid out again, so that it no longer shows or reaches them.
    /// </summary>
    public class GridElementCollection : Collection<GridElement>
    {
        private readonly GridContainer _owner;

        internal GridElementCollection(GridContainer owner)
        {
            _owner = owner;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _owner.SuperGrid?.Relayout();
        }
    }

    public class GridColumn
    {
        private string _headerText;
        private IGridCellEditControl _editor;

        public GridColumn(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public string HeaderText { get => _headerText ?? Name; set => _headerText = value; }
        public int Width { get; set; } = 100;
        public bool Visible { get; set; } = true;
        public bool ReadOnly { get; set; }
        public string NullString { get; set; } = string.Empty;
        public Type EditorType { get; set; }
        public object[] EditorParams { get; set; }
        public CellVisualStyles CellStyles { get; } = new CellVisualStyles();

        internal IGridCellEditControl Editor =>
            EditorType == null ? null : _editor ?? (_editor = (IGridCellEditControl)Activator.CreateInstance(EditorType, EditorParams));
    }

    public class GridColumnCollection : List<GridColumn>
    {
        public GridColumn this[string name] => Find(x => string.CompareOrdinal(x.Name, name) == 0);
    }

    public class GridPanel : GridContainer
    {
        private object _dataSource;
        private SuperGridControl _superGrid;

        internal override SuperGridControl SuperGrid => _superGrid ?? Parent?.SuperGrid;

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public string DataMember { get; set; }
        public bool AutoGenerateColumns { get; set; } = true;
        public bool ShowTreeButtons { get; set; }
        public bool MultiSelect { get; set; } = true;
        public SelectionGranularity SelectionGranularity { get; set; } = SelectionGranularity.Row;
        public int DefaultRowHeight { get; set; }
        public bool ShowRowDirtyMarker { get; set; }
        public GridCaption Caption { get; set; }
        public GridPanelVisualStyle DefaultVisualStyles { get; } = new GridPanelVisualStyle();
        public NullValue NullValue { get; set; } = NullValue.DBNull;

        /// <summary>
        /// A DataSet binds its first table (or the DataMember table); a DataTable binds itself.
        /// </summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                var set = value as DataSet;
                var table = set == null ? value as DataTable :
                    DataMember != null && set.Tables.Contains(DataMember) ? set.Tables[DataMember] : set.Tables[0];
                Rows.Clear();
                if (table != null)
                {
                    Bind(table, table.Rows.OfType<DataRow>());
                }
                SuperGrid?.Relayout();
            }
        }

        public IEnumerable<GridRow> SelectedRows => Rows.OfType<GridRow>().Where(x => x.IsSelected).ToList();
        public int SelectedRowCount => SelectedRows.Count();

        /// <summary>
        /// Selection is by rows only, so no cell is ever selected on its own.
        /// </summary>
        public IEnumerable<GridCell> SelectedCells => Enumerable.Empty<GridCell>();
        public int SelectedCellCount => 0;

        internal void SetSuperGrid(SuperGridControl superGrid)
        {
            _superGrid = superGrid;
        }

        public void SelectAll()
        {
            if (MultiSelect)
            {
                SuperGrid?.Select(Rows.OfType<GridRow>(), this);
            }
        }

        public void ExpandAll()
        {
            SetExpanded(true);
        }

        public void CollapseAll()
        {
            SetExpanded(false);
        }

        private void SetExpanded(bool expanded)
        {
            foreach (var row in Rows.OfType<GridRow>())
            {
                row.Expanded = expanded;
            }
            SuperGrid?.Relayout();
        }

        /// <summary>
        /// Makes a row for each data row and, through the table's first child relation, a nested
        /// panel under it holding the related rows. DataBindingComplete is raised for each panel.
        /// </summary>
        private void Bind(DataTable table, IEnumerable<DataRow> dataRows)
        {
            DataMember = table.TableName;
            if (AutoGenerateColumns)
            {
                Columns.Clear();
                Columns.AddRange(table.Columns.OfType<DataColumn>().Select(x => new GridColumn(x.ColumnName)));
            }
            var relation = table.ChildRelations.Count > 0 ? table.ChildRelations[0] : null;
            foreach (var dataRow in dataRows)
            {
                var row = new GridRow(dataRow) { Parent = this };
                Rows.Add(row);
                if (relation != null)
                {
                    var child = new GridPanel { Parent = row };
                    row.Rows.Add(child);
                    child.Bind(relation.ChildTable, dataRow.GetChildRows(relation));
                }
            }
            SuperGrid?.OnDataBindingComplete(this, table);
        }
    }

    public class GridRow : GridContainer
    {
        private readonly Dictionary<string, GridCell> _cells = new Dictionary<string, GridCell>();

        internal GridRow(DataRow dataRow)
        {
            DataRow = dataRow;
        }

        internal DataRow DataRow { get; private set; }
        internal bool IsSelected { get; set; }
        internal bool Expanded { get; set; }

        public CellVisualStyles CellStyles { get; } = new CellVisualStyles();

        public GridRow Cells => this;

        /// <summary>
        /// The cell of the named column, null when the panel has no such column.
        /// </summary>
        public GridCell this[string name]
        {
            get
            {
                if (!_cells.TryGetValue(name, out var cell))
                {
                    var column = GridPanel.Columns[name];
                    if (column == null)
                        return null;
                    cell = _cells[name] = new GridCell(this, column);
                }
                return cell;
            }
        }

        public void InvalidateRender()
        {
            SuperGrid?.Invalidate();
        }
    }

    public class GridCell : GridElement
    {
        internal GridCell(GridRow row, GridColumn column)
        {
            Parent = row;
            GridColumn = column;
        }

        public GridRow GridRow => (GridRow)Parent;
        internal GridColumn GridColumn { get; private set; }
        internal Rectangle Bounds { get; set; }
        public bool ReadOnly => GridColumn.ReadOnly;

        /// <summary>
        /// Cell expressions are not supported, so no value is an expression.
        /// </summary>
        public bool IsValueExpression => false;

        /// <summary>
        /// The field of the bound data row; null is stored as DBNull.
        /// </summary>
        public object Value
        {
            get => GridRow.DataRow[GridColumn.Name];
            set => GridRow.DataRow[GridColumn.Name] = value ?? DBNull.Value;
        }

        public string FormattedValue => Value == null || Value == DBNull.Value ? GridColumn.NullString : Convert.ToString(Value);

        public object GetExpValue(string expression)
        {
            return expression;
        }

        public void SetEditorDirty(IGridCellEditControl editor)
        {
            SuperGrid?.Invalidate();
        }

        /// <summary>
        /// Draws the editor control's image into the cell.
        /// </summary>
        public void CellRender(IGridCellEditControl editor, Graphics g)
        {
            var control = (Control)editor;
            control.Bounds = new Rectangle(Point.Empty, Bounds.Size);
            using (var bitmap = new Bitmap(Math.Max(1, Bounds.Width), Math.Max(1, Bounds.Height)))
            {
                control.DrawToBitmap(bitmap, control.Bounds);
                g.DrawImage(bitmap, Bounds.Location);
            }
        }

        public void PaintEditorBackground(PaintEventArgs e, IGridCellEditControl editor)
        {
            using (var brush = new SolidBrush(SuperGridControl.GetBackColor(GridRow)))
            {
                e.Graphics.FillRectangle(brush, ((Control)editor).ClientRectangle);
            }
        }
    }

    public class GridEventArgs : EventArgs
    {
        public GridEventArgs(GridPanel gridPanel)
        {
            GridPanel = gridPanel;
        }

        public GridPanel GridPanel { get; private set; }
    }

    public class GridDataBindingCompleteEventArgs : GridEventArgs
    {
        public GridDataBindingCompleteEventArgs(GridPanel gridPanel) : base(gridPanel)
        {
        }
    }

    public class GridCellClickEventArgs : GridEventArgs
    {
        public GridCellClickEventArgs(GridCell gridCell, MouseEventArgs mouseEventArgs) : base(gridCell.GridPanel)
        {
            GridCell = gridCell;
            MouseEventArgs = mouseEventArgs;
        }

        public GridCell GridCell { get; private set; }
        public MouseEventArgs MouseEventArgs { get; private set; }
    }

    public class GridRowClickEventArgs : GridEventArgs
    {
        private GridRowClickEventArgs() : base(null)
        {
        }

        public GridRow GridRow { get; private set; }
        public MouseEventArgs MouseEventArgs { get; private set; }
    }
}

namespace DevComponents.DotNetBar.SuperGrid.Style
{
    public enum Alignment { MiddleLeft }

    public class Background
    {
        public Background(Color color)
        {
            Color1 = color;
        }

        public Color Color1 { get; private set; }
    }

    public class CellVisualStyle
    {
        public Alignment Alignment { get; set; }
        public Background Background { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
    }

    public class CellVisualStyles
    {
        public CellVisualStyle Default { get; } = new CellVisualStyle();
        public CellVisualStyle Selected { get; } = new CellVisualStyle();
    }

    public class GridPanelVisualStyle
    {
        public CellVisualStyles CaptionStyles { get; } = new CellVisualStyles();
    }
}
