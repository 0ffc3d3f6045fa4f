// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: the areas of the UI
// other than navigation (application area, status area, action area, identification area).
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Holds the application views and which one is shown (CurrentViewId). It is the Parent of its
    /// views.
    /// </summary>
    public class ApplicationAreaViewModel : ViewModelElement
    {
        private ReadOnlyCollection<ApplicationViewBaseViewModel> applicationViews = new ReadOnlyCollection<ApplicationViewBaseViewModel>(new ApplicationViewBaseViewModel[0]);
        private string currentViewId;
        private bool enableIconTooltip;

        /// <summary>
        /// Raised when the State of any view (tabs included) may have changed, and when the views
        /// are replaced.
        /// </summary>
        internal event EventHandler ViewStatesChanged;

        public ReadOnlyCollection<ApplicationViewBaseViewModel> ApplicationViews
        {
            get { return this.applicationViews; }
        }

        /// <summary>The ApplicationViewId of the view shown.</summary>
        public string CurrentViewId
        {
            get { return this.currentViewId; }
            set { this.SetProperty(ref this.currentViewId, value, "CurrentViewId"); }
        }

        /// <summary>The view whose id is CurrentViewId (searched like FindApplicationView), or null.</summary>
        public ApplicationViewBaseViewModel CurrentView
        {
            get { return this.FindApplicationView(this.currentViewId); }
        }

        public bool EnableIconTooltip
        {
            get { return this.enableIconTooltip; }
            set { this.SetProperty(ref this.enableIconTooltip, value, "EnableIconTooltip"); }
        }

        /// <summary>Replaces the views (null gives none), keeping their order.</summary>
        public void SetApplicationViews(IEnumerable<ApplicationViewBaseViewModel> views)
        {
            var list = views == null ? new List<ApplicationViewBaseViewModel>() : views.Where(v => v != null).ToList();
            foreach (var view in this.applicationViews)
            {
                view.StatesChanged -= this.HandleViewStatesChanged;
                if (view.Parent == this)
                {
                    view.Parent = null;
                }
            }

            foreach (var view in list)
            {
                view.Parent = this;
                view.StatesChanged += this.HandleViewStatesChanged;
            }

            this.SetProperty(ref this.applicationViews, new ReadOnlyCollection<ApplicationViewBaseViewModel>(list), "ApplicationViews");
            this.HandleViewStatesChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The view with this id: a top-level view first, else a view inside a tabbed view; null
        /// when none.
        /// </summary>
        public ApplicationViewBaseViewModel FindApplicationView(string applicationViewId)
        {
            if (applicationViewId == null)
            {
                return null;
            }

            return this.applicationViews.FirstOrDefault(v => v.ApplicationViewId == applicationViewId)
                ?? this.AllApplicationViews().FirstOrDefault(v => v.ApplicationViewId == applicationViewId);
        }

        /// <summary>The controls with this tag in every view, tabbed ones included; empty when none.</summary>
        public ControlViewModel[] FindControlsByTag(string tag)
        {
            return this.applicationViews.SelectMany(v => v.FindControlsByTag(tag)).ToArray();
        }

        /// <summary>Every view, with the views inside tabbed views.</summary>
        internal IEnumerable<ApplicationViewBaseViewModel> AllApplicationViews()
        {
            return this.applicationViews.SelectMany(v => v.SelfAndDescendants());
        }

        private void HandleViewStatesChanged(object sender, EventArgs e)
        {
            var handler = this.ViewStatesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The status bar: connection, data source, diagnosis, data set and parameter state, each with
    /// the text shown for it.
    /// </summary>
    public class StatusAreaViewModel : ViewModelElement
    {
        private bool communicationInProgress;
        private string communicationInProgressText;
        private ConnectionState connectionState;
        private string connectionStateText;
        private DataSource dataSource;
        private string dataSourceText;
        private DeviceDiagnosisState deviceDiagnosisState;
        private string deviceDiagnosisStateText;
        private bool deviceDiagnosisStateVisible = true;
        private InstanceDataSetState instanceDataSetState;
        private string instanceDataSetStateText;
        private ParameterState parameterState;
        private string parameterStateText;
        private bool directMode;
        private string directModeText;
        private string userInfo;
        private bool userInfoVisible = true;

        public bool CommunicationInProgress
        {
            get { return this.communicationInProgress; }
            set { this.SetProperty(ref this.communicationInProgress, value, "CommunicationInProgress"); }
        }

        public string CommunicationInProgressText
        {
            get { return this.communicationInProgressText; }
            set { this.SetProperty(ref this.communicationInProgressText, value, "CommunicationInProgressText"); }
        }

        public ConnectionState ConnectionState
        {
            get { return this.connectionState; }
            set { this.SetProperty(ref this.connectionState, value, "ConnectionState"); }
        }

        public string ConnectionStateText
        {
            get { return this.connectionStateText; }
            set { this.SetProperty(ref this.connectionStateText, value, "ConnectionStateText"); }
        }

        public DataSource DataSource
        {
            get { return this.dataSource; }
            set { this.SetProperty(ref this.dataSource, value, "DataSource"); }
        }

        public string DataSourceText
        {
            get { return this.dataSourceText; }
            set { this.SetProperty(ref this.dataSourceText, value, "DataSourceText"); }
        }

        public DeviceDiagnosisState DeviceDiagnosisState
        {
            get { return this.deviceDiagnosisState; }
            set { this.SetProperty(ref this.deviceDiagnosisState, value, "DeviceDiagnosisState"); }
        }

        public string DeviceDiagnosisStateText
        {
            get { return this.deviceDiagnosisStateText; }
            set { this.SetProperty(ref this.deviceDiagnosisStateText, value, "DeviceDiagnosisStateText"); }
        }

        public bool DeviceDiagnosisStateVisible
        {
            get { return this.deviceDiagnosisStateVisible; }
            set { this.SetProperty(ref this.deviceDiagnosisStateVisible, value, "DeviceDiagnosisStateVisible"); }
        }

        public InstanceDataSetState InstanceDataSetState
        {
            get { return this.instanceDataSetState; }
            set { this.SetProperty(ref this.instanceDataSetState, value, "InstanceDataSetState"); }
        }

        public string InstanceDataSetStateText
        {
            get { return this.instanceDataSetStateText; }
            set { this.SetProperty(ref this.instanceDataSetStateText, value, "InstanceDataSetStateText"); }
        }

        /// <summary>With AutoSetStatusAreaState the DtmUiViewModel sets this from the views' State.</summary>
        public ParameterState ParameterState
        {
            get { return this.parameterState; }
            set { this.SetProperty(ref this.parameterState, value, "ParameterState"); }
        }

        public string ParameterStateText
        {
            get { return this.parameterStateText; }
            set { this.SetProperty(ref this.parameterStateText, value, "ParameterStateText"); }
        }

        public bool DirectMode
        {
            get { return this.directMode; }
            set { this.SetProperty(ref this.directMode, value, "DirectMode"); }
        }

        public string DirectModeText
        {
            get { return this.directModeText; }
            set { this.SetProperty(ref this.directModeText, value, "DirectModeText"); }
        }

        public string UserInfo
        {
            get { return this.userInfo; }
            set { this.SetProperty(ref this.userInfo, value, "UserInfo"); }
        }

        public bool UserInfoVisible
        {
            get { return this.userInfoVisible; }
            set { this.SetProperty(ref this.userInfoVisible, value, "UserInfoVisible"); }
        }
    }

    public class StandardButtonActivatedEventArgs : EventArgs
    {
        public StandardButtonActivatedEventArgs(StandardActionButtonId id)
        {
            this.Id = id;
        }

        public StandardActionButtonId Id { get; private set; }
    }

    /// <summary>
    /// One button of the action area.
    /// </summary>
    public class ActionAreaStandardButtonViewModel : ViewModelElement
    {
        private string text;
        private StandardActionButtonId buttonId;
        private bool enabled = true;

        public string Text
        {
            get { return this.text; }
            set { this.SetProperty(ref this.text, value, "Text"); }
        }

        public StandardActionButtonId ButtonId
        {
            get { return this.buttonId; }
            set { this.SetProperty(ref this.buttonId, value, "ButtonId"); }
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.SetProperty(ref this.enabled, value, "Enabled"); }
        }
    }

    /// <summary>
    /// The row of standard buttons (Ok, Cancel, Apply, ...) and, with ShowHelpButton, a help button.
    /// The Windows Forms area calls ActivateStandardButton when a button is pressed.
    /// </summary>
    public class ActionAreaViewModel : ViewModelElement
    {
        private ReadOnlyCollection<ActionAreaStandardButtonViewModel> standardButtons = new ReadOnlyCollection<ActionAreaStandardButtonViewModel>(new ActionAreaStandardButtonViewModel[0]);
        private bool showHelpButton;

        public event EventHandler<StandardButtonActivatedEventArgs> StandardButtonActivated;

        public ReadOnlyCollection<ActionAreaStandardButtonViewModel> StandardButtons
        {
            get { return this.standardButtons; }
        }

        /// <summary>A help button is shown besides the standard buttons; it activates StandardActionButtonId.Help.</summary>
        public bool ShowHelpButton
        {
            get { return this.showHelpButton; }
            set { this.SetProperty(ref this.showHelpButton, value, "ShowHelpButton"); }
        }

        /// <summary>Replaces the buttons (null gives none), keeping their order.</summary>
        public void SetStandardButtons(IEnumerable<ActionAreaStandardButtonViewModel> buttons)
        {
            var list = buttons == null ? new List<ActionAreaStandardButtonViewModel>() : buttons.Where(b => b != null).ToList();
            foreach (var button in this.standardButtons)
            {
                if (button.Parent == this)
                {
                    button.Parent = null;
                }
            }

            foreach (var button in list)
            {
                button.Parent = this;
            }

            this.SetProperty(ref this.standardButtons, new ReadOnlyCollection<ActionAreaStandardButtonViewModel>(list), "StandardButtons");
        }

        /// <summary>Raises StandardButtonActivated for the button id.</summary>
        public void ActivateStandardButton(StandardActionButtonId id)
        {
            var handler = this.StandardButtonActivated;
            if (handler != null)
            {
                handler(this, new StandardButtonActivatedEventArgs(id));
            }
        }
    }

    /// <summary>
    /// The header naming the device.
    /// </summary>
    public class IdentificationAreaViewModel : ViewModelElement
    {
        private string deviceName;
        private string deviceType;
        private string dtmSpecificLine;

        public string DeviceName
        {
            get { return this.deviceName; }
            set { this.SetProperty(ref this.deviceName, value, "DeviceName"); }
        }

        public string DeviceType
        {
            get { return this.deviceType; }
            set { this.SetProperty(ref this.deviceType, value, "DeviceType"); }
        }

        public string DtmSpecificLine
        {
            get { return this.dtmSpecificLine; }
            set { this.SetProperty(ref this.dtmSpecificLine, value, "DtmSpecificLine"); }
        }
    }
}
