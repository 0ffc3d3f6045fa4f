/*
 * Builds a bit-enumerated control view model from its FDT layout entry, then applies runtime
 * control data to it. CreateViewModel copies the shared layout attributes, an optional label-lines
 * override, a validator and one view model per bit enumerator. MapControlData runs the base
 * mapping first, then overwrites the semantic error and the validator only when the incoming data
 * supplies them.
 */
using System.Collections.Generic;
using ObriVan.DtmIntegration.XmlEntities;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    class BitEnumeratedControlDataMapper : ParameterControlDataMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>
    {
        public override BitEnumeratedControlViewModel CreateViewModel(FdtBitEnumeratedControlInfo fdtBitEnumeratedControlInfo)
        {
            var bitEnumeratedControlViewModel = new BitEnumeratedControlViewModel();
            MapLayoutAttributes(bitEnumeratedControlViewModel, fdtBitEnumeratedControlInfo);

            if (fdtBitEnumeratedControlInfo.OverwriteLabelLines != null)
            {
                bitEnumeratedControlViewModel.LabelLines = fdtBitEnumeratedControlInfo.OverwriteLabelLines.LabelLines;
            }

            bitEnumeratedControlViewModel.Validator = CreateValidator(fdtBitEnumeratedControlInfo.Validator);

            // BitEnumeratorList and its BitEnumerators array are read without a null check, so the
            // layout entry must contain them. An empty array gives an empty list, and the capacity
            // is sized to the array so the list never regrows.
            var bitEnumerators = new List<BitEnumeratorViewModel>(fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators.Length);
            foreach (var bitEnumeratorInfo in fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators)
            {
                var bitEnumeratorViewModel = new BitEnumeratorViewModel {Label = bitEnumeratorInfo.Label, Tooltip = bitEnumeratorInfo.Tooltip, Value = bitEnumeratorInfo.Value};
                bitEnumerators.Add(bitEnumeratorViewModel);
            }

            bitEnumeratedControlViewModel.SetBitEnumerators(bitEnumerators);

            return bitEnumeratedControlViewModel;
        }


        public override void MapControlData(ControlDataInfo controlDataInfo, BitEnumeratedControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // A null flag leaves the previous SemanticError in place rather than clearing it.
            if (!ReferenceEquals(null, controlDataInfo.InconsistentFlag))
            {
                viewModel.SemanticError = controlDataInfo.InconsistentFlag;
            }

            var dynamicValidator = CreateValidator(controlDataInfo.Validator);
            // When CreateValidator yields null, the validator already on the view model stays
            // active, such as the one set from the layout.
            if (!ReferenceEquals(null, dynamicValidator))
            {
                viewModel.Validator = dynamicValidator;
            }
        }
    }
}
