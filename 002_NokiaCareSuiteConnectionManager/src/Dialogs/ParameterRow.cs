using System;
using System.Windows.Forms;
using Nokia.CareSuite.WinForms.Controls;

namespace Nokia.CareSuite.ConnectionManager.Dialogs
{
    /// <summary>
    /// This class ensures that the rows added to the grid view of the dialog
    /// use the correct data model for the parameters.
    /// </summary>
    class ParameterRow
    {
        /// <summary>
        /// Enum of ParameterReadOnlyStatus that denotes if the parameters can be read/written
        /// to or only read from.
        /// </summary>
        public enum ParameterReadOnlyStatus 
        { 
            ReadAndWrite,
            ReadOnly
        }

        /// <summary>
        /// This function will add a ParameterRow to a given DataGridView.
        /// The grid view will typically display the friendly name of the
        /// parameter and its current value. A ParameterRow can be either read/written
        /// to or only read from.
        /// </summary>
        /// <param name="dataGridView">The DataGridView to add the ParameterRow to</param>
        /// <param name="parameter">the parameter to add to dataGridView</param>
        /// <param name="readOnlyStatus">Determines if the parameter can be
        /// written to or if it is read only</param>
        public static void AddParameterRowToGridView(DataGridView dataGridView, DcmParameter parameter, ParameterReadOnlyStatus readOnlyStatus)
        {
            try
            {
                //---------------------------------
                //Adding a string/string row
                //---------------------------------
                int rowIndex = dataGridView.Rows.Add(
                    parameter.FriendlyName,
                    parameter.CurrentValue);                    

                // Column 0 shows FriendlyName, while both cells carry the parameter's Name in Tag.
                dataGridView.Rows[rowIndex].Cells[0].ToolTipText = parameter.Description;
                dataGridView.Rows[rowIndex].Cells[0].Tag = parameter.Name;
                // The second column must use XEditorDataGridViewCell. Any other cell type leaves
                // cell null, and the next line throws, which the catch wraps.
                XEditorDataGridViewCell cell = dataGridView.Rows[rowIndex].Cells[1] as XEditorDataGridViewCell;
                cell.Tag = parameter.Name;

                // Only ReadOnly changes the cell; ReadAndWrite keeps the grid's default.
                if (readOnlyStatus == ParameterReadOnlyStatus.ReadOnly)
                {
                    cell.ReadOnly = true;
                }
                // Any other limit type leaves the cell without a data model.
                switch (parameter.Limits2.enumType) 
                { 
                    case EnumType.Array: 
                        cell.DataModel = new Nokia.CareSuite.WinForms.Controls.StringDataModel(parameter.CurrentValue,
                                             new Nokia.CareSuite.WinForms.Controls.Constraint[] { new Nokia.CareSuite.WinForms.Controls.StringSetConstraint(parameter.Limits2.strValues) });
                        break;
                    case EnumType.Integer:
                        int max = parameter.Limits2.maxValue;
                        // A negative maximum is reread as unsigned and halved. For example, -1
                        // becomes 4294967295, halved to 2147483647, and int.MinValue becomes
                        // 2147483648, halved to 1073741824.
                        if(max < 0)
                        {
                            uint maxValue = (uint)parameter.Limits2.maxValue;
                            maxValue = maxValue/2;
                            max = (int)maxValue;
                        }
                        // Int32.Parse throws when CurrentValue is not an integer, and the catch
                        // below wraps that.
                        cell.DataModel = new Nokia.CareSuite.WinForms.Controls.Int32DataModel(Int32.Parse(parameter.CurrentValue),
                                             new Nokia.CareSuite.WinForms.Controls.Constraint[] { new Nokia.CareSuite.WinForms.Controls.IntRangeConstraint(parameter.Limits2.minValue, max) });
                        break;
                }
            }
            catch (System.Exception e)
            {
                // Every failure reaches the caller as one exception type, with the original kept
                // as InnerException.
                throw new System.Exception("An error occurred while attempting to add parameter row to gridview.", e);                
            }
        }
    }
}
