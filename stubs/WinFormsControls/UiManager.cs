// Stand-in for UiManager of MmSoftware.DtmManager.DtmUi.WinFormsControls: holds the control and
// application view templates of one UI (its owner control), builds the Windows Forms control for
// a view model through them, and turns F1 inside the owner into a help request for the view shown.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class UiManager : IDisposable
    {
        // The UiManager of each owner control, so areas inside the owner can find theirs by
        // walking up their Parent chain.
        private static readonly Dictionary<Control, UiManager> Managers = new Dictionary<Control, UiManager>();

        private readonly Dictionary<Type, IWinFormsTemplate> _controlTemplates = new Dictionary<Type, IWinFormsTemplate>();
        private readonly Dictionary<Type, IWinFormsTemplate> _viewTemplates = new Dictionary<Type, IWinFormsTemplate>();
        private readonly List<IDtmUiArea> _createdControls = new List<IDtmUiArea>();
        private ApplicationArea _applicationArea;
        private bool _disposed;

        public UiManager(Control owner, OnlineHelpProvider helpProvider, ILogService logService, string folder)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            Owner = owner;
            HelpProvider = helpProvider;
            LogService = logService;
            Folder = folder;

            lock (Managers)
            {
                Managers[owner] = this;
            }

            owner.HelpRequested += HandleOwnerHelpRequested;
        }

        /// <summary>Raised after a template was registered (the application area may be waiting for one).</summary>
        internal event EventHandler TemplateRegistered;

        internal Control Owner { get; private set; }

        internal OnlineHelpProvider HelpProvider { get; private set; }

        internal ILogService LogService { get; private set; }

        /// <summary>The folder relative resources (e.g. image paths) are taken from.</summary>
        internal string Folder { get; private set; }

        /// <summary>
        /// Uses this template to build the control of every TViewModel (and of a derived view model
        /// that has no template of its own).
        /// </summary>
        public void RegisterControlTemplate<TViewModel, TControl>(WinFormsControlTemplate<TViewModel, TControl> template)
            where TViewModel : ControlViewModel
            where TControl : Control, IDtmUiArea<TViewModel>, new()
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }

            _controlTemplates[typeof(TViewModel)] = template;
            OnTemplateRegistered();
        }

        /// <summary>
        /// Uses this template to build the view of every TViewModel (and of a derived view model that
        /// has no template of its own).
        /// </summary>
        public void RegisterApplicationViewTemplate<TViewModel, TView>(WinFormsApplicationViewTemplate<TViewModel, TView> template)
            where TViewModel : ApplicationViewBaseViewModel
            where TView : Control, IDtmUiArea<TViewModel>, new()
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }

            _viewTemplates[typeof(TViewModel)] = template;
            OnTemplateRegistered();
        }

        /// <summary>
        /// The UiManager created for the control or the nearest of its parents; null when none.
        /// </summary>
        internal static UiManager FindFor(Control control)
        {
            lock (Managers)
            {
                for (var current = control; current != null; current = current.Parent)
                {
                    UiManager manager;
                    if (Managers.TryGetValue(current, out manager))
                    {
                        return manager;
                    }
                }
            }

            return null;
        }

        internal bool HasTemplateFor(ViewModelElement viewModel)
        {
            return viewModel != null && (FindTemplate(_viewTemplates, viewModel.GetType()) != null
                || FindTemplate(_controlTemplates, viewModel.GetType()) != null);
        }

        /// <summary>
        /// Builds and attaches the control of a control view model; null when no template fits.
        /// </summary>
        internal Control CreateControl(ControlViewModel viewModel)
        {
            return Create(_controlTemplates, viewModel);
        }

        /// <summary>
        /// Builds and attaches the view of an application view model; null when no template fits.
        /// </summary>
        internal Control CreateApplicationView(ApplicationViewBaseViewModel viewModel)
        {
            return Create(_viewTemplates, viewModel);
        }

        /// <summary>The application area of this UI; F1 asks for the help of its current view.</summary>
        internal void SetApplicationArea(ApplicationArea applicationArea)
        {
            _applicationArea = applicationArea;
        }

        internal void Log(LogLevel level, string source, string message)
        {
            if (LogService != null)
            {
                LogService.LogMessage(level, source, message);
            }
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            Owner.HelpRequested -= HandleOwnerHelpRequested;
            lock (Managers)
            {
                UiManager registered;
                if (Managers.TryGetValue(Owner, out registered) && registered == this)
                {
                    Managers.Remove(Owner);
                }
            }

            // Controls built here stop following their view models, so late changes reach no
            // released control.
            foreach (var control in _createdControls.ToArray())
            {
                control.ReleaseViewModelElement();
            }

            _createdControls.Clear();
            _controlTemplates.Clear();
            _viewTemplates.Clear();
            _applicationArea = null;
            TemplateRegistered = null;
        }

        private Control Create(Dictionary<Type, IWinFormsTemplate> templates, ViewModelElement viewModel)
        {
            if (viewModel == null || _disposed)
            {
                return null;
            }

            var template = FindTemplate(templates, viewModel.GetType());
            if (template == null)
            {
                Log(LogLevel.Warning, "UiManager.Create", "No template registered for " + viewModel.GetType().FullName);
                return null;
            }

            var control = template.Create(viewModel, this);
            var area = control as IDtmUiArea;
            if (area != null)
            {
                _createdControls.Add(area);
                control.Disposed += delegate { _createdControls.Remove(area); };
            }

            return control;
        }

        private static IWinFormsTemplate FindTemplate(Dictionary<Type, IWinFormsTemplate> templates, Type viewModelType)
        {
            for (var type = viewModelType; type != null; type = type.BaseType)
            {
                IWinFormsTemplate template;
                if (templates.TryGetValue(type, out template))
                {
                    return template;
                }
            }

            return null;
        }

        private void OnTemplateRegistered()
        {
            var handler = TemplateRegistered;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void HandleOwnerHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (HelpProvider == null)
            {
                return;
            }

            HelpProvider.RequestHelp(CurrentHelpContextId());
            hlpevent.Handled = true;
        }

        /// <summary>The HelpContextId of the view shown in the application area; null when none.</summary>
        internal string CurrentHelpContextId()
        {
            var areaViewModel = _applicationArea == null ? null : _applicationArea.ViewModelElement;
            var view = areaViewModel == null ? null : areaViewModel.CurrentView;
            return view == null ? null : view.HelpContextId;
        }
    }
}
