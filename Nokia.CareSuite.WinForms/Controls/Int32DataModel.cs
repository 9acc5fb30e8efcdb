using System.Globalization;

namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// A data model holding a 32-bit whole number.
    /// </summary>
    public class Int32DataModel : DataModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Int32DataModel"/> class.
        /// </summary>
        /// <param name="value">The initial value.</param>
        /// <param name="constraints">The constraints of the value.</param>
        public Int32DataModel(int value, Constraint[] constraints)
            : base(value, constraints)
        {
        }

        /// <inheritdoc/>
        protected override object ConvertText(string text)
        {
            return int.Parse(text.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }
    }
}
