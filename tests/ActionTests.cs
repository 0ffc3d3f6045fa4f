/*
 * Tests the action area's standard buttons and the release path of the hosted UI, each on a fresh
 * Host whose recording driver keeps every SetItem call, close request and dialog message. Button
 * finds a standard button by its id, and Keys lists the recorded set keys minus the canvas writes
 * that begin with SetValue::, so a test sees only the commands the buttons sent. Dropping the
 * Process values group makes changes pending, which drives the parameter state text, whether Apply
 * and Ok are enabled, and the question asked at release.
 */
using System.IO;
using System.Linq;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using SchneiderElectric.Cet.FrameDtm;
using Xunit;

namespace ObriVan.Tests
{
    public class ActionTests
    {
        /// <summary>
        /// Single throws unless exactly one standard button carries the id, so a missing or doubled
        /// button fails the test at once.
        /// </summary>
        private static ActionAreaStandardButtonViewModel Button(Host host, StandardActionButtonId id)
        {
            return host.Ui.ViewModel.ActionArea.StandardButtons.Single(b => b.ButtonId == id);
        }

        /// <summary>
        /// Every drop also sends the canvas under a SetValue:: key; removing those leaves commands
        /// such as ApplyChanges or CancelChanges, in the order they were set.
        /// </summary>
        private static string[] Keys(Host host)
        {
            return host.Driver.Sets.Select(s => s.Key).Where(k => !k.StartsWith("SetValue::")).ToArray();
        }

        [Fact]
        public void ApplyIsEnabledWhileChangesArePendingAndSendsThem()
        {
            using (var host = new Host())
            {
                var status = host.Ui.ViewModel.StatusArea;
                // A fresh host has nothing pending, so Apply and Ok both start disabled.
                Assert.False(Button(host, StandardActionButtonId.Apply).Enabled);
                Assert.False(Button(host, StandardActionButtonId.Ok).Enabled);

                host.Drop("Process values");
                Assert.Equal(ParameterState.NotAppliedWithPendingAction, status.ParameterState);
                Assert.Equal("Changes pending", status.ParameterStateText);
                Assert.True(Button(host, StandardActionButtonId.Apply).Enabled);
                Assert.True(Button(host, StandardActionButtonId.Ok).Enabled);

                // Apply writes ApplyChanges, after which the driver's canvas file holds the
                // dropped widgets, the state text falls back to Not applied and Apply is disabled
                // again, while no close is requested.
                host.Ui.ViewModel.ActionArea.ActivateStandardButton(StandardActionButtonId.Apply);

                Assert.Equal(new[] { "ApplyChanges" }, Keys(host));
                Assert.Contains("P_PRESSURE", File.ReadAllText(host.Driver.CanvasFile));
                Assert.Equal("Not applied", status.ParameterStateText);
                Assert.False(Button(host, StandardActionButtonId.Apply).Enabled);
                Assert.Empty(host.Driver.CloseRequests);
            }
        }

        [Fact]
        public void CancelAndOkCloseTheWindowAfterTellingTheDriver()
        {
            using (var host = new Host())
            {
                // Cancel and Ok each get their own host because both close the window; each sends
                // its command and then exactly one close request.
                host.Ui.ViewModel.ActionArea.ActivateStandardButton(StandardActionButtonId.Cancel);
                Assert.Equal(new[] { "CancelChanges" }, Keys(host));
                Assert.Single(host.Driver.CloseRequests);
            }
            using (var host = new Host())
            {
                host.Ui.ViewModel.ActionArea.ActivateStandardButton(StandardActionButtonId.Ok);
                Assert.Equal(new[] { "ApplyChanges" }, Keys(host));
                Assert.Single(host.Driver.CloseRequests);
            }
        }

        /// <summary>
        /// The answer is what the recorder returns from the confirmation dialog: 6 leads to
        /// ApplyChanges and 7 to CancelChanges, both letting the release go on, while 2 sends
        /// nothing and refuses the release.
        /// </summary>
        [Theory]
        [InlineData(6, true, "ApplyChanges")]
        [InlineData(7, true, "CancelChanges")]
        [InlineData(2, false, null)]
        public void ClosingWithPendingChangesAsksWhetherToSaveThem(int answer, bool released, string sent)
        {
            using (var host = new Host())
            {
                host.Drop("Process values");
                host.Driver.ConfirmationAnswer = answer;

                // PrepareToRelease returns whether the control may go; the view model is null
                // afterwards exactly when it said yes.
                Assert.Equal(released, ((IDtmActiveXControl)host.Ui).PrepareToRelease());

                Assert.Equal("Do you want to save the widgets?", host.Driver.Dialogs.Single());
                Assert.Equal(sent == null ? new string[0] : new[] { sent }, Keys(host));
                Assert.Equal(released, host.Ui.ViewModel == null);
            }
        }

        [Fact]
        public void ClosingAsksNothingWithoutPendingChangesOrAfterCancel()
        {
            using (var host = new Host())
            {
                Assert.True(((IDtmActiveXControl)host.Ui).PrepareToRelease());
                Assert.Empty(host.Driver.Dialogs);
            }
            using (var host = new Host())
            {
                host.Drop("Process values");
                // Cancel clears the pending state, so the release that follows asks nothing.
                host.Ui.ViewModel.ActionArea.ActivateStandardButton(StandardActionButtonId.Cancel);
                Assert.True(((IDtmActiveXControl)host.Ui).PrepareToRelease());
                Assert.Empty(host.Driver.Dialogs);
            }
        }

        [Fact]
        public void TheCetFrameReadsDirtyAndTheOtherCallsAreAnswered()
        {
            using (var host = new Host())
            {
                string value;
                var presenter = host.Driver.Cet.Presenter;
                // The presenter of the shared CET frame answers Dirty with an XML fragment that
                // follows the pending state: false on a fresh host, true after a drop.
                Assert.Equal((int)ICtActiveXPropertyError.eNoError, presenter.GetProperty("Dirty", out value));
                Assert.Equal("<Dirty>false</Dirty>", value);
                host.Drop("Process values");
                presenter.GetProperty("Dirty", out value);
                Assert.Equal("<Dirty>true</Dirty>", value);

                // An unknown property gives eUnknownProp and a null value; subscribing and
                // unsubscribing answer eNotImplemented, while an event is accepted with eNoError.
                Assert.Equal((int)ICtActiveXPropertyError.eUnknownProp, presenter.GetProperty("Colour", out value));
                Assert.Null(value);
                var server = (ICetPropertyServer)host.Ui;
                Assert.Equal((int)ICtActiveXDispatcherError.eNotImplemented, server.Subscribe("frame", "Dirty", null));
                Assert.Equal((int)ICtActiveXDispatcherError.eNotImplemented, server.Unsubscribe("frame", "Dirty"));
                Assert.Equal((int)ICtActiveXDispatcherError.eNoError, ((ICetEventable)host.Ui).Event("frame", "Saved", ""));
            }
        }
    }
}
