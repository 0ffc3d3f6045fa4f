/*
 * Adds parameter-specific fields to the generic control mapping. MapControlData first runs the
 * base update for enabled state and label, then copies each parameter field only when present:
 * reference fields when non-null, bool fields when their Specified flag is set, so a partial data
 * update leaves unmentioned fields as they were. MapLayoutAttributes extends the layout mapping
 * with tooltip and unit.
 */
namespace ObriVan.DtmIntegration.Mapping
{
    using DtmIntegration.XmlEntities;
    using MmSoftware.DtmManager.DtmUi.ViewModel;

    internal abstract class ParameterControlDataMapper<TLayoutInfo, TControlInfo, TViewModel> : ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel>
        where TLayoutInfo : FdtParameterControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ParameterControlViewModel
    {
        public override void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            if (controlDataInfo.Value != null)
            {
                // The value arrives as text and is handed to ApplyValueFromString, so the view
                // model decides how to read it.
                controlViewModel.ApplyValueFromString(controlDataInfo.Value);
            }

            if (controlDataInfo.Unit != null)
            {
                controlViewModel.Unit = controlDataInfo.Unit;
            }

            // Data with modified="false" sets ModifiedSpecified and clears Modified; data without
            // the attribute leaves Modified unchanged.
            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }

            if (controlDataInfo.RefreshingSpecified)
            {
                controlViewModel.Refreshing = controlDataInfo.Refreshing;
            }

            if (controlDataInfo.AvailableSpecified)
            {
                controlViewModel.Available = controlDataInfo.Available;
            }

            if (controlDataInfo.SemanticError != null)
            {
                controlViewModel.SemanticError = controlDataInfo.SemanticError;
            }

            if (controlDataInfo.Tooltip != null)
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }

            if (controlDataInfo.VisibleSpecified)
            {
                controlViewModel.Visible = controlDataInfo.Visible;
            }
        }

        protected override void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            base.MapLayoutAttributes(controlViewModel, fdtControlInfo);

            // Unlike MapControlData, layout mapping assigns tooltip and unit unconditionally, so a
            // null in the layout overwrites any earlier value.
            controlViewModel.Tooltip = fdtControlInfo.Tooltip;
            controlViewModel.Unit = fdtControlInfo.Unit;
        }
    }
}
