/*
 * Binds one MonitoringWidgetViewModel to an entry through IDtmUiArea. Attaching stores the view
 * model, runs one UpdateProperty pass and subscribes to PropertyChanged, after which each change
 * is routed by property name to UpdateProperty. Releasing unsubscribes and clears the reference.
 * Attach rejects null and detaches any earlier element first, so at most one view model is wired
 * at a time. The entry also holds a ParameterState and a DefaultValue as plain stored properties.
 */
namespace ObriVan.Views.MonitoringView
{
    using System.ComponentModel;
    using MmSoftware.DtmManager.DtmUi.ViewModel;
    using MmSoftware.DtmManager.DtmUi.WinFormsControls;


    public class MonitoringEntry : IDtmUiArea<MonitoringWidgetViewModel>
    {
        /// <summary>
        /// The view model element corresponding to this control instance.
        /// </summary>
        public MonitoringWidgetViewModel ViewModelElement
        {
            get; private set;
        }

        private ParameterState _parameterState;
        public ParameterState ParameterState
        {
            get
            {
                return _parameterState;
            }
            set
            {
                this._parameterState = value;
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string _defaultValue = string.Empty;
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                this._defaultValue = value;
            }
        }

        /// <summary>
        /// Set the view model element to show on this control instance.
        /// </summary>
        /// <param name="viewModelElement">The view model element.</param>
        public void AttachViewModelElement(MonitoringWidgetViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new System.ArgumentNullException("viewModelElement");

            // Detaching first means attaching the same element twice leaves one handler, not two.
            ReleaseViewModelElement();

            this.ViewModelElement = viewModelElement;


            // Runs UpdateProperty once with a null name, the PropertyChanged convention for every
            // property.
            UpdateProperty(null);

            // Subscribed last, after ViewModelElement is set, so change events only arrive once
            // the element is in place.
            this.ViewModelElement.PropertyChanged += this.HandleViewModelElementPropertyChanged;
        }

        /// <summary>
        /// Remove the currently connected view model element.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            // A no-op when nothing is attached, which lets AttachViewModelElement call it
            // unconditionally.
            if (this.ViewModelElement != null)
            {
                // Unsubscribing before clearing the reference keeps the old view model from
                // calling back into this entry.
                this.ViewModelElement.PropertyChanged -= this.HandleViewModelElementPropertyChanged;

                this.ViewModelElement = null;
            }
        }

        private void HandleViewModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
        }

        private void DispatchValue(string value)
        {
            if (this.ViewModelElement != null && this.ViewModelElement.Value != value)
            {
                this.ViewModelElement.ApplyValueFromString(value);
            }

        }
        public MonitoringEntry AddTo()
        {
            return this;
        }

    }
}
