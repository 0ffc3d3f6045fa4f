/*
 * Builds a TextControlViewModel from a text control's layout entry and later updates it from
 * runtime control data. Creation copies the layout attributes, the optional size and label-line
 * overrides, and a validator. MapControlData runs the parameter base mapping first. It then
 * overrides the string length and validator only when the data supplies them, so values that are
 * not sent keep their creation-time settings.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.DtmIntegration.Mapping
{
    internal class TextControlDataMapper : ParameterControlDataMapper<FdtTextControlInfo, ControlDataInfo, TextControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, TextControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // Without the Specified flag the length set at creation stays; a sent value of zero is
            // still applied.
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;
            }

            IValidator validator = this.CreateValidator(controlDataInfo.Validator);
            // Only a non-null validator replaces the current one, whereas creation assigns
            // CreateValidator's result even when it is null.
            if (!object.ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }
        }

        public override TextControlViewModel CreateViewModel(FdtTextControlInfo layoutInfo)
        {
            var parameterControlViewModel = new TextControlViewModel();
            MapLayoutAttributes(parameterControlViewModel, layoutInfo);

            parameterControlViewModel.AutoSize = layoutInfo.AutoSize;
            parameterControlViewModel.StringLength = layoutInfo.StringLength;

            // Height and width are overridden together; without OverwriteSize both keep the view
            // model's own values.
            if (layoutInfo.OverwriteSize != null)
            {
                parameterControlViewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                parameterControlViewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }

            if (layoutInfo.OverwriteLabelLines != null)
            {
                parameterControlViewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            parameterControlViewModel.Validator = this.CreateValidator(layoutInfo.Validator);

            return parameterControlViewModel;
        }
    }
}
