// Stand-in for the application area control of MmSoftware.DtmManager.DtmUi.WinFormsControls
// (AdvancedApplicationArea.ApplicationArea): shows the view whose id is the view model's
// CurrentViewId. A view's control is built when its view model first becomes current, through
// the UiManager of the control that owns this area (found by walking up the Parent chain), once
// per view model, and is kept (hidden while another view is shown). The view is added directly
// to this control's Controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class ApplicationArea : UserControl, IDtmUiArea<ApplicationAreaViewModel>
    {
        private readonly Dictionary<ApplicationViewBaseViewModel, Control> _views = new Dictionary<ApplicationViewBaseViewModel, Control>();
        private UiManager _uiManager;
        private bool _pending;
        private bool _retryPosted;

        public ApplicationArea()
        {
            Name = "ApplicationArea";
        }

        [Browsable(false)]
        public ApplicationAreaViewModel ViewModelElement { get; private set; }

        /// <summary>The control of the view shown, or null.</summary>
        [Browsable(false)]
        public Control CurrentViewControl { get; private set; }

        public void AttachViewModelElement(ApplicationAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            UiThread.Run(this, ShowCurrentView);
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ViewModelElement = null;
                _pending = false;
                UiThread.Run(this, delegate { RemoveViews(_views.Keys.ToList()); });
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RetryPending();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            RetryPending();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return (keyData == Keys.F1 && HelpKey.RequestHelp(this)) || base.ProcessCmdKey(ref msg, keyData);
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var name = e.PropertyName;
            UiThread.RunFor(this, vm =>
            {
                if (string.IsNullOrEmpty(name) || name == "ApplicationViews")
                {
                    // Views that left the area are dropped; the others keep their built control.
                    RemoveViews(_views.Keys.Where(v => !vm.ApplicationViews.Contains(v)).ToList());
                    ShowCurrentView();
                }
                else if (name == "CurrentViewId")
                {
                    ShowCurrentView();
                }
            });
        }

        private void ShowCurrentView()
        {
            var vm = ViewModelElement;
            if (vm == null)
            {
                return;
            }

            var current = vm.CurrentView;
            var top = TopLevelView(vm, current);
            Control control = null;
            if (top != null && !_views.TryGetValue(top, out control))
            {
                control = BuildView(top);
                if (control == null)
                {
                    // No UiManager or template yet (templates are registered after the areas are
                    // attached): retried when a template arrives or the handle is created.
                    _pending = true;
                    return;
                }
            }

            _pending = false;
            SuspendLayout();
            foreach (var other in _views.Values)
            {
                if (!ReferenceEquals(other, control))
                {
                    other.Visible = false;
                }
            }

            if (control != null)
            {
                control.Visible = true;
                control.BringToFront();
                var tabbed = control as GenericTabbedApplicationView;
                if (tabbed != null && !ReferenceEquals(current, top))
                {
                    tabbed.SelectView(current);
                }
            }

            CurrentViewControl = control;
            ResumeLayout(true);
        }

        private Control BuildView(ApplicationViewBaseViewModel view)
        {
            var manager = FindUiManager();
            if (manager == null || !manager.HasTemplateFor(view))
            {
                return null;
            }

            var control = manager.CreateApplicationView(view);
            if (control == null)
            {
                return null;
            }

            control.Dock = DockStyle.Fill;
            control.Visible = false;
            Controls.Add(control);
            _views[view] = control;
            return control;
        }

        /// <summary>
        /// The view of the area that holds the current view (itself, or the tabbed view it is in).
        /// </summary>
        private static ApplicationViewBaseViewModel TopLevelView(ApplicationAreaViewModel area, ApplicationViewBaseViewModel view)
        {
            ViewModelElement element = view;
            while (element != null)
            {
                var candidate = element as ApplicationViewBaseViewModel;
                if (candidate != null && area.ApplicationViews.Contains(candidate))
                {
                    return candidate;
                }

                element = element.Parent;
            }

            return view;
        }

        private UiManager FindUiManager()
        {
            var manager = UiManager.FindFor(this);
            if (!ReferenceEquals(manager, _uiManager))
            {
                if (_uiManager != null)
                {
                    _uiManager.TemplateRegistered -= HandleTemplateRegistered;
                }

                _uiManager = manager;
                if (_uiManager != null)
                {
                    _uiManager.TemplateRegistered += HandleTemplateRegistered;
                    _uiManager.SetApplicationArea(this);
                }
            }

            return manager;
        }

        private void HandleTemplateRegistered(object sender, EventArgs e)
        {
            // The owner registers its templates one after the other; the view is built once all of
            // them are in, i.e. when the message loop runs again.
            if (!_pending || _retryPosted || !IsHandleCreated)
            {
                return;
            }

            _retryPosted = true;
            BeginInvoke((MethodInvoker)delegate
            {
                _retryPosted = false;
                RetryPending();
            });
        }

        private void RetryPending()
        {
            if (_pending && ViewModelElement != null)
            {
                ShowCurrentView();
            }
            else if (_uiManager == null)
            {
                FindUiManager();
            }
        }

        private void RemoveViews(IList<ApplicationViewBaseViewModel> views)
        {
            foreach (var view in views)
            {
                Control control;
                if (!_views.TryGetValue(view, out control))
                {
                    continue;
                }

                _views.Remove(view);
                var area = control as IDtmUiArea;
                if (area != null)
                {
                    area.ReleaseViewModelElement();
                }

                if (ReferenceEquals(CurrentViewControl, control))
                {
                    CurrentViewControl = null;
                }

                Controls.Remove(control);
                control.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseViewModelElement();
                if (_uiManager != null)
                {
                    _uiManager.TemplateRegistered -= HandleTemplateRegistered;
                    _uiManager = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
