/*
 * Puts the base threat-type control inside a SuperGrid cell as a non-modal IGridCellEditControl
 * editor. It shows the cell's value as text plus an image chosen by the threat type's priority.
 * The grid supplies the cell through InitializeContext or EditorCell. GetValue converts the cell
 * value to text, and SetValue stores it in Text, which EditorValue and EditorFormattedValue
 * return. GetInfoImage asks the model for the priority of the current Text and picks the matching
 * image from the list given to the constructor. Painting, rendering and dirty marking go through
 * the stored cell, and grid mouse and key events go to the control's own handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using ThreatModeling.ThreatsManager;
using ThreatModeling.ThreatsManager.Model;

namespace ThreatModelingThreatsManager
{
    [ToolboxItem(false)]
    public class GridThreatTypeControl : BaseThreatTypeControl, IGridCellEditControl
    {
        private GridCell _cell = null;
        private EditorPanel _editorPanel = null;
        private Bitmap _editorCellBitmap = null;
        private bool _valueChanged = false;
        private bool _suspendUpdate = false;
        private StretchBehavior _stretchBehavior = StretchBehavior.Both;
        /// <summary>
        /// Images indexed by priority. Only the two-argument constructor sets this field, and it
        /// rejects null.
        /// </summary>
        private ImageList _images = null;

        public GridThreatTypeControl()
            : base()
        {
        }

        public GridThreatTypeControl(ThreatModel model, ImageList images  )
            : base(model)
        {
            if(images == null)
            {
                throw new ArgumentNullException(nameof(images));
            }
            _images = images;
        }

        protected override Image GetInfoImage()
        {
            // The priority number is used directly as the image index: a priority of 2 picks the
            // third image in the list.
            int priority = _model.GetPriorityForThreatTypeName(this.Text);
            return _images.Images[priority];
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The cell paints the editor background so it matches the cell's style.
            _cell.PaintEditorBackground(e, this);
        }

        #region IGridCellEditControl
        // IGridCellEditControl
        public virtual String GetValue(Object value)
        {
            // Null yields "", and so does DBNull where the panel treats DBNull as null. Other
            // values go through Convert.ToString.
            GridPanel panel = _cell.GridPanel;
            if (value == null || 
                (panel.NullValue == NullValue.DBNull && value == System.DBNull.Value))
                return "";
            else
            {
                // Expression cells carry expression text, which is cast to String and evaluated by
                // the cell first.
                if (_cell.IsValueExpression)
                    value = _cell.GetExpValue((String)value);

                return Convert.ToString(value);
            }
        }

        private void SetValue(String s)
        {
            this.Text = s;
        }

        public bool CanInterrupt
        {
            get
            {
                return true;
            }
        }

        public CellEditMode CellEditMode
        {
            get
            {
                return CellEditMode.NonModal;
            }
        }

        public GridCell EditorCell
        {
            get
            {
                return _cell;
            }
            set
            {
                _cell = value;
            }
        }

        public Bitmap EditorCellBitmap
        {
            get
            {
                return _editorCellBitmap;
            }
            set
            {
                // Replacing the bitmap disposes the previous one, so the control owns whatever is
                // assigned.
                if (_editorCellBitmap != null)
                    _editorCellBitmap.Dispose();

                _editorCellBitmap = value;
            }
        }

        public virtual String EditorFormattedValue
        {
            get
            {
                return this.Text;
            }
        }

        public EditorPanel EditorPanel
        {
            get
            {
                return _editorPanel;
            }
            set
            {
                _editorPanel = value;
            }
        }

        public virtual object EditorValue
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.SetValue(this.GetValue(value));
            }
        }

        public virtual bool EditorValueChanged
        {
            get
            {
                return _valueChanged;
            }
            set
            {
                // Only a false-to-true change calls SetEditorDirty. A repeated true is reported
                // once, and false is not reported.
                if (_valueChanged != value)
                {
                    _valueChanged = value;
                    if (value)
                        _cell.SetEditorDirty(this);
                }
            }
        }

        public virtual Type EditorValueType
        {
            get
            {
                return System.Type.GetType("System.String");
            }
        }

        public virtual StretchBehavior StretchBehavior
        {
            get
            {
                return _stretchBehavior;
            }
            set
            {
                _stretchBehavior = value;
            }
        }

        public bool SuspendUpdate
        {
            get
            {
                return _suspendUpdate;
            }
            set
            {
                _suspendUpdate = value;
            }
        }

        public virtual ValueChangeBehavior ValueChangeBehavior
        {
            get
            {
                return ValueChangeBehavior.InvalidateRender;
            }
        }

        public virtual void InitializeContext(GridCell cell, CellVisualStyle style)
        {
            // Stored first since GetValue reads the cell's GridPanel.
            _cell = cell;
            // An empty or whitespace value is shown as "Custom Threats" instead. This includes
            // null or DBNull, which GetValue turns into "".
            if (!string.IsNullOrWhiteSpace(GetValue(_cell.Value)))
            {
                this.SetValue(this.GetValue(_cell.Value));
            }
            else
            {
                this.SetValue("Custom Threats");
            }

            // Read-only cells disable the control.
            this.Enabled = !_cell.ReadOnly;
            if (style != null)
            {
                this.Font = style.Font;
                this.ForeColor = style.TextColor;
            }
            // Set on the field directly so the value just loaded counts as unchanged and no
            // SetEditorDirty call is made.
            _valueChanged = false;
        }

        public virtual Size GetProposedSize(Graphics g, GridCell cell, CellVisualStyle style,
            Size constraintSize)
        {
            return this.Size;
        }

        public virtual bool BeginEdit(bool selectAll)
        {
            // BeginEdit, EndEdit and CancelEdit all return false and hold no edit state.
            return false;
        }

        public virtual bool EndEdit()
        {
            return false;
        }

        public virtual bool CancelEdit()
        {
            return false;
        }

        public virtual void CellRender(Graphics g)
        {
            _cell.CellRender(this, g);
        }

        public virtual void CellKeyDown(KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        public virtual bool WantsInputKey(Keys key, bool gridWantsKey)
        {
            // Keys go to the control only when the grid doesn't claim them.
            return !gridWantsKey;
        }

        public virtual void OnCellMouseMove(MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        public virtual void OnCellMouseEnter(EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        public virtual void OnCellMouseLeave(EventArgs e)
        {
            // Repaints instead of forwarding the mouse-leave event.
            this.Refresh();
        }

        public virtual void OnCellMouseUp(MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }
        public virtual void OnCellMouseDown(MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        #endregion
    }
}
