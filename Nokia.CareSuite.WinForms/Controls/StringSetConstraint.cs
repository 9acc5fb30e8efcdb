using System;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// Allows only the strings of a fixed set; an editor offers them as a drop-down list.
    /// </summary>
    public class StringSetConstraint : Constraint
    {
        #region Fields

        private readonly string[] m_Values;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StringSetConstraint"/> class.
        /// </summary>
        /// <param name="values">The allowed strings.</param>
        public StringSetConstraint(string[] values)
        {
            m_Values = values ?? new string[0];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the allowed strings.
        /// </summary>
        internal string[] Values
        {
            get { return m_Values; }
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public override bool IsValid(object value)
        {
            return value != null && Array.IndexOf(m_Values, value.ToString()) >= 0;
        }

        #endregion
    }
}
