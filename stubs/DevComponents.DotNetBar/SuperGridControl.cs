// Stand-in for the DevComponents DotNetBar SuperGrid control (not served by NuGet here): it
// paints the visible rows one under another, nested rows indented under their expanded parent
// row, and selects, expands and collapses rows with the mouse.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid.Style;

namespace DevComponents.DotNetBar.SuperGrid
{
    public class SuperGridControl : ScrollableControl
    {
        private const int Indent = 20;
        private readonly List<Line> _lines = new List<Line>();

        public SuperGridControl()
        {
            PrimaryGrid = new GridPanel();
            PrimaryGrid.SetSuperGrid(this);
            AutoScroll = true;
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = SystemColors.Window;
        }

        public event EventHandler<GridDataBindingCompleteEventArgs> DataBindingComplete;
        public event EventHandler<GridCellClickEventArgs> CellClick;
        public event EventHandler<GridRowClickEventArgs> RowClick;
        public event EventHandler<GridEventArgs> SelectionChanged;

        public GridPanel PrimaryGrid { get; private set; }
        public GridContainer ActiveRow { get; private set; }
        public GridPanel ActiveGrid => ActiveRow?.GridPanel ?? PrimaryGrid;
        public ExpandButtonType ExpandButtonType { get; set; }
        public FilterExprColors FilterExprColors { get; } = new FilterExprColors();

        /// <summary>
        /// A plain property: it checks nothing and grants nothing.
        /// </summary>
        public string LicenseKey { get; set; }

        internal void OnDataBindingComplete(GridPanel panel, DataTable table)
        {
            table.ColumnChanged -= OnDataChanged;
            table.ColumnChanged += OnDataChanged;
            DataBindingComplete?.Invoke(this, new GridDataBindingCompleteEventArgs(panel));
        }

        private void OnDataChanged(object sender, DataColumnChangeEventArgs e)
        {
            Invalidate();
        }

        internal static Color GetBackColor(GridRow row)
        {
            var style = row.IsSelected ? row.CellStyles.Selected : row.CellStyles.Default;
            return style.Background?.Color1 ?? (row.IsSelected ? SystemColors.Highlight : SystemColors.Window);
        }

        /// <summary>
        /// Makes the rows the selection (of their panel alone), raising SelectionChanged.
        /// </summary>
        internal void Select(IEnumerable<GridRow> rows, GridPanel panel)
        {
            var selected = new HashSet<GridRow>(rows);
            foreach (var row in AllRows(PrimaryGrid))
            {
                row.IsSelected = selected.Contains(row);
            }
            Invalidate();
            SelectionChanged?.Invoke(this, new GridEventArgs(panel));
        }

        private static IEnumerable<GridRow> AllRows(GridPanel panel)
        {
            foreach (var row in panel.Rows.OfType<GridRow>())
            {
                yield return row;
                foreach (var child in row.Rows.OfType<GridPanel>().SelectMany(AllRows))
                    yield return child;
            }
        }

        /// <summary>
        /// Lays the visible rows out one under another: the root rows, and under an expanded one
        /// the caption, column headers and rows of its nested panel.
        /// </summary>
        internal void Relayout()
        {
            _lines.Clear();
            var y = 0;
            y = AddPanel(PrimaryGrid, 0, y);
            var width = _lines.Count == 0 ? 0 : _lines.Max(x => x.X + VisibleColumns(x.Panel).Sum(c => c.Width));
            AutoScrollMinSize = new Size(width + Indent, y);
            Invalidate();
        }

        private int AddPanel(GridPanel panel, int x, int y)
        {
            var headerHeight = Font.Height + 8;
            if (panel.Caption != null)
            {
                _lines.Add(new Line { Panel = panel, X = x, Y = y, Height = headerHeight, IsCaption = true });
                y += headerHeight;
            }
            _lines.Add(new Line { Panel = panel, X = x, Y = y, Height = headerHeight });
            y += headerHeight;
            var rowHeight = GetRowHeight(panel);
            foreach (var row in panel.Rows.OfType<GridRow>())
            {
                _lines.Add(new Line { Panel = panel, Row = row, X = x, Y = y, Height = rowHeight });
                y += rowHeight;
                if (row.Expanded)
                {
                    foreach (var child in row.Rows.OfType<GridPanel>())
                        y = AddPanel(child, x + Indent, y);
                }
            }
            return y;
        }

