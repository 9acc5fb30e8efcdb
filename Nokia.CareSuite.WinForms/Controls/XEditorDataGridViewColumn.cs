using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// A grid column of <see cref="XEditorDataGridViewCell"/> cells.
    /// </summary>
    public class XEditorDataGridViewColumn : DataGridViewColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XEditorDataGridViewColumn"/> class.
        /// </summary>
        public XEditorDataGridViewColumn()
            : base(new XEditorDataGridViewCell())
        {
        }

        /// <summary>
        /// Gets or sets the data model that new cells of the column start with (each cell gets its own copy).
        /// </summary>
        public DataModel DataModel
        {
            get { return ((XEditorDataGridViewCell)CellTemplate).DataModel; }
            set { ((XEditorDataGridViewCell)CellTemplate).DataModel = value; }
        }
    }
}
