/*
 * Exercises the value constraints and the grid cell editor. The first two tests call IsValid
 * directly on integer-range and string-set constraints. The other three build a shown form holding
 * a grid with one editor column, add rows and drive edits through the grid's own editing control.
 * NewGridForm builds that form and Edit runs one full begin-and-commit cycle. After each commit
 * the tests check both the cell's displayed value and its data model's value.
 */
namespace Nokia.CareSuite.Tests.WinForms
{
    using System.Linq;
    using System.Windows.Forms;
    using Nokia.CareSuite.WinForms.Controls;
    using Xunit;

    /// <summary>
    /// xUnit runs tests in the same collection one after another, so these form tests never run in
    /// parallel with the other WinForms classes.
    /// </summary>
    [Collection("WinForms")]
    public class ControlsTests
    {
        [Fact]
        public void IntRangeConstraintAllowsOnlyWholeNumbersWithinItsBounds()
        {
            // Both bounds are inclusive: -2 and 10 pass, -3 and 11 fail. Numbers are accepted as
            // ints or as numeric strings.
            IntRangeConstraint constraint = new IntRangeConstraint(-2, 10);

            Assert.True(constraint.IsValid(-2));
            Assert.True(constraint.IsValid("10"));
            Assert.False(constraint.IsValid(11));
            Assert.False(constraint.IsValid("-3"));
            // A decimal string is refused even though its value lies inside the range, so only
            // whole numbers count.
            Assert.False(constraint.IsValid("4.5"));
            Assert.False(constraint.IsValid("four"));
            // Null is refused without throwing.
            Assert.False(constraint.IsValid(null));
        }

        [Fact]
        public void StringSetConstraintAllowsOnlyItsStrings()
        {
            StringSetConstraint constraint = new StringSetConstraint(new[] { "USB", "FBUS" });

            Assert.True(constraint.IsValid("FBUS"));
            // Matching is case-sensitive: the set holds "FBUS", so "fbus" fails.
            Assert.False(constraint.IsValid("fbus"));
            Assert.False(constraint.IsValid(null));
            // A constraint built from a null set accepts nothing, not even the empty string.
            Assert.False(new StringSetConstraint(null).IsValid(""));
        }

        [Fact]
        public void IntegerCellKeepsItsValueWhenTheEditIsRefused()
        {
            using (Form form = NewGridForm())
            {
                DataGridView grid = (DataGridView)form.Controls[0];
                // Rows.Add returns the index of the new row, which is used to fetch its single
                // cell.
                XEditorDataGridViewCell cell = (XEditorDataGridViewCell)grid.Rows[grid.Rows.Add("5")].Cells[0];
                // Attaching the model makes the cell show the model's value of 5.
                cell.DataModel = new Int32DataModel(5, new Constraint[] { new IntRangeConstraint(1, 10) });
                Assert.Equal(5, cell.Value);

                // "abc" is not a number and "11" is above the bound of 10. EndEdit still succeeds
                // for both, but the cell and the model keep 5.
                Edit(grid, cell, "abc");
                Edit(grid, cell, "11");
                Assert.Equal(5, cell.Value);
                Assert.Equal(5, cell.DataModel.Value);

                // The leading space does not stop the text from being read as 7.
                Edit(grid, cell, " 7");
                Assert.Equal(7, cell.Value);
                Assert.Equal(7, cell.DataModel.Value);
            }
        }

        [Fact]
        public void StringSetCellIsEditedWithADropDownOfTheSet()
        {
            using (Form form = NewGridForm())
            {
                DataGridView grid = (DataGridView)form.Controls[0];
                XEditorDataGridViewCell cell = (XEditorDataGridViewCell)grid.Rows[grid.Rows.Add("USB")].Cells[0];
                cell.DataModel = new StringDataModel("USB", new Constraint[] { new StringSetConstraint(new[] { "USB", "FBUS" }) });

                grid.CurrentCell = cell;
                // Because the model carries a string-set constraint, the editing control is a
                // ComboBox rather than a text box.
                Assert.True(grid.BeginEdit(true));
                ComboBox comboBox = Assert.IsAssignableFrom<ComboBox>(grid.EditingControl);
                // The items appear in the set's order, and the current value is preselected.
                Assert.Equal(new object[] { "USB", "FBUS" }, comboBox.Items.Cast<object>());
                Assert.Equal("USB", comboBox.SelectedItem);
                comboBox.SelectedItem = "FBUS";
                Assert.True(grid.EndEdit());

                Assert.Equal("FBUS", cell.Value);
                Assert.Equal("FBUS", cell.DataModel.Value);
            }
        }

        [Fact]
        public void EachCellOfTheColumnEditsItsOwnCopyOfTheColumnModel()
        {
            using (Form form = NewGridForm())
            {
                DataGridView grid = (DataGridView)form.Controls[0];
                XEditorDataGridViewCell first = (XEditorDataGridViewCell)grid.Rows[grid.Rows.Add("a")].Cells[0];
                XEditorDataGridViewCell second = (XEditorDataGridViewCell)grid.Rows[grid.Rows.Add("b")].Cells[0];

                // Only the first cell is edited. The second cell and the column still read "Free",
                // so each cell holds a copy of the column's model, not a shared reference.
                Edit(grid, first, "changed");

                Assert.Equal("changed", first.DataModel.Value);
                Assert.Equal("Free", second.DataModel.Value);
                Assert.Equal("Free", ((XEditorDataGridViewColumn)grid.Columns[0]).DataModel.Value);
            }
        }

        /// <summary>
        /// Returns a form that is already shown. Callers dispose it, which also disposes the grid
        /// inside it.
        /// </summary>
        private static Form NewGridForm()
        {
            XEditorDataGridViewColumn column = new XEditorDataGridViewColumn();
            StringDataModel model = new StringDataModel();
            model.Value = "Free";
            column.DataModel = model;
            DataGridView grid = new DataGridView();
            // Turning off the new-row placeholder leaves only the rows the tests add.
            grid.AllowUserToAddRows = false;
            grid.Columns.Add(column);
            Form form = new Form();
            form.Controls.Add(grid);
            form.Show();
            return form;
        }

        /// <summary>
        /// Both steps must succeed here, so a refused value has to show up as an unchanged value
        /// rather than as a failed commit.
        /// </summary>
        private static void Edit(DataGridView grid, DataGridViewCell cell, string text)
        {
            grid.CurrentCell = cell;
            Assert.True(grid.BeginEdit(true));
            grid.EditingControl.Text = text;
            Assert.True(grid.EndEdit());
        }
    }
}
