namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// A data model holding a string.
    /// </summary>
    public class StringDataModel : DataModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringDataModel"/> class with an empty string.
        /// </summary>
        public StringDataModel()
            : this(string.Empty, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringDataModel"/> class.
        /// </summary>
        /// <param name="value">The initial value.</param>
        /// <param name="constraints">The constraints of the value.</param>
        public StringDataModel(string value, Constraint[] constraints)
            : base(value, constraints)
        {
        }

        /// <inheritdoc/>
        protected override object ConvertText(string text)
        {
            return text;
        }
    }
}
