// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: the root view model
// of a UI (its areas, log service, help provider) and the automatic navigation and state rules.
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    public class OnlineHelpRequestedEventArgs : EventArgs
    {
        public OnlineHelpRequestedEventArgs(string helpContextId)
        {
            this.HelpContextId = helpContextId;
        }

        /// <summary>The help topic asked for; may be null.</summary>
        public string HelpContextId { get; private set; }
    }

    /// <summary>
    /// Passes help requests (RequestHelp) to whoever shows the help (HelpRequest).
    /// </summary>
    public class OnlineHelpProvider
    {
        public event EventHandler<OnlineHelpRequestedEventArgs> HelpRequest;

        public void RequestHelp(string helpContextId)
        {
            var handler = this.HelpRequest;
            if (handler != null)
            {
                handler(this, new OnlineHelpRequestedEventArgs(helpContextId));
            }
        }
    }

    public class ActionControlClickedEventArgs : EventArgs
    {
        public ActionControlClickedEventArgs(ControlViewModel control, int actionId)
        {
            this.Control = control;
            this.ActionId = actionId;
        }

        /// <summary>The control clicked.</summary>
        public ControlViewModel Control { get; private set; }

        /// <summary>The action the control triggers.</summary>
        public int ActionId { get; private set; }
    }

    /// <summary>
    /// The root view model. Its area properties raise PropertyChanging and PropertyChanged under
    /// their own names and make the area's Parent this view model. The Auto* switches keep working
    /// when areas are replaced:
    /// AutoNavigate: an activated navigation element makes its ApplicationViewId the application
    /// area's CurrentViewId.
    /// AutoSetNavigationElementStates: each navigation element takes the State of its view.
    /// AutoSetStatusAreaState: StatusArea.ParameterState is NotAppliedWithPendingAction while any
    /// view is (a control Modified), else NotAppliedWithoutPendingAction.
    /// The help button of the action area (StandardActionButtonId.Help) asks the HelpProvider for
    /// the help of the current view.
    /// </summary>
    public class DtmUiViewModel : ViewModelElement
    {
        private ApplicationAreaViewModel applicationArea;
        private NavigationViewModel navigation;
        private StatusAreaViewModel statusArea;
        private ActionAreaViewModel actionArea;
        private IdentificationAreaViewModel identificationArea;
        private ILogService logService = new LogService();
        private bool privateDialogEnabled;
        private bool autoNavigate;
        private bool autoSetNavigationElementStates;
        private bool autoSetStatusAreaState;

        public DtmUiViewModel()
        {
            this.HelpProvider = new OnlineHelpProvider();
        }

        /// <summary>Raised when a button control of this UI is clicked (ButtonControlViewModel.Click).</summary>
        public event EventHandler<ActionControlClickedEventArgs> ActionControlClicked;

        public ApplicationAreaViewModel ApplicationArea
        {
            get { return this.applicationArea; }
            set
            {
                if (this.applicationArea == value)
                {
                    return;
                }

                this.RaisePropertyChanging("ApplicationArea");
                if (this.applicationArea != null)
                {
                    this.applicationArea.ViewStatesChanged -= this.HandleViewStatesChanged;
                }

                this.applicationArea = this.Adopt(this.applicationArea, value);
                if (this.applicationArea != null)
                {
                    this.applicationArea.ViewStatesChanged += this.HandleViewStatesChanged;
                }

                this.ApplyAutoStates();
                this.RaisePropertyChanged("ApplicationArea");
            }
        }

        public NavigationViewModel Navigation
        {
            get { return this.navigation; }
            set
            {
                if (this.navigation == value)
                {
                    return;
                }

                this.RaisePropertyChanging("Navigation");
                if (this.navigation != null)
                {
                    this.navigation.NavigationElementActivated -= this.HandleNavigationElementActivated;
                    this.navigation.PropertyChanged -= this.HandleNavigationPropertyChanged;
                }

                this.navigation = this.Adopt(this.navigation, value);
                if (this.navigation != null)
                {
                    this.navigation.NavigationElementActivated += this.HandleNavigationElementActivated;
                    this.navigation.PropertyChanged += this.HandleNavigationPropertyChanged;
                }

                this.ApplyAutoStates();
                this.RaisePropertyChanged("Navigation");
            }
        }

        public StatusAreaViewModel StatusArea
        {
            get { return this.statusArea; }
            set
            {
                if (this.statusArea == value)
                {
                    return;
                }

                this.RaisePropertyChanging("StatusArea");
                this.statusArea = this.Adopt(this.statusArea, value);
                this.ApplyAutoStates();
                this.RaisePropertyChanged("StatusArea");
            }
        }

        public ActionAreaViewModel ActionArea
        {
            get { return this.actionArea; }
            set
            {
                if (this.actionArea == value)
                {
                    return;
                }

                this.RaisePropertyChanging("ActionArea");
                if (this.actionArea != null)
                {
                    this.actionArea.StandardButtonActivated -= this.HandleStandardButtonActivated;
                }

                this.actionArea = this.Adopt(this.actionArea, value);
                if (this.actionArea != null)
                {
                    this.actionArea.StandardButtonActivated += this.HandleStandardButtonActivated;
                }

                this.RaisePropertyChanged("ActionArea");
            }
        }

        public IdentificationAreaViewModel IdentificationArea
        {
            get { return this.identificationArea; }
            set
            {
                if (this.identificationArea == value)
                {
                    return;
                }

                this.RaisePropertyChanging("IdentificationArea");
                this.identificationArea = this.Adopt(this.identificationArea, value);
                this.RaisePropertyChanged("IdentificationArea");
            }
        }

        /// <summary>Where the UI logs; a LogService writing errors to the trace output until set.</summary>
        public ILogService LogService
        {
            get { return this.logService; }
            set { this.SetProperty(ref this.logService, value, "LogService"); }
        }

        public OnlineHelpProvider HelpProvider { get; private set; }

        public bool PrivateDialogEnabled
        {
            get { return this.privateDialogEnabled; }
            set { this.SetProperty(ref this.privateDialogEnabled, value, "PrivateDialogEnabled"); }
        }

        public bool AutoNavigate
        {
            get { return this.autoNavigate; }
            set { this.SetProperty(ref this.autoNavigate, value, "AutoNavigate"); }
        }

        public bool AutoSetNavigationElementStates
        {
            get { return this.autoSetNavigationElementStates; }
            set
            {
                if (this.SetProperty(ref this.autoSetNavigationElementStates, value, "AutoSetNavigationElementStates"))
                {
                    this.ApplyAutoStates();
                }
            }
        }

        public bool AutoSetStatusAreaState
        {
            get { return this.autoSetStatusAreaState; }
            set
            {
                if (this.SetProperty(ref this.autoSetStatusAreaState, value, "AutoSetStatusAreaState"))
                {
                    this.ApplyAutoStates();
                }
            }
        }

        internal void RaiseActionControlClicked(ActionControlClickedEventArgs e)
        {
            var handler = this.ActionControlClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Releases the old area (if it is ours) and makes this the Parent of the new one.</summary>
        private T Adopt<T>(T oldArea, T newArea) where T : ViewModelElement
        {
            if (oldArea != null && oldArea.Parent == this)
            {
                oldArea.Parent = null;
            }

            if (newArea != null)
            {
                newArea.Parent = this;
            }

            return newArea;
        }

        private void ApplyAutoStates()
        {
            if (this.autoSetNavigationElementStates && this.navigation != null && this.applicationArea != null)
            {
                foreach (var element in this.navigation.AllElements())
                {
                    var view = this.applicationArea.FindApplicationView(element.ApplicationViewId);
                    if (view != null)
                    {
                        element.State = view.State;
                    }
                }
            }

            if (this.autoSetStatusAreaState && this.statusArea != null)
            {
                var pending = this.applicationArea != null
                    && this.applicationArea.ApplicationViews.Any(v => v.State == ParameterState.NotAppliedWithPendingAction);
                this.statusArea.ParameterState = pending
                    ? ParameterState.NotAppliedWithPendingAction
                    : ParameterState.NotAppliedWithoutPendingAction;
            }
        }

        private void HandleViewStatesChanged(object sender, EventArgs e)
        {
            this.ApplyAutoStates();
        }

        private void HandleNavigationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "RootElements")
            {
                this.ApplyAutoStates();
            }
        }

        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            if (this.autoNavigate && this.applicationArea != null && e.Element != null && e.Element.ApplicationViewId != null)
            {
                this.applicationArea.CurrentViewId = e.Element.ApplicationViewId;
            }
        }

        private void HandleStandardButtonActivated(object sender, StandardButtonActivatedEventArgs e)
        {
            if (e.Id == StandardActionButtonId.Help)
            {
                var view = this.applicationArea == null ? null : this.applicationArea.CurrentView;
                this.HelpProvider.RequestHelp(view == null ? null : view.HelpContextId);
            }
        }
    }
}
