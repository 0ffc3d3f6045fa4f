/*
 * Base for mappers that turn a parsed view layout into an application view view model. Callers
 * holding only IApplicationViewDataMapper reach the typed abstract CreateViewModel through an
 * explicit implementation that casts the layout. Derived classes use the ViewModelMapper given at
 * construction to find a control mapper by each FDT control's runtime type and build the child
 * control view models.
 */
namespace ObriVan.DtmIntegration.Mapping
{
    using System.Collections.Generic;
    using DtmIntegration.XmlEntities;
    using MmSoftware.DtmManager.DtmUi.ViewModel;

    public abstract class ApplicationViewDataMapper<TLayoutInfo, TViewModel> : IApplicationViewDataMapper
        where TLayoutInfo : ViewLayoutInfo
        where TViewModel : ApplicationViewBaseViewModel
    {
        protected ApplicationViewDataMapper(ViewModelMapper viewModelMapper)
        {
            this.ViewModelMapper = viewModelMapper;
        }

        protected ViewModelMapper ViewModelMapper { get; private set; }

        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);

        ApplicationViewBaseViewModel IApplicationViewDataMapper.CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // The mapper must be chosen by layout type, as TabbedApplicationViewMapper does
            // through GetByLayoutType; a layout of any other type makes this cast throw
            // InvalidCastException.
            return this.CreateViewModel((TLayoutInfo)layoutInfo, applicationAreaInfo);
        }

        protected void MapFdtControls(ApplicationViewViewModel applicationViewViewModel, GenericViewInfo viewLayoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var childViewModels = new List<ControlViewModel>();

            foreach (var fdtControlInfo in viewLayoutInfo.FdtControls)
            {
                var fdtControlViewModel = this.MapFdtControl(fdtControlInfo);
                // A control with no registered mapper yields null and is dropped, so three
                // controls with the middle one unmapped give two view models in layout order.
                if(fdtControlViewModel != null)
                {
                    var parameterControl = fdtControlViewModel as ParameterControlViewModel;
                    if (parameterControl != null)
                    {
                        // Only parameter controls take the area-wide icon tooltip flag; other
                        // control view models pass through unchanged.
                        parameterControl.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;
                    }
                    childViewModels.Add(fdtControlViewModel);
                }
            }

            applicationViewViewModel.SetControls(childViewModels);
        }

        protected ControlViewModel MapFdtControl(FdtControlInfo fdtControlInfo)
        {
            ControlViewModel fdtControlViewModel = null;
            // The lookup key is the control's runtime type, not the declared FdtControlInfo type.
            var mapper = this.ViewModelMapper.ControlMappers.GetByLayoutType(fdtControlInfo.GetType());
            if (mapper != null)
            {
                fdtControlViewModel = mapper.CreateViewModel(fdtControlInfo);
            }
            return fdtControlViewModel;
        }
    }


}
