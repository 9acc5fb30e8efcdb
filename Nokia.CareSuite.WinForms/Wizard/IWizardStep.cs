using System;

namespace Nokia.CareSuite.WinForms.Wizard
{
    /// <summary>
    /// A step of a wizard driven by a <see cref="WizardController"/>.
    /// </summary>
    public interface IWizardStep
    {
        /// <summary>Gets the identifier of the step.</summary>
        string StepId { get; }

        /// <summary>Gets the identifier of the next step; empty for the last step.</summary>
        string NextStepId { get; }

        /// <summary>Gets the identifier of the previous step; empty for the first step.</summary>
        string PreviousStepId { get; }

        /// <summary>Gets the text naming the step in the wizard's progress list.</summary>
        string StepProgressLabel { get; }

        /// <summary>Gets the header text of the step.</summary>
        string StepHeaderLabel { get; }

        /// <summary>Gets or sets the state of the step.</summary>
        StepState StepState { get; set; }

        /// <summary>Gets or sets the controller of the wizard the step belongs to.</summary>
        WizardController WizardController { get; set; }

        /// <summary>Occurs when the state of the step changes.</summary>
        event EventHandler<StepStateChangedEventArgs> StepStateChanged;

        /// <summary>Starts the step; called by the controller when the step is navigated to.</summary>
        void Start();

        /// <summary>Checks the step's data before the wizard finishes.</summary>
        /// <returns><c>true</c> if the data is valid; <c>false</c> otherwise.</returns>
        bool ValidateData();

        /// <summary>Passes the step's data to the wizard controller.</summary>
        void SetDataToContoller();
    }
}
