/*
 * Maps image controls. CreateViewModel builds an ImageControlViewModel from the layout entity and
 * copies all of its image attributes. MapControlData later overlays the base control data, then
 * any height, width, path or resource id that the control data carries.
 */
namespace ObriVan.DtmIntegration.Mapping
{
    using ObriVan.DtmIntegration.XmlEntities;
    using MmSoftware.DtmManager.DtmUi.ViewModel;
   

    class ImageControlDataMapper : ViewModelControlMapper<FdtImageControlInfo, ControlDataInfo, ImageControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, ImageControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);
            // Height and width are value types, so their Specified flags show whether the control
            // data carried them. When a flag is not set, the value from CreateViewModel stays.
            if (controlDataInfo.HeightSpecified)
            {
                viewModel.Height = controlDataInfo.Height;
            }

            // A null path or resource id means the control data did not provide it, so the current
            // value is kept. An empty string still overwrites it.
            if (!ReferenceEquals(null, controlDataInfo.ImagePath))
            {
                viewModel.ImagePath = controlDataInfo.ImagePath;
            }

            if (!ReferenceEquals(null, controlDataInfo.ResourceId))
            {
                viewModel.ResourceId = controlDataInfo.ResourceId;
            }

            if (controlDataInfo.WidthSpecified)
            {
                viewModel.Width = controlDataInfo.Width;
            }
        }


        public override ImageControlViewModel CreateViewModel(FdtImageControlInfo fdtImageControlInfo)
        {
            var viewModel = new ImageControlViewModel();
            this.MapLayoutAttributes(viewModel, fdtImageControlInfo);
            // ActionId is set only here. MapControlData does not change it.
            viewModel.ActionId = fdtImageControlInfo.ActionId;
            viewModel.Height = fdtImageControlInfo.Height;
            viewModel.ImagePath = fdtImageControlInfo.ImagePath;
            viewModel.ResourceId = fdtImageControlInfo.ResourceId;
            viewModel.Width = fdtImageControlInfo.Width;
            return viewModel;
        }
    }
}
