/*
 * Defines a DataGridView column whose cells are ComboBoxCell instances, giving each row the
 * editable combo box editor.
 */
using System;
using System.Windows.Forms;

namespace WelleNex.Extensions.DataGridViewColumns
{
    public class DataGridViewEditableComboBoxColumn : DataGridViewColumn
    {
        public DataGridViewEditableComboBoxColumn() : base(new ComboBoxCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null is passed through. Any other template must have a type that ComboBoxCell
                // can be assigned to; otherwise an InvalidCastException is thrown.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(ComboBoxCell)))
                {
                    throw new InvalidCastException("Must be a ComboBoxCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
