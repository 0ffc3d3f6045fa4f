/*
 * Builds combo box view models from FDT layout entries and later updates them with runtime control
 * data. At creation the inherited mapping sets the shared layout attributes, then the optional
 * size and label-line overrides and the choice list are applied. MapControlData runs the
 * parameter-level updates and, when the data carries a choice collection, replaces the choices.
 * Both paths share CreateChoices, which returns null for a missing collection so existing choices
 * stay untouched.
 */
namespace ObriVan.DtmIntegration.Mapping
{
    using XmlEntities;
    using MmSoftware.DtmManager.DtmUi.ViewModel;
    using System.Collections.Generic;

    internal class ComboBoxControlDataMapper : ParameterControlDataMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>
    {
        public override ComboBoxControlViewModel CreateViewModel(FdtComboBoxControlInfo fdtComboBoxControlInfo)
        {
            var viewModel = new ComboBoxControlViewModel();

            this.MapLayoutAttributes(viewModel, fdtComboBoxControlInfo);

            // Without an OverwriteSize element the view model keeps its own default width; the
            // label-line override works the same way.
            if (fdtComboBoxControlInfo.OverwriteSize != null)
            {
                viewModel.ControlWidth = fdtComboBoxControlInfo.OverwriteSize.ControlWidth;
            }

            if (fdtComboBoxControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtComboBoxControlInfo.OverwriteLabelLines.LabelLines;
            }


            var choices = CreateChoices(fdtComboBoxControlInfo.ChoiceCollection);
            if (choices != null)
            {
                viewModel.SetChoices(choices);
            }

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ComboBoxControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // Runtime choices, when sent, replace those built from the layout at creation.
            var choices = CreateChoices(controlDataInfo.ChoiceCollection);

            if (choices != null)
            {
                viewModel.SetChoices(choices);
            }
        }

        /// <summary>
        /// A null collection gives null and leaves choices alone, while an empty collection gives
        /// an empty list that clears them. Each choice copies Caption and Tag, in document order.
        /// </summary>
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (choiceCollectionInfo == null)
            {
                return null;
            }

            var result = new List<ChoiceViewModel>();

            foreach (var choiceInfo in choiceCollectionInfo.Choices)
            {
                var choiceViewModel = new ChoiceViewModel
                {
                    Caption = choiceInfo.Caption,
                    Tag = choiceInfo.Tag
                };

                result.Add(choiceViewModel);
            }

            return result;
        }

    }
}
