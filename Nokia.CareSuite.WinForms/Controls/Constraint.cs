namespace Nokia.CareSuite.WinForms.Controls
{
    /// <summary>
    /// A rule that the value of a <see cref="DataModel"/> must satisfy.
    /// </summary>
    public abstract class Constraint
    {
        /// <summary>
        /// Checks whether a value satisfies the constraint.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns><c>true</c> if the value is allowed; <c>false</c> otherwise.</returns>
        public abstract bool IsValid(object value);
    }
}
