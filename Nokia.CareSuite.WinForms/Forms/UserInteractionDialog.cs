using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.WinForms.Forms
{
    /// <summary>
    /// A modal dialog that informs the user or asks a question; <see cref="ShowDialog"/> returns the user's choice.
    /// </summary>
    public class UserInteractionDialog : Form
    {
        #region Enums

        /// <summary>
        /// The codes of the interactions.
        /// </summary>
        public enum DialogCode
        {
            /// <summary>The user is warned about something that went wrong.</summary>
            UserInteractionDialogCodeWarning
        }

        /// <summary>
        /// The kinds of dialog, which decide its icon.
        /// </summary>
        public enum DialogType
        {
            /// <summary>A warning or information.</summary>
            DialogTypeWarning,

            /// <summary>A question.</summary>
            DialogTypeQuestion
        }

        /// <summary>
        /// The sets of choices offered.
        /// </summary>
        public enum ChoiceSet
        {
            /// <summary>OK only.</summary>
            ChoiceSetOK,

            /// <summary>Yes and No.</summary>
            ChoiceSetYesNo
        }

        /// <summary>
        /// The choices the user can make.
        /// </summary>
        public enum ChoiceCode
        {
            /// <summary>OK; also closing a dialog that offers only OK.</summary>
            ChoiceCodeOK,

            /// <summary>Yes.</summary>
            ChoiceCodeYes,

            /// <summary>No; also closing a Yes/No dialog without answering.</summary>
            ChoiceCodeNo
        }

        #endregion

        #region Fields

        private readonly ChoiceSet m_ChoiceSet;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInteractionDialog"/> class.
        /// </summary>
        /// <param name="dialogCode">The code of the interaction.</param>
        /// <param name="dialogType">The kind of dialog.</param>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="message">The message.</param>
        /// <param name="details">Details shown below the message; may be <c>null</c>.</param>
        /// <param name="choiceSet">The choices offered.</param>
        public UserInteractionDialog(DialogCode dialogCode, DialogType dialogType, string title, string message, string details, ChoiceSet choiceSet)
        {
            m_ChoiceSet = choiceSet;
            DialogLayout.Build(this,
                dialogType == DialogType.DialogTypeQuestion ? SystemIcons.Question : SystemIcons.Warning,
                title, message, details,
                choiceSet == ChoiceSet.ChoiceSetYesNo ? new[] { DialogResult.Yes, DialogResult.No } : new[] { DialogResult.OK });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the dialog modally and returns the user's choice.
        /// </summary>
        /// <returns>The choice made.</returns>
        public new ChoiceCode ShowDialog()
        {
            if (base.ShowDialog() == DialogResult.Yes)
            {
                return ChoiceCode.ChoiceCodeYes;
            }
            return m_ChoiceSet == ChoiceSet.ChoiceSetOK ? ChoiceCode.ChoiceCodeOK : ChoiceCode.ChoiceCodeNo;
        }

        #endregion
    }
}
