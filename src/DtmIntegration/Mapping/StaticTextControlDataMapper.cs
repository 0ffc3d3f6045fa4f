/*
 * Builds a static text view model from its FDT layout entry, applying optional size and
 * label-lines overrides after the shared layout attributes. It derives directly from
 * ViewModelControlMapper rather than the parameter mapper.
 */
using ObriVan.DtmIntegration.XmlEntities;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    class StaticTextControlDataMapper : ViewModelControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>
    {
        public override StaticTextControlViewModel CreateViewModel(FdtStaticTextControlInfo fdtStaticTextControlInfo)
        {
            var staticTextControlViewModel = new StaticTextControlViewModel();
            MapLayoutAttributes(staticTextControlViewModel, fdtStaticTextControlInfo);

            // Height and width are copied together, so a size element missing one attribute sets
            // that dimension to the 0 default from OverwriteSizeInfo.
            if (null != fdtStaticTextControlInfo.OverwriteSize)
            {
                staticTextControlViewModel.ControlHeight = fdtStaticTextControlInfo.OverwriteSize.ControlHeight;
                staticTextControlViewModel.ControlWidth = fdtStaticTextControlInfo.OverwriteSize.ControlWidth;
            }
            if (ReferenceEquals(null, fdtStaticTextControlInfo.OverwriteLabelLines) == false)
            {
                staticTextControlViewModel.LabelLines = fdtStaticTextControlInfo.OverwriteLabelLines.LabelLines;
            }

            return staticTextControlViewModel;
        }
    }
}
