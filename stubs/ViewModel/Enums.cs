// Stand-in for the view-model library MmSoftware.DtmManager.DtmUi.ViewModel: the enumerations
// the UI names (status area states, standard buttons, layout managers).
namespace MmSoftware.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Connection state shown in the status area. The UI sets Online/Offline/... and tests
    /// Connected/NotConnected, so those are the same values: Connected == Online, and
    /// NotConnected == Disconnected == Offline (also the default value).
    /// </summary>
    public enum ConnectionState
    {
        Offline = 0,
        NotConnected = Offline,
        Disconnected = Offline,
        Online = 1,
        Connected = Online,
        GoingOnline = 2,
        GoingOffline = 3,
        Aborted = 4
    }

    /// <summary>
    /// State of the parameters of a view, a navigation element or the whole UI.
    /// </summary>
    public enum ParameterState
    {
        NotAppliedWithoutPendingAction = 0,
        NotAppliedWithPendingAction = 1,
        Applied = 2,
        Processed = 3
    }

    /// <summary>
    /// Where the shown data comes from.
    /// </summary>
    public enum DataSource
    {
        Offline = 0,
        Cache = 1,
        Device = 2,
        OnlineDevice = 3
    }

    public enum DeviceDiagnosisState
    {
        Idle = 0,
        DeviceDisconnected = 1,
        MonitoringActive = 2
    }

    public enum InstanceDataSetState
    {
        Unmodified = 0,
        Modified = 1
    }

    /// <summary>
    /// The buttons of the action area.
    /// </summary>
    public enum StandardActionButtonId
    {
        Ok = 0,
        Cancel = 1,
        Apply = 2,
        Revert = 3,
        Help = 4
    }

    /// <summary>
    /// How a generic view places its controls; the layout XML gives one of these names exactly
    /// (layoutManager="Column"), as GenericApplicationViewMapper parses it case-sensitively.
    /// </summary>
    public enum LayoutManager
    {
        /// <summary>Rows of controls: a control goes into its Column; NewRow starts a new row.</summary>
        Column = 0,

        /// <summary>Each control at its LocationX/LocationY.</summary>
        Absolute = 1,

        /// <summary>Controls one below the other in layout order.</summary>
        Flow = 2
    }
}
