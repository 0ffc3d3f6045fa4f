/*
 * Creates the IP address control view model from layout data only, through the shared layout
 * attribute mapping. Control data mapping is inherited unchanged from ParameterControlDataMapper.
 */
namespace ObriVan.DtmIntegration.Mapping
{
    using ObriVan.DtmIntegration.XmlEntities;
    using MmSoftware.DtmManager.DtmUi.ViewModel;

    internal class IpAddressControlDataMapper : ParameterControlDataMapper<FdtIpAddressControlInfo, ControlDataInfo, IpAddressControlViewModel>
    {
        public override IpAddressControlViewModel CreateViewModel(FdtIpAddressControlInfo layoutInfo)
        {
            var viewModel = new IpAddressControlViewModel();
            this.MapLayoutAttributes(viewModel, layoutInfo);
            return viewModel;
        }
    }
}
