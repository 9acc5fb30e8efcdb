using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Forms
{
    /// <summary>
    /// Lays out the Care Suite's message dialogs: an icon, the message, optional details and a row of buttons.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Fills a dialog form.
        /// </summary>
        /// <param name="form">The dialog.</param>
        /// <param name="icon">The icon shown beside the message.</param>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="message">The message.</param>
        /// <param name="details">Details shown below the message; none if empty.</param>
        /// <param name="results">The results of the buttons, from left to right; the first one is the default.</param>
        internal static void Build(Form form, Icon icon, string title, string message, string details, params DialogResult[] results)
        {
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.AutoSize = true;
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            form.Padding = new Padding(12);

            TableLayoutPanel table = new TableLayoutPanel();
            table.AutoSize = true;
            table.ColumnCount = 2;
            PictureBox iconBox = new PictureBox();
            Bitmap iconImage = icon.ToBitmap();
            iconBox.Image = iconImage;
            // ToBitmap makes a new bitmap that the PictureBox does not dispose, so it is freed
            // with the form.
            form.Disposed += delegate { iconImage.Dispose(); };
            iconBox.SizeMode = PictureBoxSizeMode.AutoSize;
            table.Controls.Add(iconBox, 0, 0);

            Label messageLabel = new Label();
            messageLabel.AutoSize = true;
            // A height of 0 means no height limit, so the auto-sized label wraps at 400 pixels and
            // grows downwards.
            messageLabel.MaximumSize = new Size(400, 0);
            messageLabel.Text = message;
            table.Controls.Add(messageLabel, 1, 0);

            // With null or empty details, row 1 stays empty and the buttons remain in row 2.
            if (!string.IsNullOrEmpty(details))
            {
                TextBox detailsBox = new TextBox();
                detailsBox.Multiline = true;
                detailsBox.ReadOnly = true;
                detailsBox.ScrollBars = ScrollBars.Vertical;
                detailsBox.Size = new Size(400, 120);
                detailsBox.Text = details;
                table.Controls.Add(detailsBox, 1, 1);
            }

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.AutoSize = true;
            buttonPanel.WrapContents = false;
            buttonPanel.Anchor = AnchorStyles.Right;
            foreach (DialogResult result in results)
            {
                Button button = new Button();
                // The ampersand makes the first letter the access key, e.g. "&OK" answers Alt+O.
                button.Text = "&" + result;
                button.DialogResult = result;
                buttonPanel.Controls.Add(button);
            }
            // At least one result is needed: with none, Controls[0] throws. With one, the same
            // button is both accept and cancel, so Enter and Esc both give its result.
            form.AcceptButton = (IButtonControl)buttonPanel.Controls[0];
            form.CancelButton = (IButtonControl)buttonPanel.Controls[results.Length - 1];
            table.Controls.Add(buttonPanel, 1, 2);
            form.Controls.Add(table);
        }
    }
}
