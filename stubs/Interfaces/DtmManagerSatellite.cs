// Stand-in for the driver manager's interop assembly (Interop.dtmMANAGERSatellite_01): the
// services a driver offers to its user interface. Only the members the UI calls are declared.
namespace Interop.dtmMANAGERSatellite_01
{
    /// <summary>The driver's base services: item access, texts, registration and closing.</summary>
    public interface IDTMBaseServices
    {
        object GetItem(string itemKey);

        void SetItem(string itemKey, object value);

        string GetDTMInfo();

        string GetNLSString(string textId);

        /// <summary>Returns true when the driver's data set is locked.</summary>
        bool RegisterActiveXControl(string progId, string invokeId, object control, bool online);

        void UnregisterActiveXControl(string invokeId, bool online);

        void CloseRequest(string invokeId);
    }

    /// <summary>A driver's private registration of its user interface controls.</summary>
    public interface IPrivateActiveXRegistration
    {
        void UnregisterActiveXControl(string invokeId, bool online);
    }

    /// <summary>A driver's private channel for texts.</summary>
    public interface IPrivateActiveXCommunication
    {
        string GetNLSString(string textId);
    }

    /// <summary>Implemented by the UI: the driver reports changes through it.</summary>
    public interface IUpdateUI
    {
        void UpdateUI(int reason, object details);
    }
}
