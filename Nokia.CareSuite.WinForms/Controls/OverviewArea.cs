using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// The overview area of a Care Suite view: a heading, an optional image, an optional warning and the overview
    /// text, with a link that hides and shows the overview.
    /// </summary>
    public class OverviewArea : TableLayoutPanel
    {
        #region Fields

        private readonly Label m_HeadingLabel = new Label();
        private readonly LinkLabel m_VisibilityLink = new LinkLabel();
        private readonly PictureBox m_ImageBox = new PictureBox();
        private readonly Label m_WarningLabel = new Label();
        private readonly Label m_TextLabel = new Label();
        private bool m_OverviewVisible = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OverviewArea"/> class.
        /// </summary>
        public OverviewArea()
        {
            FlowLayoutPanel headingPanel = new FlowLayoutPanel();
            headingPanel.AutoSize = true;
            headingPanel.WrapContents = false;
            headingPanel.Margin = new Padding(0);

            m_HeadingLabel.AutoSize = true;
            m_HeadingLabel.Font = new Font(Font, FontStyle.Bold);
            m_VisibilityLink.AutoSize = true;
            m_VisibilityLink.Visible = false;
            m_VisibilityLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnVisibilityLinkClicked);
            headingPanel.Controls.Add(m_HeadingLabel);
            headingPanel.Controls.Add(m_VisibilityLink);

            m_ImageBox.SizeMode = PictureBoxSizeMode.AutoSize;
            m_WarningLabel.AutoSize = true;
            m_WarningLabel.ForeColor = Color.DarkRed;
            m_TextLabel.AutoSize = true;

            ColumnCount = 1;
            RowCount = 4;
            Controls.Add(headingPanel, 0, 0);
            Controls.Add(m_ImageBox, 0, 1);
            Controls.Add(m_WarningLabel, 0, 2);
            Controls.Add(m_TextLabel, 0, 3);
            UpdateOverview();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the heading of the overview.
        /// </summary>
        public string Heading
        {
            get { return m_HeadingLabel.Text; }
            set { m_HeadingLabel.Text = value; }
        }

        /// <summary>
        /// Gets or sets the overview text.
        /// </summary>
        public string OverviewText
        {
            get { return m_TextLabel.Text; }
            set
            {
                m_TextLabel.Text = value;
                UpdateOverview();
            }
        }

        /// <summary>
        /// Gets or sets the warning shown above the overview text; none if empty.
        /// </summary>
        public string OverviewWarningText
        {
            get { return m_WarningLabel.Text; }
            set
            {
                m_WarningLabel.Text = value;
                UpdateOverview();
            }
        }

        /// <summary>
        /// Gets or sets the image of the overview; none if <c>null</c>.
        /// </summary>
        public Image OverviewImage
        {
            get { return m_ImageBox.Image; }
            set
            {
                m_ImageBox.Image = value;
                UpdateOverview();
            }
        }

        /// <summary>
        /// Gets or sets whether the link that hides and shows the overview is visible.
        /// </summary>
        public bool OverviewAreaVisibilityLinkVisible
        {
            get { return m_VisibilityLink.Visible; }
            set { m_VisibilityLink.Visible = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the parts of the overview that have content, if the overview is shown.
        /// </summary>
        private void UpdateOverview()
        {
            m_VisibilityLink.Text = m_OverviewVisible ? "Hide" : "Show";
            m_ImageBox.Visible = m_OverviewVisible && m_ImageBox.Image != null;
            m_WarningLabel.Visible = m_OverviewVisible && !string.IsNullOrEmpty(m_WarningLabel.Text);
            m_TextLabel.Visible = m_OverviewVisible && !string.IsNullOrEmpty(m_TextLabel.Text);
        }

        /// <summary>
        /// Hides or shows the overview when the visibility link is clicked.
        /// </summary>
        private void OnVisibilityLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_OverviewVisible = !m_OverviewVisible;
            UpdateOverview();
        }

        #endregion
    }
}
