/*
 * Hosts the base info control inside a SuperGrid cell as a non-modal IGridCellEditControl editor.
 * The grid hands the control its cell through InitializeContext or EditorCell. GetValue turns the
 * cell's raw value into text, and SetValue puts that text into Text, which EditorValue and
 * EditorFormattedValue read back. Painting, rendering and dirty marking all go through the stored
 * cell, so it must be set before the control paints or reports a change. Mouse and key events from
 * the grid are forwarded to the control's own handlers.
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
    public class GridInfoControl : BaseInfoControl, IGridCellEditControl
    {
        /// <summary>
        /// Cell being edited. Painting, rendering, GetValue and EditorValueChanged read it, and
        /// each InitializeContext call replaces it.
        /// </summary>
        private GridCell _cell = null;
        private EditorPanel _editorPanel = null;
        private Bitmap _editorCellBitmap = null;
        private bool _valueChanged = false;
        private bool _suspendUpdate = false;
        private StretchBehavior _stretchBehavior = StretchBehavior.Both;

        public GridInfoControl()
            : base()
        {
        }

        public GridInfoControl(ThreatModel model  )
            : base(model)
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The cell draws the background so the editor matches the cell's styling.
            _cell.PaintEditorBackground(e, this);
        }

        #region IGridCellEditControl
        // IGridCellEditControl
        public virtual String GetValue(Object value)
        {
            // Null becomes an empty string, and so does DBNull when the panel uses DBNull as its
            // null value. Anything else goes through Convert.ToString, so an int 5 gives "5".
            GridPanel panel = _cell.GridPanel;
            if (value == null || 
                (panel.NullValue == NullValue.DBNull && value == System.DBNull.Value))
                return "";
            else
            {
                // Expression cells hold expression text, which is cast to String and evaluated by
                // the cell before conversion.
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
                // The control owns the assigned bitmap: setting a new one disposes the previous
                // one.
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
                // Only a change from false to true calls SetEditorDirty. Setting true twice
                // notifies the cell once, and setting false clears the flag without notifying.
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
                // Resolves to the same type as typeof(string), matching the text that EditorValue
                // returns.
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
            // The cell is stored first because GetValue reads its GridPanel.
            _cell = cell;
            this.SetValue(this.GetValue(_cell.Value));

            this.Enabled = !_cell.ReadOnly;
            if (style != null)
            {
                this.Font = style.Font;
                this.ForeColor = style.TextColor;
            }
            // The field is cleared directly rather than through EditorValueChanged, so loading the
            // value does not call SetEditorDirty and starts out unchanged.
            _valueChanged = false;
        }

        public virtual Size GetProposedSize(Graphics g, GridCell cell, CellVisualStyle style,
            Size constraintSize)
        {
            return this.Size;
        }

        public virtual bool BeginEdit(bool selectAll)
        {
            // BeginEdit, EndEdit and CancelEdit each return false and keep no edit state.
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
            // The control takes a key only when the grid doesn't want it: gridWantsKey true gives
            // false.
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
            // Repaints rather than forwarding a mouse-leave event.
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
