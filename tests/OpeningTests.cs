/*
 * Checks what Init builds from the test driver: the navigation, the views, the action buttons, the
 * status and identification areas, and a view model for each layout control carrying its value by
 * tag. The first two tests use a fresh Host that is already initialized. The last test calls Init
 * directly with a bare FDT document and expects it to be refused.
 */
using System;
using System.Linq;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using Xunit;

namespace ObriVan.Tests
{
    public class OpeningTests
    {
        [Fact]
        public void InitBuildsEveryAreaFromTheDriver()
        {
            using (var host = new Host())
            {
                // Host has already run Init by the time it is constructed, so every area can be
                // read at once.
                Assert.True(host.Initialized);
                var vm = host.Ui.ViewModel;
                Assert.Equal(new[] { "Monitoring", "Device settings" }, vm.Navigation.RootElements.Select(e => e.Label).ToArray());
                Assert.Equal(2, vm.ApplicationArea.ApplicationViews.Count);
                // The view of the first root element is the one shown at start.
                Assert.Equal(vm.Navigation.RootElements[0].ApplicationViewId, vm.ApplicationArea.CurrentViewId);
                Assert.Equal(new[] { "OK", "Cancel", "Apply" }, vm.ActionArea.StandardButtons.Select(b => b.Text).ToArray());
                // Before any switch to online, the status reads Disconnected with Data Set as the
                // source.
                Assert.Equal("Disconnected", vm.StatusArea.ConnectionStateText);
                Assert.Equal("Data Set", vm.StatusArea.DataSourceText);
                Assert.Equal("PT-100 Pressure Transmitter", vm.IdentificationArea.DeviceName);
                Assert.NotNull(host.Monitoring);
            }
        }

        [Fact]
        public void EachControlAndViewOfTheLayoutBecomesItsViewModelWithItsValueByTag()
        {
            using (var host = new Host())
            {
                var area = host.Ui.ViewModel.ApplicationArea;
                Assert.IsType<GenericApplicationViewViewModel>(area.ApplicationViews[0]);
                var tabs = Assert.IsType<GenericTabbedApplicationViewViewModel>(area.ApplicationViews[1]);
                Assert.Equal(new[] { "SettingsGeneral", "SettingsCommunication" }, tabs.ApplicationViews.Select(v => v.ApplicationViewId).ToArray());

                // Each entry gives a tag, the view model type its layout control must map to, and
                // the expected value text; null marks a control with no parameter value, so for
                // that entry only the type is checked.
                var expected = new[]
                {
                    Tuple.Create("TAG_FILTER", typeof(TextControlViewModel), "250"),
                    Tuple.Create("TAG_UNIT", typeof(ComboBoxControlViewModel), "0"),
                    Tuple.Create("TAG_IP", typeof(IpAddressControlViewModel), "192.168.1.10"),
                    Tuple.Create("TAG_DEVICETAG", typeof(PackedAsciiControlViewModel), "PT-101"),
                    Tuple.Create("TAG_STARTMODE", typeof(OptionControlViewModel), "1"),
                    Tuple.Create("TAG_ALARMMASK", typeof(BitEnumeratedControlViewModel), "5"),
                    Tuple.Create("TAG_NOTE", typeof(StaticTextControlViewModel), (string)null),
                    Tuple.Create("TAG_CAPTION", typeof(CaptionControlViewModel), (string)null),
                    Tuple.Create("TAG_PICTURE", typeof(ImageControlViewModel), (string)null),
                    Tuple.Create("TAG_RESET", typeof(ButtonControlViewModel), (string)null),
                };
                foreach (var control in expected)
                {
                    // Single also proves that each tag occurs exactly once across all views,
                    // tabbed pages included.
                    var viewModel = area.FindControlsByTag(control.Item1).Single();
                    Assert.IsType(control.Item2, viewModel);
                    if (control.Item3 != null)
                        Assert.Equal(control.Item3, ((ParameterControlViewModel)viewModel).ConvertValueToString());
                }
                // The filter field gets the signed numeric range validator, the same type that
                // RuleTests maps from numericRange.
                Assert.IsType<ValidatorNumericRangeSigned>(((ParameterControlViewModel)area.FindControlsByTag("TAG_FILTER")[0]).Validator);
                // Seven child models, which matches the seven Par entries of an uploaded reading.
                Assert.Equal(7, host.Monitoring.ViewModelElement.ChildModels.Count);
            }
        }

        [Fact]
        public void InitRefusesAFunctionCallWithoutTheSchema()
        {
            var ui = new OnlineUserInterface();
            // Given only a bare FDT element, Init returns false and leaves ViewModel null, so no
            // area is built.
            Assert.False(((IDtmActiveXControl)ui).Init("invoke-1", "<FDT/>", new TestDriver()));
            Assert.Null(ui.ViewModel);
        }
    }
}
