/*
 * Builds an option control view model from its FDT layout entry. It applies the shared layout
 * attributes, an optional label-lines override and a list of choices copied from the layout's
 * choice collection. Runtime data mapping is left to the inherited MapControlData.
 */
using System.Collections.Generic;
using ObriVan.DtmIntegration.XmlEntities;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    class OptionControlDataMapper : ParameterControlDataMapper<FdtOptionControlInfo, ControlDataInfo, OptionControlViewModel>
    {
        public override OptionControlViewModel CreateViewModel(FdtOptionControlInfo fdtOptionControlInfo)
        {
            var optionControlViewModel = new OptionControlViewModel();
            MapLayoutAttributes(optionControlViewModel, fdtOptionControlInfo);

            if (ReferenceEquals(null, fdtOptionControlInfo.OverwriteLabelLines) == false)
            {
                optionControlViewModel.LabelLines = fdtOptionControlInfo.OverwriteLabelLines.LabelLines;
            }

            var optionControlChoices = CreateChoices(fdtOptionControlInfo.ChoiceCollection);
            // SetChoices is skipped only when the layout has no choice collection; an empty
            // collection still passes an empty list.
            if (!ReferenceEquals(null, optionControlChoices))
            {
                optionControlViewModel.SetChoices(optionControlChoices);
            }

            return optionControlViewModel;
        }
        
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            // Returning null instead of an empty list lets the caller tell an absent collection
            // apart from one with no choices.
            if (ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }
            var allChoices = new List<ChoiceViewModel>();            
            foreach (var choiceInfo in choiceCollectionInfo.Choices)
            {
                var dynamicChoice = new ChoiceViewModel {Caption = choiceInfo.Caption, Tag = choiceInfo.Tag};                
                allChoices.Add(dynamicChoice);
            }
            return allChoices;
        }
    }
}
