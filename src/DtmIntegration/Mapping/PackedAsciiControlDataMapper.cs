/*
 * Builds PackedAsciiControlViewModel instances from layout XML entities and later applies DTM
 * control data to them. CreateViewModel takes string length, autosize, optional size and
 * label-line overrides and the validator from the layout. MapControlData, after the base mapping,
 * overwrites length and validator only when the control data supplies them.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.DtmIntegration.Mapping
{
    internal class PackedAsciiControlDataMapper : ParameterControlDataMapper<FdtPackedAsciiControlInfo, ControlDataInfo, PackedAsciiControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, PackedAsciiControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);
            // Without the Specified flag the layout's length is kept, so a default 0 from the XML
            // cannot overwrite it.
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }
            var validator = CreateValidator(controlDataInfo.Validator);
            // An absent validator keeps the existing one, unlike CreateViewModel, which assigns
            // the result even when it is null.
            if (!ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }

        public override PackedAsciiControlViewModel CreateViewModel(FdtPackedAsciiControlInfo layoutInfo)
        {
            var viewModel = new PackedAsciiControlViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);
            viewModel.AutoSize = layoutInfo.AutoSize;
            viewModel.StringLength = layoutInfo.StringLength;

            // Height, width and label lines keep the view model's defaults unless the matching
            // override element is present.
            if (layoutInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }

            if (layoutInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            viewModel.Validator = CreateValidator(layoutInfo.Validator);

            return viewModel;
        }
    }
}
