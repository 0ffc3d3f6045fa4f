// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: the application views
// (a view holding controls, a tabbed view holding views) and their parameter State.
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// A view of the application area. State is NotAppliedWithPendingAction while any control in
    /// it is Modified, else NotAppliedWithoutPendingAction.
    /// </summary>
    public abstract class ApplicationViewBaseViewModel : ViewModelElement
    {
        private string applicationViewId;
        private string label;
        private string helpContextId;
        private ParameterState state = ParameterState.NotAppliedWithoutPendingAction;

        /// <summary>
        /// Raised when the State of this view or of any view inside it may have changed.
        /// </summary>
        internal event EventHandler StatesChanged;

        public string ApplicationViewId
        {
            get { return this.applicationViewId; }
            set { this.SetProperty(ref this.applicationViewId, value, "ApplicationViewId"); }
        }

        public string Label
        {
            get { return this.label; }
            set { this.SetProperty(ref this.label, value, "Label"); }
        }

        /// <summary>The help topic of this view, given to the help provider on a help request.</summary>
        public string HelpContextId
        {
            get { return this.helpContextId; }
            set { this.SetProperty(ref this.helpContextId, value, "HelpContextId"); }
        }

        public ParameterState State
        {
            get { return this.state; }
            protected set { this.SetProperty(ref this.state, value, "State"); }
        }

        /// <summary>The controls with this tag in this view and the views inside it; empty when none.</summary>
        public abstract ControlViewModel[] FindControlsByTag(string tag);

        /// <summary>This view and the views inside it, outermost first.</summary>
        internal virtual IEnumerable<ApplicationViewBaseViewModel> SelfAndDescendants()
        {
            yield return this;
        }

        protected void RaiseStatesChanged()
        {
            var handler = this.StatesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A view holding controls. It is the Parent of its controls.
    /// </summary>
    public class ApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private ReadOnlyCollection<ControlViewModel> controls = new ReadOnlyCollection<ControlViewModel>(new ControlViewModel[0]);

        public ReadOnlyCollection<ControlViewModel> Controls
        {
            get { return this.controls; }
        }

        /// <summary>Replaces the controls (null gives none), keeping their order.</summary>
        public void SetControls(IEnumerable<ControlViewModel> newControls)
        {
            var list = newControls == null ? new List<ControlViewModel>() : newControls.Where(c => c != null).ToList();
            foreach (var control in this.controls)
            {
                control.PropertyChanged -= this.HandleControlPropertyChanged;
                if (control.Parent == this)
                {
                    control.Parent = null;
                }
            }

            foreach (var control in list)
            {
                control.Parent = this;
                control.PropertyChanged += this.HandleControlPropertyChanged;
            }

            this.SetProperty(ref this.controls, new ReadOnlyCollection<ControlViewModel>(list), "Controls");
            this.UpdateState();
            this.RaiseStatesChanged();
        }

        public override ControlViewModel[] FindControlsByTag(string tag)
        {
            return this.controls.Where(c => c.Tag == tag).ToArray();
        }

        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "Modified")
            {
                if (this.UpdateState())
                {
                    this.RaiseStatesChanged();
                }
            }
        }

        private bool UpdateState()
        {
            var newState = this.controls.Any(c => c.Modified)
                ? ParameterState.NotAppliedWithPendingAction
                : ParameterState.NotAppliedWithoutPendingAction;
            if (newState == this.State)
            {
                return false;
            }

            this.State = newState;
            return true;
        }
    }

    /// <summary>
    /// A view holding views shown as tabs. It is the Parent of its views; its State is
    /// NotAppliedWithPendingAction while any of them is.
    /// </summary>
    public class TabbedApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private ReadOnlyCollection<ApplicationViewBaseViewModel> applicationViews = new ReadOnlyCollection<ApplicationViewBaseViewModel>(new ApplicationViewBaseViewModel[0]);

        public ReadOnlyCollection<ApplicationViewBaseViewModel> ApplicationViews
        {
            get { return this.applicationViews; }
        }

        /// <summary>Replaces the views (null gives none), keeping their order.</summary>
        public void SetApplicationViews(IEnumerable<ApplicationViewBaseViewModel> newViews)
        {
            var list = newViews == null ? new List<ApplicationViewBaseViewModel>() : newViews.Where(v => v != null).ToList();
            foreach (var view in this.applicationViews)
            {
                view.StatesChanged -= this.HandleChildStatesChanged;
                if (view.Parent == this)
                {
                    view.Parent = null;
                }
            }

            foreach (var view in list)
            {
                view.Parent = this;
                view.StatesChanged += this.HandleChildStatesChanged;
            }

            this.SetProperty(ref this.applicationViews, new ReadOnlyCollection<ApplicationViewBaseViewModel>(list), "ApplicationViews");
            this.UpdateState();
            this.RaiseStatesChanged();
        }

        public override ControlViewModel[] FindControlsByTag(string tag)
        {
            return this.applicationViews.SelectMany(v => v.FindControlsByTag(tag)).ToArray();
        }

        internal override IEnumerable<ApplicationViewBaseViewModel> SelfAndDescendants()
        {
            yield return this;
            foreach (var view in this.applicationViews)
            {
                foreach (var inner in view.SelfAndDescendants())
                {
                    yield return inner;
                }
            }
        }

        private void HandleChildStatesChanged(object sender, EventArgs e)
        {
            this.UpdateState();
            this.RaiseStatesChanged();
        }

        private void UpdateState()
        {
            this.State = this.applicationViews.Any(v => v.State == ParameterState.NotAppliedWithPendingAction)
                ? ParameterState.NotAppliedWithPendingAction
                : ParameterState.NotAppliedWithoutPendingAction;
        }
    }

    /// <summary>
    /// The view the layout XML calls GenericView.
    /// </summary>
    public class GenericApplicationViewViewModel : ApplicationViewViewModel
    {
        private bool autoSizeLabels;
        private LayoutManager layoutManager;
        private bool verticalDivider;

        /// <summary>Labels take the width of the longest label.</summary>
        public bool AutoSizeLabels
        {
            get { return this.autoSizeLabels; }
            set { this.SetProperty(ref this.autoSizeLabels, value, "AutoSizeLabels"); }
        }

        public LayoutManager LayoutManager
        {
            get { return this.layoutManager; }
            set { this.SetProperty(ref this.layoutManager, value, "LayoutManager"); }
        }

        /// <summary>A line is drawn between the columns.</summary>
        public bool VerticalDivider
        {
            get { return this.verticalDivider; }
            set { this.SetProperty(ref this.verticalDivider, value, "VerticalDivider"); }
        }
    }

    /// <summary>
    /// The view the layout XML calls TabbedContainer.
    /// </summary>
    public class GenericTabbedApplicationViewViewModel : TabbedApplicationViewViewModel
    {
    }
}
