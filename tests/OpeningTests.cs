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
                Assert.True(host.Initialized);
                var vm = host.Ui.ViewModel;
                Assert.Equal(new[] { "Monitoring", "Device settings" }, vm.Navigation.RootElements.Select(e => e.Label).ToArray());
                Assert.Equal(2, vm.ApplicationArea.ApplicationViews.Count);
                Assert.Equal(vm.Navigation.RootElements[0].ApplicationViewId, vm.ApplicationArea.CurrentViewId);
                Assert.Equal(new[] { "OK", "Cancel", "Apply" }, vm.ActionArea.StandardButtons.Select(b => b.Text).ToArray());
                Assert.Equal("Disconnected", vm.StatusArea.ConnectionStateText);
                Assert.Equal("Data Set", vm.StatusArea.DataSourceText);
                Assert.Equal("PT-100 Pressure Transmitter", vm.IdentificationArea.DeviceName);
                Assert.NotNull(host.Monitoring);
            }
        }

        [Fact]
        public void InitRefusesAFunctionCallWithoutTheSchema()
        {
            var ui = new OnlineUserInterface();
            Assert.False(((IDtmActiveXControl)ui).Init("invoke-1", "<FDT/>", new TestDriver()));
            Assert.Null(ui.ViewModel);
        }
    }
}
