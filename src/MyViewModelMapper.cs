/*
 * Extends the framework view model mapper so that, besides the base control mappers, monitoring
 * controls read from layout XML are turned into MonitoringControlViewModel instances.
 */
namespace ObriVan
{
    using ObriVan.DtmIntegration;
    using ObriVan.DtmIntegration.Mapping;
    using ObriVan.DtmIntegration.XmlEntities;
    using ObriVan.Views.MonitoringView;
   
    using MmSoftware.DtmManager.DtmUi.ViewModel;
    internal class MyViewModelMapper: ViewModelMapper
    {
        public MyViewModelMapper(DtmUiViewModel viewModel, TextResources textResources)
            : base(viewModel, textResources)
        {
        }

        protected override void RegisterApplicationViewMappers()
        {
            base.RegisterApplicationViewMappers();

        }

        protected override void RegisterControlMappers()
        {
            // The base registrations run first. Registering a layout or view model type that is
            // already registered there would make AddControlMapper throw.
            base.RegisterControlMappers();

            ControlMappers.AddControlMapper<MonitoringControlXmlEntity, ControlDataInfo, MonitoringControlViewModel>(new MonitoringControlViewModelMapper());
          

        }
    }


}
