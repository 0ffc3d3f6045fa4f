// Stand-in for the driver's core interface library (PTKDTMInterfacesLib): the dialogs a driver
// shows for its user interface. Only the members the UI calls are declared.
namespace PTKDTMInterfacesLib
{
    public interface IDTMCoreFunctionAccess
    {
        void ShowDialog(int messageType, string title, string message);

        /// <summary>result: 6 yes, 7 no, 2 cancel.</summary>
        void ShowConfirmationDialog(int messageType, string title, string message, int buttons, int defaultButton, out int result);
    }
}
