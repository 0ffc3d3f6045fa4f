/*
 * Builds a tabbed view model whose tabs are the view models of the layout's nested views. Each
 * child layout is sent through ViewModelMapper.ApplicationViewMappers by its runtime type, so a
 * tab can be any registered view kind, including another tabbed view, and the same
 * ApplicationAreaInfo flows down to every child.
 */
namespace ObriVan.DtmIntegration.Mapping
{
    using DtmIntegration.XmlEntities;
    using MmSoftware.DtmManager.DtmUi.ViewModel;
    using System.Collections.Generic;

    public class TabbedApplicationViewMapper : ApplicationViewDataMapper<TabbedViewInfo, GenericTabbedApplicationViewViewModel>
    {
        public TabbedApplicationViewMapper(ViewModelMapper viewModelMapper) : base(viewModelMapper)
        {
        }

        public override GenericTabbedApplicationViewViewModel CreateViewModel(TabbedViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var viewModel = new GenericTabbedApplicationViewViewModel() { ApplicationViewId = layoutInfo.ViewId };
            
            var tabbedViewModels = new List<ApplicationViewBaseViewModel>();

            foreach (var childInfo in layoutInfo.TabbedViews)
            {
                var mapper = this.ViewModelMapper.ApplicationViewMappers.GetByLayoutType(childInfo.GetType());
                // Children with no registered mapper are skipped, so the tab list can be shorter
                // than TabbedViews.
                if (mapper != null)
                {
                    var childVm = mapper.CreateViewModel(childInfo, applicationAreaInfo);
                    tabbedViewModels.Add(childVm);
                }
            }

            viewModel.SetApplicationViews(tabbedViewModels);

            return viewModel;
        }
    }
}
