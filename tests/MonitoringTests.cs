/*
 * Exercises the hosted monitoring control: starting, each poll tick, stopping, and the ways
 * monitoring ends on its own (repeated read failures, the driver going offline, lost
 * communication), plus layout reload and view-data updates. Each test builds a fresh Host in a
 * using block, so no state carries from one test to the next. Polls are run by calling
 * ReadOnlineParameter directly rather than by waiting on the timer, so each test decides how many
 * reads happen; the timer is only checked for its Enabled flag. Button handlers are called by name
 * through Private.Call with a null sender.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Interop.dtmMANAGERSatellite_01;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using Xunit;

namespace ObriVan.Tests
{
    public class MonitoringTests
    {
        /// <summary>
        /// Fetches the monitoring control's timer member so a test can see whether polling is
        /// armed.
        /// </summary>
        private static System.Timers.Timer Timer(Host host)
        {
            return Private.Get<System.Timers.Timer>(host.Monitoring, "timer");
        }

        /// <summary>
        /// One poll, run the way a timer elapse would run it, with a null sender and empty
        /// arguments.
        /// </summary>
        private static void Tick(Host host)
        {
            host.Monitoring.ReadOnlineParameter(null, EventArgs.Empty);
        }

        [Fact]
        public void StartPollsTheDriverAndTheWidgetsShowItsValuesUntilStop()
        {
            using (var host = new Host())
            {
                // The request check below counts four Par entries, which matches what this drop
                // puts on the canvas.
                host.Drop("Process values");
                host.StartMonitoring();
                Assert.True(Timer(host).Enabled);

                Tick(host);

                // Single asserts that the first tick sent exactly one value under this key.
                var request = XElement.Parse(host.Driver.SetValues("SetValue::TAG_MON::Monitoring").Single());
                Assert.Equal(4, request.Elements("Par").Count());
                var reading = XElement.Parse(host.Monitoring.ViewModelElement.Value);
                foreach (var widget in host.Widgets)
                {
                    // Each widget's Tag is matched against a Par Id, so a widget with no entry in
                    // the reading makes Single throw.
                    var val = (string)reading.Elements("Par").Single(p => (string)p.Attribute("Id") == (string)widget.Tag).Attribute("Val");
                    Assert.Equal(val, widget.ViewModelElement.Value);
                    // CurrentValue holds the formatted text, so it is compared through
                    // GetDisplayValue rather than with the raw Val.
                    Assert.Equal(widget.GetDisplayValue(val, false), widget.CurrentValue);
                }
                // The reading came back, so the next tick is due.
                Assert.True(Timer(host).Enabled);
                Tick(host);
                // The count of two shows that the second tick sent a request of its own.
                Assert.Equal(2, host.Driver.SetValues("SetValue::TAG_MON::Monitoring").Count());

                // A single stop click resets the timer, the state label and the diagnosis state in
                // the status area.
                Private.Call(host.Monitoring, "PboStopClick", null, EventArgs.Empty);
                Assert.False(host.MonitoringStarted);
                Assert.False(Timer(host).Enabled);
                Assert.Equal("Idle", Private.Get<Label>(host.Monitoring, "lbl_MonitoringState").Text);
                Assert.Equal(DeviceDiagnosisState.Idle, host.Ui.ViewModel.StatusArea.DeviceDiagnosisState);
            }
        }

        [Fact]
        public void StartWithoutWidgetsOrOfflineShowsWhyInstead()
        {
            using (var host = new Host())
            {
                // The first click finds no widgets; the second click, after a drop, finds the
                // device offline, so the dialogs record both reasons in that order and monitoring
                // never starts.
                Private.Call(host.Monitoring, "PboStartClick", null, EventArgs.Empty);
                host.Drop("Pressure");
                Private.Call(host.Monitoring, "PboStartClick", null, EventArgs.Empty);

                Assert.Equal(new[] { "No parameters are selected. Drag parameters onto the canvas first.", "The device is offline. Monitoring is not possible." },
                    host.Driver.Dialogs.ToArray());
                Assert.False(host.MonitoringStarted);
            }
        }

        [Fact]
        public void FourCommunicationErrorsInARowStopMonitoring()
        {
            using (var host = new Host())
            {
                host.Drop("Pressure");
                host.StartMonitoring();
                // From here on, every driver read fails.
                host.Driver.FailReads = true;

                // Three failures in a row are not enough to stop monitoring.
                for (int i = 0; i < 3; i++)
                    Tick(host);
                Assert.True(host.MonitoringStarted);
                // The fourth on the pool thread, as the timer raises it: the stop reaches the
                // labels through the UI thread.
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    var tick = Task.Run(() => Tick(host));
                    // Pumping messages lets the work that the tick passes to the UI thread run
                    // while this thread waits; with the cross-thread check on, a direct label
                    // update would surface as the task's exception.
                    while (!tick.IsCompleted)
                        Application.DoEvents();
                    Assert.Null(tick.Exception);
                }
                finally
                {
                    // Restored in finally, so a failed assert does not leave the check on for
                    // later tests.
                    Control.CheckForIllegalCrossThreadCalls = false;
                }

                Assert.False(host.MonitoringStarted);
                // The label shows the error instead of Idle, yet the diagnosis state still returns
                // to Idle.
                Assert.Equal("Communication Error", Private.Get<Label>(host.Monitoring, "lbl_MonitoringState").Text);
                Assert.Equal(DeviceDiagnosisState.Idle, host.Ui.ViewModel.StatusArea.DeviceDiagnosisState);
            }
        }

        [Fact]
        public void TheDriversStatusReachesTheStatusAreaAndGoingOfflineStopsMonitoring()
        {
            using (var host = new Host())
            {
                var status = host.Ui.ViewModel.StatusArea;
                host.Drop("Pressure");
                host.StartMonitoring();
                Assert.Equal(ConnectionState.Online, status.ConnectionState);
                Assert.Equal("Connected", status.ConnectionStateText);
                Assert.Equal("Device", status.DataSourceText);
                Assert.True(host.MonitoringStarted);

                // Going offline on its own, with no stop click, ends monitoring and switches the
                // data source text back to Data Set.
                host.Driver.Inner.GoOffline();

                Assert.Equal(ConnectionState.Offline, status.ConnectionState);
                Assert.Equal("Disconnected", status.ConnectionStateText);
                Assert.Equal("Data Set", status.DataSourceText);
                Assert.False(host.MonitoringStarted);
            }
        }

        [Fact]
        public void ALostCommunicationStopsMonitoringAndTellsTheDriver()
        {
            using (var host = new Host())
            {
                host.Drop("Pressure");
                host.StartMonitoring();

                host.Driver.Inner.LoseCommunication();

                Assert.False(host.MonitoringStarted);
                // The stop is reported back to the driver as a set keyed
                // DisconnectionDueToCommunicationError.
                Assert.Contains("DisconnectionDueToCommunicationError", host.Driver.Sets.Select(s => s.Key));
            }
        }

        [Fact]
        public void ReloadKeepsTheCurrentViewAndUpdateViewDataBringsNewValues()
        {
            using (var host = new Host())
            {
                var vm = host.Ui.ViewModel;
                // Activating the second root element makes SettingsView the current view, and the
                // reload has to keep it.
                vm.Navigation.RootElements[1].Activate();
                var oldArea = vm.ApplicationArea;

                host.Driver.Inner.ReloadLayout();

                // The reload replaces the application area instance but carries the current view
                // id over.
                Assert.NotSame(oldArea, vm.ApplicationArea);
                Assert.Equal("SettingsView", vm.ApplicationArea.CurrentViewId);

                ((IUpdateUI)host.Ui).UpdateUI(100, "<ViewData><ControlData tag=\"TAG_FILTER\" value=\"500\"/></ViewData>");
                // The reason-100 update above set TAG_FILTER to 500 on the new area.
                Assert.Equal("500", vm.ApplicationArea.FindControlsByTag("TAG_FILTER").Cast<ParameterControlViewModel>().Single().ConvertValueToString());

                host.Driver.Inner.GoOnline();
                host.Driver.Inner.UploadValues();
                var reading = XElement.Parse(vm.ApplicationArea.FindControlsByTag("TAG_MON").Cast<ParameterControlViewModel>().Single().ConvertValueToString());
                // After going online, an upload fills the monitoring control's value with seven
                // Par entries, the same count as its child models.
                Assert.Equal(7, reading.Elements("Par").Count());
            }
        }
    }
}
