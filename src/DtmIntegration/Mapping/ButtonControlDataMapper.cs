/*
 * Turns a button's layout entry into a ButtonControlViewModel, and later applies runtime control
 * data to that view model. ViewModelMapper registers this mapper. For each ControlDataInfo, it
 * calls MapControlData on every button view model found by that entry's tag.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.DtmIntegration.Mapping
{
    internal class ButtonControlDataMapper : ViewModelControlMapper<FdtButtonControlInfo, ControlDataInfo, ButtonControlViewModel>
    {
        public override ButtonControlViewModel CreateViewModel(FdtButtonControlInfo fdtButtonControlInfo)
        {
            ButtonControlViewModel buttonControlViewModel = new ButtonControlViewModel();

            MapLayoutAttributes(buttonControlViewModel, fdtButtonControlInfo);

            buttonControlViewModel.ActionId = fdtButtonControlInfo.ActionId;
            // Enabled is set only after MapLayoutAttributes, so it reflects whatever ReadOnly
            // value that call left. Moving this line earlier would read ReadOnly before the layout
            // is mapped.
            buttonControlViewModel.Enabled = !buttonControlViewModel.ReadOnly;
            buttonControlViewModel.Tooltip = fdtButtonControlInfo.Tooltip;

            return buttonControlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ButtonControlViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // A null tooltip keeps the current one; an empty string still replaces it.
            if (!object.ReferenceEquals(null, controlDataInfo.Tooltip))
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }
        }
    }
}
