/*
 * Tests the identification area and toolbar of the hosted UI, and how the controller's host answer
 * depends on the driver. The labels are read through their private fields, and the toolbar buttons
 * are found by text in the first ToolStrip under the UI. The host answer is changed through the
 * driver's Answers, which takes effect on the next read without restarting the UI.
 */
using System.Linq;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;
using ObriVan.common;
using Xunit;

namespace ObriVan.Tests
{
    public class IdentificationTests
    {
        [Fact]
        public void TheIdentificationAreaShowsTheDriversIdentity()
        {
            using (var host = new Host())
            {
                var area = Host.Find<SIdentificationArea>(host.Ui).Single();
                Assert.Equal("PT-100 Pressure Transmitter", Private.Get<Label>(area, "_deviceNameLabel").Text);
                Assert.Equal("Pressure transmitter (stand-in)", Private.Get<Label>(area, "_deviceDescriptionLabel").Text);
                Assert.Equal("V1.0", Private.Get<Label>(area, "_dtmSpecificLineLabel").Text);

                // Each notification is heard once, however often the identity is read again.
                Private.Call(host.Ui, "SetIdentificationAreaImage");
                // GetInvocationList fails on a null delegate, so this also checks that a handler
                // is subscribed at all.
                Assert.Single(Private.Get<System.EventHandler>(host.Ui, "NotifyIdentificationArea").GetInvocationList());
            }
        }

        [Fact]
        public void TheToolbarButtonsHideAndShowTheIdentificationAndNavigationAreas()
        {
            using (var host = new Host())
            {
                var area = Host.Find<SIdentificationArea>(host.Ui).Single();
                var navigation = Host.Find<AdvancedApplicationArea>(host.Ui).Single();
                // The first ToolStrip found depth first under the UI; its buttons are told apart
                // only by their Text.
                var buttons = Host.Find<ToolStrip>(host.Ui).First().Items.OfType<ToolStripButton>().ToArray();
                Assert.True(area.Visible);
                Assert.False(navigation.NavigationAreaVisible);

                // Each button toggles its area: one click hides identification and shows
                // navigation, and a second click on Identification shows it again.
                buttons.Single(b => b.Text == "Identification").PerformClick();
                buttons.Single(b => b.Text == "Navigation").PerformClick();
                Assert.False(area.Visible);
                Assert.True(navigation.NavigationAreaVisible);

                buttons.Single(b => b.Text == "Identification").PerformClick();
                Assert.True(area.Visible);
            }
        }

        [Fact]
        public void HelpFollowsTheDriversHostAnswer()
        {
            var driver = new TestDriver();
            using (var host = new Host(driver))
            {
                // Without an answer from the driver the controller reports Generic; Unity is
                // returned as given and an empty answer gives null, while the Help button is only
                // run under each answer.
                Assert.Equal("Generic", host.Controller.GetIsUnity());
                host.Ui.ViewModel.ActionArea.ActivateStandardButton(StandardActionButtonId.Help);

                driver.Answers["IsRunningInsideUnity"] = "Unity";
                Assert.Equal("Unity", host.Controller.GetIsUnity());
                host.Ui.ViewModel.ActionArea.ActivateStandardButton(StandardActionButtonId.Help);

                driver.Answers["IsRunningInsideUnity"] = "";
                Assert.Null(host.Controller.GetIsUnity());
            }
        }
    }
}
