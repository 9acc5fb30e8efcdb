/*
 * Checks what the dialog forms return and what they display. The choice and warning tests run each
 * dialog modally and use its Shown event to click a button or close it, so ShowDialog returns
 * without any user input. The exception test never shows its dialog. Instead, it gathers the text
 * of every nested control through AllText and searches that text.
 */
namespace Nokia.CareSuite.Tests.WinForms
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using Nokia.CareSuite.WinForms.Forms;
    using Xunit;

    /// <summary>
    /// Sharing the WinForms collection keeps these modal dialogs from running alongside the other
    /// form tests.
    /// </summary>
    [Collection("WinForms")]
    public class DialogTests
    {
        [Fact]
        public void UserInteractionDialogReturnsTheChoiceMade()
        {
            UserInteractionDialog yes = NewDialog(UserInteractionDialog.ChoiceSet.ChoiceSetYesNo);
            // Clicking the accept button of a yes/no dialog yields Yes.
            yes.Shown += (sender, e) => ((Button)yes.AcceptButton).PerformClick();
            UserInteractionDialog closed = NewDialog(UserInteractionDialog.ChoiceSet.ChoiceSetYesNo);
            // Closing a yes/no dialog without pressing a button yields No. Closing an OK dialog
            // the same way yields OK.
            closed.Shown += (sender, e) => closed.Close();
            UserInteractionDialog ok = NewDialog(UserInteractionDialog.ChoiceSet.ChoiceSetOK);
            ok.Shown += (sender, e) => ok.Close();

            Assert.Equal(UserInteractionDialog.ChoiceCode.ChoiceCodeYes, yes.ShowDialog());
            Assert.Equal(UserInteractionDialog.ChoiceCode.ChoiceCodeNo, closed.ShowDialog());
            Assert.Equal(UserInteractionDialog.ChoiceCode.ChoiceCodeOK, ok.ShowDialog());
        }

        [Fact]
        public void WarningDialogReturnsNoWhenNoIsClicked()
        {
            using (WarningDialog dialog = new WarningDialog("Same name", "Use it anyway?", WarningDialog.WarningDialogButtons.YesNo))
            {
                // In the YesNo layout the cancel button is the No button, so clicking it makes
                // ShowDialog return DialogResult.No.
                dialog.Shown += (sender, e) => ((Button)dialog.CancelButton).PerformClick();

                Assert.Equal(DialogResult.No, dialog.ShowDialog());
            }
        }

        [Fact]
        public void ExceptionDialogShowsTheMessageWithItsInnerExceptions()
        {
            Exception exception = new Exception("Outer failure", new InvalidOperationException("Inner cause"));
            using (ExceptionDialog dialog = new ExceptionDialog("Error", "Assembly.Name", exception))
            {
                string text = AllText(dialog);

                Assert.Contains("Outer failure", text);
                // The inner exception is shown with its full type name in front of its message.
                Assert.Contains("System.InvalidOperationException: Inner cause", text);
                Assert.Contains("Assembly.Name", text);
            }
        }

        /// <summary>
        /// Only the choice set varies between dialogs; every other constructor argument is fixed.
        /// </summary>
        private static UserInteractionDialog NewDialog(UserInteractionDialog.ChoiceSet choiceSet)
        {
            return new UserInteractionDialog(UserInteractionDialog.DialogCode.UserInteractionDialogCodeWarning,
                UserInteractionDialog.DialogType.DialogTypeQuestion, "Remove", "Remove the connection?", null, choiceSet);
        }

        /// <summary>
        /// Walks the control tree depth first, appending each control's Text and a newline before
        /// its children's text. A string placed anywhere in the dialog is therefore found.
        /// </summary>
        private static string AllText(Control control)
        {
            StringBuilder text = new StringBuilder(control.Text).AppendLine();
            foreach (Control child in control.Controls)
            {
                text.Append(AllText(child));
            }
            return text.ToString();
        }
    }
}
