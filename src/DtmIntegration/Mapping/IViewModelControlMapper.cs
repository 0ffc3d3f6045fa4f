/*
 * Contract for creating a control view model from an FDT layout entry and filling it with control
 * data.
 */
using ObriVan.DtmIntegration.XmlEntities;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    public interface IViewModelControlMapper
    {
        void MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel);

        ControlViewModel CreateViewModel(FdtControlInfo fdtControlInfo);
    }
 }
