/*
 * View model for a monitoring control. It holds a string value, a refresh time and a read-only
 * list of child widget view models. Widgets push an XML buffer into Value through
 * ApplyValueFromString, and the value converts to a string unchanged.
 */
namespace ObriVan.Views.MonitoringView
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using MmSoftware.DtmManager.DtmUi.ViewModel;
   
    public class MonitoringControlViewModel : TypedParameterControlViewModel<string>
    {
        private string refreshTime = string.Empty;
        private ReadOnlyCollection<MonitoringWidgetViewModel> childModels;    
        /// <summary>
        /// RefreshTime is assigned directly, not through SetProperty as ChildModels is.
        /// </summary>
        public string RefreshTime
        {
            get
            {
                return this.refreshTime;
            }
            set
            {
                this.refreshTime = value;
            }
        }
        public ReadOnlyCollection<MonitoringWidgetViewModel> ChildModels
        {
            get { return childModels;}
        }

        /// <summary>
        /// A null list is ignored and the current children are kept. Otherwise the items are copied
        /// into a new list, so later changes to the caller's list do not show here, and the result
        /// is stored through SetProperty under the ChildModels name.
        /// </summary>
        public void AssignChildModels(IList<MonitoringWidgetViewModel> viewModels)
        {
            if (viewModels != null)
            {
                var childModelsList = new List<MonitoringWidgetViewModel>(viewModels);
                var readOnly = new ReadOnlyCollection<MonitoringWidgetViewModel>(childModelsList);
                SetProperty(ref childModels, readOnly, PropertyNames.ChildModels);
            }
        }

        internal static class PropertyNames
        {
            public const string ChildModels = "ChildModels";
        }

        public override void ApplyValueFromString(string value)
        {
            this.Value = value ;
        }
        public override string ConvertValueToString()
        {

            return this.Value;
        }
    }
}
