using System.Globalization;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// Allows only whole numbers within an inclusive range.
    /// </summary>
    public class IntRangeConstraint : Constraint
    {
        #region Fields

        private readonly int m_Minimum;
        private readonly int m_Maximum;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IntRangeConstraint"/> class.
        /// </summary>
        /// <param name="minimum">The smallest allowed number.</param>
        /// <param name="maximum">The largest allowed number.</param>
        public IntRangeConstraint(int minimum, int maximum)
        {
            m_Minimum = minimum;
            m_Maximum = maximum;
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public override bool IsValid(object value)
        {
            int number;
            return value != null
                && int.TryParse(value.ToString().Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number)
                && number >= m_Minimum && number <= m_Maximum;
        }

        #endregion
    }
}
