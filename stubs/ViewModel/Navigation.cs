// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: the navigation area
// (a tree of elements, each naming the application view it shows).
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    public class NavigationElementActivatedEventArgs : EventArgs
    {
        public NavigationElementActivatedEventArgs(NavigationElementViewModel element)
        {
            this.Element = element;
        }

        public NavigationElementViewModel Element { get; private set; }

        public string ApplicationViewId
        {
            get { return this.Element == null ? null : this.Element.ApplicationViewId; }
        }
    }

    /// <summary>
    /// The navigation tree. It is the Parent of its root elements; Activate() on any element of the
    /// tree makes it the ActiveElement and raises NavigationElementActivated.
    /// </summary>
    public class NavigationViewModel : ViewModelElement
    {
        private ReadOnlyCollection<NavigationElementViewModel> rootElements = new ReadOnlyCollection<NavigationElementViewModel>(new NavigationElementViewModel[0]);
        private NavigationElementViewModel activeElement;

        public event EventHandler<NavigationElementActivatedEventArgs> NavigationElementActivated;

        public ReadOnlyCollection<NavigationElementViewModel> RootElements
        {
            get { return this.rootElements; }
        }

        /// <summary>The element activated last, or null.</summary>
        public NavigationElementViewModel ActiveElement
        {
            get { return this.activeElement; }
            private set { this.SetProperty(ref this.activeElement, value, "ActiveElement"); }
        }

        /// <summary>Replaces the root elements; null gives an empty tree.</summary>
        public void SetRootElements(IEnumerable<NavigationElementViewModel> elements)
        {
            var list = elements == null ? new List<NavigationElementViewModel>() : elements.Where(e => e != null).ToList();
            foreach (var element in this.rootElements)
            {
                if (element.Parent == this)
                {
                    element.Parent = null;
                }
            }

            foreach (var element in list)
            {
                element.Parent = this;
            }

            this.SetProperty(ref this.rootElements, new ReadOnlyCollection<NavigationElementViewModel>(list), "RootElements");
            if (this.activeElement != null && !this.AllElements().Contains(this.activeElement))
            {
                this.ActiveElement = null;
            }
        }

        /// <summary>Every element of the tree, parents before their children.</summary>
        public IEnumerable<NavigationElementViewModel> AllElements()
        {
            return this.rootElements.SelectMany(e => e.SelfAndDescendants());
        }

        internal void OnElementActivated(NavigationElementViewModel element)
        {
            this.ActiveElement = element;
            var handler = this.NavigationElementActivated;
            if (handler != null)
            {
                handler(this, new NavigationElementActivatedEventArgs(element));
            }
        }
    }

    /// <summary>
    /// An entry of the navigation tree. It is the Parent of its child items.
    /// </summary>
    public class NavigationElementViewModel : ViewModelElement
    {
        private string label;
        private string applicationViewId;
        private ParameterState state = ParameterState.NotAppliedWithoutPendingAction;
        private ReadOnlyCollection<NavigationElementViewModel> childItems = new ReadOnlyCollection<NavigationElementViewModel>(new NavigationElementViewModel[0]);

        public string Label
        {
            get { return this.label; }
            set { this.SetProperty(ref this.label, value, "Label"); }
        }

        /// <summary>The view shown when this element is activated.</summary>
        public string ApplicationViewId
        {
            get { return this.applicationViewId; }
            set { this.SetProperty(ref this.applicationViewId, value, "ApplicationViewId"); }
        }

        /// <summary>With AutoSetNavigationElementStates: the State of the element's view.</summary>
        public ParameterState State
        {
            get { return this.state; }
            set { this.SetProperty(ref this.state, value, "State"); }
        }

        public ReadOnlyCollection<NavigationElementViewModel> ChildItems
        {
            get { return this.childItems; }
        }

        /// <summary>Replaces the child items (null gives none), keeping their order.</summary>
        public void SetChildItems(IEnumerable<NavigationElementViewModel> items)
        {
            var list = items == null ? new List<NavigationElementViewModel>() : items.Where(e => e != null).ToList();
            foreach (var item in this.childItems)
            {
                if (item.Parent == this)
                {
                    item.Parent = null;
                }
            }

            foreach (var item in list)
            {
                item.Parent = this;
            }

            this.SetProperty(ref this.childItems, new ReadOnlyCollection<NavigationElementViewModel>(list), "ChildItems");
        }

        /// <summary>
        /// Makes this the active element of its navigation tree, which raises
        /// NavigationElementActivated; does nothing outside a tree.
        /// </summary>
        public void Activate()
        {
            var navigation = this.FindAncestor<NavigationViewModel>();
            if (navigation != null)
            {
                navigation.OnElementActivated(this);
            }
        }

        public override string ToString()
        {
            return this.label ?? string.Empty;
        }

        internal IEnumerable<NavigationElementViewModel> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in this.childItems)
            {
                foreach (var inner in child.SelfAndDescendants())
                {
                    yield return inner;
                }
            }
        }
    }
}
