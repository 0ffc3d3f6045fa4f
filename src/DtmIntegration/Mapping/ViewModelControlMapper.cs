namespace ObriVan.DtmIntegration.Mapping
{
    using System;
    using DtmIntegration.XmlEntities;
    using MmSoftware.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// Base for control mappers: CreateViewModel applies the design-time layout, MapControlData
    /// later applies the live ControlData on top.
    /// </summary>
    public abstract class ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> : IViewModelControlMapper
        where TLayoutInfo : FdtControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ControlViewModel
    {
        /// <summary>
        /// Create a view model.
        /// It is created by assembling all FDT control attributes that are available at design time.
        /// </summary>
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo);

        /// <summary>
        /// The type of the mapped FDT control.
        /// </summary>
        public Type LayoutType => typeof(TLayoutInfo);

        /// <summary>
        /// The type of the mapped Ui Widget.
        /// </summary>
        public Type ViewModelType => typeof(TViewModel);

        /// <summary>
        /// Applies control data to a control view model, typed with the generic arguments to avoid casts in derived classes.
        /// </summary>
        public virtual void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            // Applied only when the attribute was present, so a missing attribute keeps the
            // current state and is not read as false.
            if (controlDataInfo.EnabledSpecified)
            {
                controlViewModel.Enabled = controlDataInfo.Enabled;
            }

            if (controlDataInfo.Label != null)
            {
                controlViewModel.Label = controlDataInfo.Label;
            }

        }

        /// <summary>
        /// Create a view model.
        /// It is created by assembling all FDT control attributes that are available at design time.
        /// </summary>
        ControlViewModel IViewModelControlMapper.CreateViewModel(FdtControlInfo fdtControlInfo)
        {
            return this.CreateViewModel((TLayoutInfo)fdtControlInfo);
        }

        /// <summary>
        /// Applies values stored in an FdtControlState to a control view model.
        /// </summary>
        void IViewModelControlMapper.MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel)
        {
            this.MapControlData((TControlInfo)controlDataInfo, (TViewModel)controlViewModel);
        }

        /// <summary>
        /// Returns null for a missing validator or an unknown type; Min and Max go through Convert,
        /// so text like "-10" and "100" gives the range -10..100, and text that is not a number
        /// throws FormatException. Double bounds are read with the invariant culture, as the
        /// layout XML writes them, so "0.5" is one half on every machine.
        /// </summary>
        protected IValidator CreateValidator(ValidatorInfo validatorInfo)
        {
            if (validatorInfo == null)
            {
                return null;
            }

            IValidator result = null;
            if (validatorInfo.Type == "numericRange")
            {
                long min = Convert.ToInt64(validatorInfo.Min);
                long max = Convert.ToInt64(validatorInfo.Max);

                result = new ValidatorNumericRangeSigned(min, max);
            }

            else if (validatorInfo.Type == "numericRange_double")
            {
                var min = System.Convert.ToDouble(validatorInfo.Min, System.Globalization.CultureInfo.InvariantCulture);
                var max = System.Convert.ToDouble(validatorInfo.Max, System.Globalization.CultureInfo.InvariantCulture);

                result = new ValidatorNumericRangeDouble(min, max);
            }

            return result;
        }

        /// <summary>
        /// ReadOnly is the inverse of the layout Enabled flag; Location fields stay at their
        /// defaults when there is no Location element.
        /// </summary>
        protected virtual void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            controlViewModel.Tag = fdtControlInfo.Tag;
            controlViewModel.ReadOnly = !fdtControlInfo.Enabled;
            controlViewModel.Label = fdtControlInfo.Label;

            if (fdtControlInfo.Location != null)
            {
                controlViewModel.Column = fdtControlInfo.Location.Column;
                controlViewModel.LocationX = fdtControlInfo.Location.LocationX;
                controlViewModel.LocationY = fdtControlInfo.Location.LocationY;
                controlViewModel.NewRow = fdtControlInfo.Location.NewRow;
            }
        }

    }

}
