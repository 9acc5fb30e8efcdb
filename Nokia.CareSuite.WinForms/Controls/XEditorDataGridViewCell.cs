using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// A grid cell that shows the value of its <see cref="DataModel"/> and edits it under the model's constraints:
    /// a <see cref="StringSetConstraint"/> gives a drop-down list of its strings, and an edited value the model
    /// refuses leaves the cell's value unchanged.
    /// </summary>
    public class XEditorDataGridViewCell : DataGridViewTextBoxCell
    {
        #region Fields

        private DataModel m_DataModel;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the data model of the cell. Setting it shows the model's value in the cell.
        /// </summary>
        public DataModel DataModel
        {
            get { return m_DataModel; }
            set
            {
                m_DataModel = value;
                if (value != null && DataGridView != null && RowIndex >= 0)
                {
                    Value = value.Value;
                }
            }
        }

        /// <summary>
        /// Gets the type of the control that edits the cell: a drop-down list for a set of strings, a text box otherwise.
        /// </summary>
        public override Type EditType
        {
            get { return GetValueSet() != null ? typeof(DataGridViewComboBoxEditingControl) : base.EditType; }
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ComboBox comboBox = DataGridView.EditingControl as ComboBox;
            string[] values = GetValueSet();
            if (comboBox != null && values != null)
            {
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                comboBox.Items.Clear();
                comboBox.Items.AddRange(values);
                comboBox.SelectedItem = initialFormattedValue as string;
            }
        }

        /// <summary>
        /// Converts the edited text to the cell's value and stores it in the data model,
        /// or keeps the current value if the model refuses the text.
        /// </summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            if (m_DataModel == null)
            {
                return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }
            object value;
            if (!m_DataModel.TryConvert(formattedValue as string, out value))
            {
                return Value;
            }
            m_DataModel.Value = value;
            return value;
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            XEditorDataGridViewCell cell = (XEditorDataGridViewCell)base.Clone();
            cell.m_DataModel = m_DataModel != null ? m_DataModel.Copy() : null;
            return cell;
        }

        /// <summary>
        /// Gets the strings of the model's <see cref="StringSetConstraint"/>, or <c>null</c> if it has none.
        /// </summary>
        private string[] GetValueSet()
        {
            if (m_DataModel != null)
            {
                foreach (Constraint constraint in m_DataModel.Constraints)
                {
                    StringSetConstraint set = constraint as StringSetConstraint;
                    if (set != null)
                    {
                        return set.Values;
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
