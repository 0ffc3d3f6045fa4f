// Stand-in for the thread marshalling of MmSoftware.DtmManager.DtmUi.WinFormsControls: view-model
// changes may arrive on a pool thread (the monitoring timer), so control updates are moved to the
// thread that owns the window handle.
using System;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    internal static class UiThread
    {
        /// <summary>
        /// Runs the action on the thread owning the nearest created window handle of the control
        /// or its parents. Without any handle the action runs at once on the calling thread.
        /// </summary>
        public static void Run(Control control, Action action)
        {
            if (control == null || control.IsDisposed || control.Disposing)
            {
                return;
            }

            Control handleOwner = control;
            while (handleOwner != null && !handleOwner.IsHandleCreated)
            {
                handleOwner = handleOwner.Parent;
            }

            if (handleOwner != null && handleOwner.InvokeRequired)
            {
                try
                {
                    handleOwner.BeginInvoke((MethodInvoker)delegate
                    {
                        if (!control.IsDisposed)
                        {
                            action();
                        }
                    });
                }
                catch (InvalidOperationException)
                {
                    // The handle went away between the test and the call: nothing left to update.
                }
                return;
            }

            action();
        }

        /// <summary>
        /// Runs the action as Run does, with the element the area shows now, unless by then the
        /// area shows another one.
        /// </summary>
        public static void RunFor<T>(IDtmUiArea<T> area, Action<T> action) where T : ViewModelElement
        {
            var vm = area.ViewModelElement;
            Run(area as Control, delegate
            {
                if (ReferenceEquals(vm, area.ViewModelElement))
                {
                    action(vm);
                }
            });
        }
    }
}
