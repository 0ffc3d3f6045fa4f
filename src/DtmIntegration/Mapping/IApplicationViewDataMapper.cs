/*
 * Contract for turning an application-area view layout into the matching application view base
 * view model.
 */
using ObriVan.DtmIntegration.XmlEntities;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    public interface IApplicationViewDataMapper
    {
        ApplicationViewBaseViewModel CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);
    }
}
