namespace Nokia.CareSuite.WinForms.Wizard
{
    /// <summary>
    /// The states of a wizard step.
    /// </summary>
    public enum StepState
    {
        /// <summary>The step has not been started, or was reset.</summary>
        NotStarted,

        /// <summary>The step is started but its data is not complete.</summary>
        Incomplete,

        /// <summary>The step's data is complete.</summary>
        Complete,

        /// <summary>The step failed.</summary>
        Failed
    }
}
