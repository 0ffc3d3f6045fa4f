/*
 * Maps a monitoring control layout entry to a monitoring widget view model, then applies runtime
 * control data to it after the base mapping has run.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using ObriVan.DtmIntegration.Mapping;
using ObriVan.DtmIntegration.XmlEntities;
using ObriVan.Constants;

namespace ObriVan.Views.MonitoringView
{    
    public  class MonitoringWidgetViewModelMapper : ViewModelControlMapper<MonitoringControlXmlEntity, ControlDataInfo, MonitoringWidgetViewModel>
    {
        public override MonitoringWidgetViewModel CreateViewModel(MonitoringControlXmlEntity layoutInfo)
        {
           // Every widget created here is tagged as a plain Parameter entry.
           var viewModel = new MonitoringWidgetViewModel(ParameterEntryType.Parameter);
           MapLayoutAttributes(viewModel, layoutInfo);
           return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, MonitoringWidgetViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // Modified is copied only when ModifiedSpecified is set, so absent data keeps the
            // widget's earlier state; Value is always copied.
            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }
            controlViewModel.Value = controlDataInfo.Value;
        }
    }
}
