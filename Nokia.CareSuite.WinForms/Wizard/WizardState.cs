namespace Nokia.CareSuite.WinForms.Wizard
{
    /// <summary>
    /// The outcomes of a wizard.
    /// </summary>
    public enum WizardState
    {
        /// <summary>The wizard did its work.</summary>
        Completed,

        /// <summary>The wizard failed.</summary>
        Failed
    }
}
