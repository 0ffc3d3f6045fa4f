// Stand-in for GenericTabbedApplicationView of MmSoftware.DtmManager.DtmUi.WinFormsControls: the
// view of a GenericTabbedApplicationViewViewModel, a tab per child view, each child view built
// through the UiManager's view templates.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class GenericTabbedApplicationView : UserControl, IDtmUiArea<GenericTabbedApplicationViewViewModel>, IUiManagerClient
    {
        private readonly TabControl _tabControl;
        private readonly List<ApplicationViewBaseViewModel> _tabViewModels = new List<ApplicationViewBaseViewModel>();
        private UiManager _uiManager;

        public GenericTabbedApplicationView()
        {
            Name = "GenericTabbedApplicationView";
            _tabControl = new TabControl { Name = "_tabControl", Dock = DockStyle.Fill };
            Controls.Add(_tabControl);
        }

        [Browsable(false)]
        public GenericTabbedApplicationViewViewModel ViewModelElement { get; private set; }

        UiManager IUiManagerClient.UiManager
        {
            get { return _uiManager; }
            set { _uiManager = value; }
        }

        public void AttachViewModelElement(GenericTabbedApplicationViewViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            BuildTabs();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                RemoveTabs();
                ViewModelElement = null;
            }
        }

        /// <summary>
        /// Brings the tab holding this view (directly or in a nested tabbed view) to the front.
        /// </summary>
        internal bool SelectView(ApplicationViewBaseViewModel view)
        {
            for (var i = 0; i < _tabViewModels.Count; i++)
            {
                var page = _tabControl.TabPages[i];
                var nested = page.Controls.Count > 0 ? page.Controls[0] as GenericTabbedApplicationView : null;
                if (ReferenceEquals(_tabViewModels[i], view) || (nested != null && nested.SelectView(view)))
                {
                    _tabControl.SelectedIndex = i;
                    return true;
                }
            }

            return false;
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var name = e.PropertyName;
            UiThread.RunFor(this, vm =>
            {
                if (string.IsNullOrEmpty(name) || name == "ApplicationViews")
                {
                    BuildTabs();
                }
            });
        }

        private void HandleTabViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var view = sender as ApplicationViewBaseViewModel;
            if (e.PropertyName != "Label" || view == null)
            {
                return;
            }

            UiThread.Run(this, delegate
            {
                var index = _tabViewModels.IndexOf(view);
                if (index >= 0)
                {
                    _tabControl.TabPages[index].Text = TabText(view);
                }
            });
        }

        private void BuildTabs()
        {
            RemoveTabs();
            var vm = ViewModelElement;
            var manager = _uiManager ?? UiManager.FindFor(this);
            if (vm == null || manager == null)
            {
                return;
            }

            _tabControl.SuspendLayout();
            foreach (var childViewModel in vm.ApplicationViews)
            {
                var page = new TabPage(TabText(childViewModel)) { UseVisualStyleBackColor = true };
                var view = manager.CreateApplicationView(childViewModel);
                if (view != null)
                {
                    view.Dock = DockStyle.Fill;
                    page.Controls.Add(view);
                }

                childViewModel.PropertyChanged += HandleTabViewModelPropertyChanged;
                _tabViewModels.Add(childViewModel);
                _tabControl.TabPages.Add(page);
            }

            _tabControl.ResumeLayout(true);
        }

        private void RemoveTabs()
        {
            foreach (var childViewModel in _tabViewModels)
            {
                childViewModel.PropertyChanged -= HandleTabViewModelPropertyChanged;
            }

            _tabViewModels.Clear();
            foreach (TabPage page in _tabControl.TabPages)
            {
                foreach (Control view in page.Controls)
                {
                    var area = view as IDtmUiArea;
                    if (area != null)
                    {
                        area.ReleaseViewModelElement();
                    }
                }
            }

            var pages = new TabPage[_tabControl.TabPages.Count];
            for (var i = 0; i < pages.Length; i++)
            {
                pages[i] = _tabControl.TabPages[i];
            }

            _tabControl.TabPages.Clear();
            foreach (var page in pages)
            {
                page.Dispose();
            }
        }

        private static string TabText(ApplicationViewBaseViewModel view)
        {
            return view.Label ?? view.ApplicationViewId ?? string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseViewModelElement();
            }

            base.Dispose(disposing);
        }
    }
}
