using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// The heading of a Care Suite view: a label drawn with a border.
    /// </summary>
    public class HeadingLabel : Label
    {
        #region Fields

        private Color m_BorderColor = SystemColors.ControlDark;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HeadingLabel"/> class.
        /// </summary>
        public HeadingLabel()
        {
            TextAlign = ContentAlignment.MiddleLeft;
            Padding = new Padding(6, 0, 6, 0);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        public Color BorderColor
        {
            get { return m_BorderColor; }
            set
            {
                m_BorderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets how the label sizes itself when <see cref="Control.AutoSize"/> is on.
        /// </summary>
        public AutoSizeMode AutoSizeMode
        {
            get { return GetAutoSizeMode(); }
            set { SetAutoSizeMode(value); }
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(m_BorderColor))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }

        #endregion
    }
}