        /// <summary>
        /// A DefaultRowHeight of 0 sizes the rows to their text and to the size their editors
        /// propose.
        /// </summary>
        private int GetRowHeight(GridPanel panel)
        {
            if (panel.DefaultRowHeight > 0)
                return panel.DefaultRowHeight;
            var height = Font.Height + 8;
            foreach (var column in VisibleColumns(panel).Where(x => x.EditorType != null))
                height = Math.Max(height, column.Editor.GetProposedSize(null, null, null, Size.Empty).Height);
            return height;
        }

        private static IEnumerable<GridColumn> VisibleColumns(GridPanel panel)
        {
            return panel.Columns.Where(x => x.Visible);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            foreach (var line in _lines)
            {
                var bounds = new Rectangle(line.X + Indent + AutoScrollPosition.X, line.Y + AutoScrollPosition.Y,
                    VisibleColumns(line.Panel).Sum(c => c.Width), line.Height);
                if (!bounds.IntersectsWith(e.ClipRectangle))
                    continue;
                if (line.IsCaption)
                {
                    g.FillRectangle(SystemBrushes.Control, bounds);
                    TextRenderer.DrawText(g, Markup.Strip(line.Panel.Caption.Text), Font, bounds, ForeColor,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                    continue;
                }
                if (line.Row == null)
                {
                    g.FillRectangle(SystemBrushes.Control, bounds);
                }
                else
                {
                    using (var brush = new SolidBrush(GetBackColor(line.Row)))
                        g.FillRectangle(brush, bounds);
                    if (line.Row.Rows.Count > 0)
                    {
                        var box = new Rectangle(bounds.X - Indent + 5, bounds.Y + (bounds.Height - 10) / 2, 10, 10);
                        g.DrawRectangle(Pens.Gray, box);
                        g.DrawLine(Pens.Black, box.X + 2, box.Y + 5, box.Right - 2, box.Y + 5);
                        if (!line.Row.Expanded)
                            g.DrawLine(Pens.Black, box.X + 5, box.Y + 2, box.X + 5, box.Bottom - 2);
                    }
                }
                var x = bounds.X;
                foreach (var column in VisibleColumns(line.Panel))
                {
                    var cellBounds = new Rectangle(x, bounds.Y, column.Width, bounds.Height);
                    if (line.Row == null)
                    {
                        TextRenderer.DrawText(g, column.HeaderText, Font, cellBounds, ForeColor,
                            TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    }
                    else if (column.EditorType != null)
                    {
                        var cell = line.Row[column.Name];
                        cell.Bounds = cellBounds;
                        column.Editor.InitializeContext(cell, new CellVisualStyle { Font = Font, TextColor = ForeColor });
                        column.Editor.CellRender(g);
                    }
                    else
                    {
                        TextRenderer.DrawText(g, line.Row[column.Name].FormattedValue, Font, cellBounds, ForeColor,
                            TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    }
                    g.DrawRectangle(SystemPens.ControlLight, cellBounds);
                    x += column.Width;
                }
            }
        }

        /// <summary>
        /// A click on a root row's tree button expands or collapses it. A click on a row selects
        /// it (a right click keeps a selection that holds it, Ctrl adds to a multiple selection),
        /// makes it the active row and raises CellClick and SelectionChanged.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            var x = e.X - AutoScrollPosition.X;
            var y = e.Y - AutoScrollPosition.Y;
            var line = _lines.FirstOrDefault(l => l.Row != null && y >= l.Y && y < l.Y + l.Height);
            if (line == null)
                return;
            var row = line.Row;
            if (x < line.X + Indent)
            {
                if (row.Rows.Count > 0)
                {
                    row.Expanded = !row.Expanded;
                    Relayout();
                }
                return;
            }
            var columnX = line.X + Indent;
            var column = VisibleColumns(line.Panel).FirstOrDefault(c => (columnX += c.Width) > x) ??
                         VisibleColumns(line.Panel).FirstOrDefault();
            ActiveRow = row;
            if (column != null)
                CellClick?.Invoke(this, new GridCellClickEventArgs(row[column.Name], e));
            if (e.Button == MouseButtons.Right && row.IsSelected)
                return;
            var rows = new List<GridRow> { row };
            if (ModifierKeys.HasFlag(Keys.Control) && line.Panel.MultiSelect)
                rows.AddRange(line.Panel.SelectedRows.Where(r => r != row));
            Select(rows, line.Panel);
        }

        private class Line
        {
            public GridPanel Panel;
            public GridRow Row;
            public int X;
            public int Y;
            public int Height;
            public bool IsCaption;
        }
    }
}
