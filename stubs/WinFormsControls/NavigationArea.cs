// Stand-in for the navigation area control of MmSoftware.DtmManager.DtmUi.WinFormsControls
// (AdvancedApplicationArea.NavigationArea): a tree of the NavigationViewModel's elements; choosing
// one activates it, and the element made active elsewhere is selected. An element whose view has
// pending changes is marked with " *".
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class NavigationArea : UserControl, IDtmUiArea<NavigationViewModel>
    {
        private readonly TreeView _treeView;
        private bool _selecting;

        public NavigationArea()
        {
            Name = "NavigationArea";
            _treeView = new TreeView
            {
                Name = "_treeView",
                Dock = DockStyle.Fill,
                HideSelection = false,
                FullRowSelect = true
            };
            _treeView.AfterSelect += HandleAfterSelect;
            Controls.Add(_treeView);
        }

        [Browsable(false)]
        public NavigationViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(NavigationViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleNavigationPropertyChanged;
            UiThread.RunFor(this, vm => BuildTree());
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleNavigationPropertyChanged;
                ViewModelElement = null;
                UiThread.Run(this, ClearTree);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return (keyData == Keys.F1 && HelpKey.RequestHelp(this)) || base.ProcessCmdKey(ref msg, keyData);
        }

        private void HandleNavigationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var name = e.PropertyName;
            UiThread.RunFor(this, vm =>
            {
                if (string.IsNullOrEmpty(name) || name == "RootElements")
                {
                    BuildTree();
                }
                else if (name == "ActiveElement")
                {
                    SelectActiveElement();
                }
            });
        }

        private void HandleElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var element = sender as NavigationElementViewModel;
            var name = e.PropertyName;
            UiThread.Run(this, delegate
            {
                var node = FindNode(_treeView.Nodes, element);
                if (node == null)
                {
                    return;
                }

                if (string.IsNullOrEmpty(name) || name == "Label" || name == "State")
                {
                    node.Text = NodeText(element);
                }

                if (string.IsNullOrEmpty(name) || name == "ChildItems")
                {
                    UnhookNodes(node.Nodes);
                    node.Nodes.Clear();
                    AddNodes(node.Nodes, element.ChildItems);
                    node.Expand();
                }
            });
        }

        private void HandleAfterSelect(object sender, TreeViewEventArgs e)
        {
            if (_selecting || e.Node == null)
            {
                return;
            }

            var element = e.Node.Tag as NavigationElementViewModel;
            if (element != null)
            {
                element.Activate();
            }
        }

        private void BuildTree()
        {
            ClearTree();
            var vm = ViewModelElement;
            if (vm == null)
            {
                return;
            }

            _treeView.BeginUpdate();
            AddNodes(_treeView.Nodes, vm.RootElements);
            _treeView.ExpandAll();
            _treeView.EndUpdate();
            SelectActiveElement();
        }

        private void AddNodes(TreeNodeCollection nodes, System.Collections.Generic.IEnumerable<NavigationElementViewModel> elements)
        {
            foreach (var element in elements)
            {
                var node = new TreeNode(NodeText(element)) { Tag = element };
                element.PropertyChanged += HandleElementPropertyChanged;
                nodes.Add(node);
                AddNodes(node.Nodes, element.ChildItems);
            }
        }

        private void ClearTree()
        {
            UnhookNodes(_treeView.Nodes);
            _treeView.Nodes.Clear();
        }

        private void UnhookNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                var element = node.Tag as NavigationElementViewModel;
                if (element != null)
                {
                    element.PropertyChanged -= HandleElementPropertyChanged;
                }

                UnhookNodes(node.Nodes);
            }
        }

        private void SelectActiveElement()
        {
            var vm = ViewModelElement;
            var node = vm == null || vm.ActiveElement == null ? null : FindNode(_treeView.Nodes, vm.ActiveElement);
            if (ReferenceEquals(_treeView.SelectedNode, node))
            {
                return;
            }

            _selecting = true;
            try
            {
                _treeView.SelectedNode = node;
            }
            finally
            {
                _selecting = false;
            }
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, NavigationElementViewModel element)
        {
            foreach (TreeNode node in nodes)
            {
                if (ReferenceEquals(node.Tag, element))
                {
                    return node;
                }

                var found = FindNode(node.Nodes, element);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private static string NodeText(NavigationElementViewModel element)
        {
            var text = element.Label ?? string.Empty;
            return element.State == ParameterState.NotAppliedWithPendingAction ? text + " *" : text;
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
