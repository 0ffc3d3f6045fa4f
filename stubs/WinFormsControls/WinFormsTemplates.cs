// Stand-in for WinFormsControlTemplate<TViewModel, TControl> and
// WinFormsApplicationViewTemplate<TViewModel, TView> of MmSoftware.DtmManager.DtmUi.WinFormsControls:
// registered with the UiManager, each creates the Windows Forms control for a view model and
// attaches it.
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// What the UiManager needs of a template whatever its type arguments.
    /// </summary>
    internal interface IWinFormsTemplate
    {
        Control Create(ViewModelElement viewModel, UiManager uiManager);
    }

    /// <summary>
    /// A control that builds further controls through the UiManager (the application views); the
    /// template hands it the UiManager before attaching the view model.
    /// </summary>
    internal interface IUiManagerClient
    {
        UiManager UiManager { get; set; }
    }

    /// <summary>
    /// Builds a TControl for a TViewModel.
    /// </summary>
    public class WinFormsControlTemplate<TViewModel, TControl> : IWinFormsTemplate
        where TViewModel : ControlViewModel
        where TControl : Control, IDtmUiArea<TViewModel>, new()
    {
        Control IWinFormsTemplate.Create(ViewModelElement viewModel, UiManager uiManager)
        {
            return TemplateHelper.Create<TViewModel, TControl>(viewModel, uiManager);
        }
    }

    /// <summary>
    /// Builds a TView for a TViewModel.
    /// </summary>
    public class WinFormsApplicationViewTemplate<TViewModel, TView> : IWinFormsTemplate
        where TViewModel : ApplicationViewBaseViewModel
        where TView : Control, IDtmUiArea<TViewModel>, new()
    {
        Control IWinFormsTemplate.Create(ViewModelElement viewModel, UiManager uiManager)
        {
            return TemplateHelper.Create<TViewModel, TView>(viewModel, uiManager);
        }
    }

    internal static class TemplateHelper
    {
        public static Control Create<TViewModel, TControl>(ViewModelElement viewModel, UiManager uiManager)
            where TViewModel : ViewModelElement
            where TControl : Control, IDtmUiArea<TViewModel>, new()
        {
            var typed = viewModel as TViewModel;
            if (typed == null)
            {
                return null;
            }

            var control = new TControl();
            var client = control as IUiManagerClient;
            if (client != null)
            {
                client.UiManager = uiManager;
            }

            control.AttachViewModelElement(typed);
            return control;
        }
    }
}
