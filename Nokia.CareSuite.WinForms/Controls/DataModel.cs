using System;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// The value edited in an <see cref="XEditorDataGridViewCell"/>, together with the constraints it must satisfy.
    /// </summary>
    public abstract class DataModel
    {
        #region Fields

        private object m_Value;
        private readonly Constraint[] m_Constraints;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModel"/> class.
        /// </summary>
        /// <param name="value">The initial value.</param>
        /// <param name="constraints">The constraints of the value; may be <c>null</c>.</param>
        protected DataModel(object value, Constraint[] constraints)
        {
            m_Value = value;
            m_Constraints = constraints ?? new Constraint[0];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// Gets the constraints of the value.
        /// </summary>
        internal Constraint[] Constraints
        {
            get { return m_Constraints; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Converts edited text to a value of the model's type.
        /// </summary>
        /// <param name="text">The edited text.</param>
        /// <returns>The converted value.</returns>
        /// <exception cref="FormatException">The text is not a value of the model's type.</exception>
        /// <exception cref="OverflowException">The text is out of the range of the model's type.</exception>
        protected abstract object ConvertText(string text);

        /// <summary>
        /// Converts edited text to a value and checks it against all constraints.
        /// </summary>
        /// <param name="text">The edited text.</param>
        /// <param name="value">The converted value, if accepted.</param>
        /// <returns><c>true</c> if the text gives an allowed value; <c>false</c> otherwise.</returns>
        internal bool TryConvert(string text, out object value)
        {
            value = null;
            try
            {
                value = ConvertText(text ?? string.Empty);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
            foreach (Constraint constraint in m_Constraints)
            {
                if (!constraint.IsValid(value))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates a copy of the model, to be owned by another cell.
        /// </summary>
        internal DataModel Copy()
        {
            return (DataModel)MemberwiseClone();
        }

        #endregion
    }
}
