/*
 * Tests step navigation in the wizard controller and state events in the wizard step.
 * TestWizardController is a minimal subclass that only supplies the finished event. Steps are
 * added to the controller's Steps list and linked by their ids. GoToStep looks a step up by id,
 * makes it current and starts it, and lookups by id or index read the same list.
 */
namespace Nokia.CareSuite.Tests.WinForms
{
    using System;
    using System.Collections.Generic;
    using Nokia.CareSuite.WinForms.Wizard;
    using Xunit;

    [Collection("WinForms")]
    public class WizardTests
    {
        /// <summary>
        /// Finish only raises WizardFinished with empty arguments.
        /// </summary>
        private sealed class TestWizardController : WizardController
        {
            public override event EventHandler<WizardFinishedEventArgs> WizardFinished;

            public override void Finish()
            {
                WizardFinished?.Invoke(this, new WizardFinishedEventArgs());
            }
        }

        [Fact]
        public void GoToStepMakesTheStepCurrentAndStartsIt()
        {
            TestWizardController controller = new TestWizardController();
            WizardStep first = new WizardStep { StepId = "First", NextStepId = "Second" };
            WizardStep second = new WizardStep { StepId = "Second", PreviousStepId = "First" };
            controller.Steps.Add(first);
            controller.Steps.Add(second);
            List<StepState> changes = new List<StepState>();
            second.StepStateChanged += (sender, e) => changes.Add(e.NewStepState);

            // Jumps straight to the second step, so the first step is never current and stays
            // NotStarted.
            controller.GoToStep(first.NextStepId);

            Assert.Same(controller, second.WizardController);
            Assert.Same(second, controller.CurrentStep);
            Assert.Same(second, controller.GetStep("Second"));
            // The index is the step's zero-based position in Steps.
            Assert.Equal(1, controller.GetStepIndex(second));
            Assert.Equal(StepState.Incomplete, second.StepState);
            Assert.Equal(StepState.NotStarted, first.StepState);
            // Starting the step raises exactly one change, to Incomplete.
            Assert.Equal(StepState.Incomplete, Assert.Single(changes));
        }

        [Fact]
        public void GoToStepRefusesAnUnknownStep()
        {
            TestWizardController controller = new TestWizardController();
            controller.Steps.Add(new WizardStep { StepId = "First" });
            controller.GoToStep("First");

            // An unknown id throws and leaves the current step unchanged, whereas GetStep returns
            // null for the same id.
            Assert.Throws<ArgumentException>(() => controller.GoToStep("Missing"));
            Assert.Null(controller.GetStep("Missing"));
            Assert.Equal("First", controller.CurrentStep.StepId);
        }

        [Fact]
        public void StepStateChangedIsRaisedOnlyWhenTheStateChanges()
        {
            WizardStep step = new WizardStep();
            int raised = 0;
            step.StepStateChanged += (sender, e) => raised++;

            step.StepState = StepState.Complete;
            // Setting the same state again raises no event, so the count stays at 1.
            step.StepState = StepState.Complete;

            Assert.Equal(1, raised);
            // A plain step with no data of its own validates as true.
            Assert.True(step.ValidateData());
        }
    }
}
