// Stand-in for the dialog enums of the common UI helpers (PTKGenericCommonUI.Helpers). Their
// values go to the driver's IDTMCoreFunctionAccess dialogs as integers.
namespace PTKGenericCommonUI.Helpers
{
    public enum PrivateDialogMessageType
    {
        Information = 0,
        TDialogTypeI = 0,
    }

    /// <summary>Values as System.Windows.Forms.MessageBoxButtons.</summary>
    public enum PrivateDialogMessageButtons
    {
        TDialogBtnYesNoCancel = 3,
    }

    /// <summary>The zero-based index of the default button.</summary>
    public enum PrivateDialogMessageDefault
    {
        TDialogDefBtn3 = 2,
    }
}
