/*
 * Provides a DataGridView text cell whose editor is a combo box listing the entries of
 * Settings.Instance.MwStSaetze while still accepting typed text. The cell fills a
 * ComboBoxEditingControl from its Value when editing starts. The control then keeps its text a
 * decimal number or empty, marks the grid's current cell dirty on every change, and turns empty
 * text into 0 when it loses focus.
 */
using WelleNex.Einstellungen;
using System;
using System.Windows.Forms;

namespace WelleNex.Extensions.DataGridViewColumns
{
    using Settings = WelleNex.Einstellungen.Settings;

   
    public class ComboBoxCell : DataGridViewTextBoxCell
    {
        private readonly object _defaultNewRowValue;
        private Type _valueType = typeof(string);
        public ComboBoxCell()
        {
        }

        /// <summary>
        /// The given value is what DefaultNewRowValue reports for the grid's new row; the
        /// parameterless constructor leaves it null.
        /// </summary>
        public ComboBoxCell(object defaultNewRowValue)
        {
            _defaultNewRowValue = defaultNewRowValue;
        }

        public override Type EditType
        {
            get
            {
                return typeof(ComboBoxEditingControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                return _valueType;
            }
            set
            {
                _valueType = value;
            }
        }

        public override object DefaultNewRowValue
        {
                get { return _defaultNewRowValue; }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            //Die Steuerung des DataGridViews muss Hier Initialisiert werden
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var ctl = DataGridView.EditingControl as ComboBoxEditingControl;
            //Die Datasource dem Neuen EditingControl zuweisen
            if (ctl != null)
            {
                // A null Value leaves the editor empty and without a data source, so the list
                // entries are not offered for that cell.
                if (Value == null)
                {
                    ctl.Text = "";
                    return;
                }
                ctl.DataSource = Settings.Instance.MwStSaetze;
                // Clearing the selection first keeps the data source's first entry from replacing
                // the cell's own value, which is then shown as text.
                ctl.SelectedIndex = -1;
                ctl.Text = Value.ToString();
            }
        }
    }

    class ComboBoxEditingControl : ComboBox, IDataGridViewEditingControl
    {
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            
        }

        /// <summary>
        /// Navigation keys, including Page Up and Page Down (Next and Prior), stay with the combo
        /// box; any other key goes to the grid whenever the grid asks for it.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Up:
                case Keys.Down:
                case Keys.Next:
                case Keys.Prior:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get
            {
                return Text;
            }
            set
            {
                string str = value as string;
                if (str != null)
                {
                    Text = str;
                }
                else
                {
                    Text = (value != null) ? value.ToString() : "";
                }
            }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }
        /// <summary>
        /// Last text that parsed as a decimal or was empty; OnTextChanged restores it when new text
        /// fails to parse.
        /// </summary>
        private string _oldText = "";
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            // Empty text becomes "0" when focus leaves, so the cell is not left blank.
            if (Text == "")
            {
                Text = "0";

            }
        }
        protected override void OnTextChanged(EventArgs e)
        {
            decimal number;
            // TryParse follows the current culture's number format. Setting Text back to _oldText
            // raises this handler again, and that text parses or is empty, so the recursion stops
            // after one step.
            var parsedOk = decimal.TryParse(Text, out number);
            if (!parsedOk && Text != "")
            {
                Text = _oldText;
            }
            else
            {
                _oldText = Text;
            }
            // Each change, including a reverted one, flags both the control and the grid's current
            // cell as changed so that the grid commits the value.
            EditingControlValueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnTextChanged(e);
        }
    }
}
