// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: the base of every
// view model element (change events before and after a property changes, and the Parent link
// that the containers set when they take an element).
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Carries the name of the property that is about to change.
    /// </summary>
    public class ViewModelElementPropertyChangingEventArgs : EventArgs
    {
        public ViewModelElementPropertyChangingEventArgs(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }

    /// <summary>
    /// Base of all view model elements. PropertyChanging is raised before and PropertyChanged after
    /// a property takes a new value; nothing is raised when the value stays the same.
    /// </summary>
    public abstract class ViewModelElement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ViewModelElementPropertyChangingEventArgs> PropertyChanging;

        /// <summary>
        /// The element that holds this one (a view for a control, the application area for a view,
        /// the DtmUiViewModel for an area). Set by the container when it takes the element.
        /// </summary>
        public ViewModelElement Parent { get; set; }

        /// <summary>
        /// Raises PropertyChanging, stores the value and raises PropertyChanged; returns false and
        /// does nothing when the value equals the current one.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            this.RaisePropertyChanging(propertyName);
            field = value;
            this.RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanging(string propertyName)
        {
            var handler = this.PropertyChanging;
            if (handler != null)
            {
                handler(this, new ViewModelElementPropertyChangingEventArgs(propertyName));
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged handler by handler while stillCurrent answers true. A handler
        /// that sets the property again has already told every handler of the newer value, so the
        /// handlers after it are not told of the older one: each handler hears of each value once.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName, Func<bool> stillCurrent)
        {
            var handler = this.PropertyChanged;
            if (handler == null)
            {
                return;
            }

            var args = new PropertyChangedEventArgs(propertyName);
            foreach (PropertyChangedEventHandler single in handler.GetInvocationList())
            {
                if (!stillCurrent())
                {
                    return;
                }

                single(this, args);
            }
        }

        /// <summary>
        /// Walks up the Parent chain and returns the first element of the given type, or null.
        /// </summary>
        protected TElement FindAncestor<TElement>() where TElement : ViewModelElement
        {
            var element = this.Parent;
            while (element != null)
            {
                var match = element as TElement;
                if (match != null)
                {
                    return match;
                }

                element = element.Parent;
            }

            return null;
        }
    }
}
