using System;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using ObriVan.Constants;
using ObriVan.DtmIntegration;
using ObriVan.DtmIntegration.Mapping;
using Interop.dtmMANAGERSatellite_01;
using System.Text;
using System.Xml;
using System.Diagnostics;
using PTKDTMInterfacesLib;
using ObriVan.FdtActiveX;
using PTKGenericCommonUI.Helpers;

namespace ObriVan 
{
  /// <summary>
  /// Connects this user interface to the DTM through item keys and UpdateUi reasons.
  /// </summary>
  public class MyDtmController : DtmController 
  {
    #region Variable Definition

    /// <summary>Item key constant for uploading monitoring data from DTM.</summary>
    protected const string ITEMKEY_UPLOAD_MONITOR_DATA = "UploadMonitorData";

    /// <summary>Item key constant for monitoring widgets from DTM.</summary>
    protected const string ITEMKEY_MONITORING_WIDGETS = "MonitroingWidgets";

    /// <summary>Item key constant for monitoring from DTM.</summary>
    protected const string ITEMKEY_MONITORING = "Monitroing";

    /// <summary>Item key constant for disconnecting requests from DTM.</summary>
    protected const string ITEMKEY_DISCONNECTION_REQUEST_FROM_BUSINESS = "DisconnectionFromBusiness";

    /// <summary>Item key constant for Item Manager GetUnityKey.</summary>
    protected const string ITEM_KEY_IS_UNITY = "IsRunningInsideUnity";

    /// <summary>Holds the most recently created controller instance.</summary>
    private static MyDtmController dtmController;

    /// <summary>Raise an event to close the old configurator since the new configurator started.</summary>
    public event EventHandler ThrowEvent = new EventHandler((object sender, EventArgs args) => { return; });

    /// <summary>Delegate for Event</summary>
    public delegate void EventHandler(object sender, EventArgs args);

    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="MyDtmController" /> class.
    /// </summary>
    /// <param name="dtm">The instance id.</param>
    /// <param name="viewModel">The view model.</param>
    /// <param name="viewModelMapper">The view model mapper.</param>
    /// <param name="textResources">The text resources.</param>
    /// <param name="invokeId">The invoke id.</param>
    public MyDtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper, TextResources textResources, string invokeId)
      : base(dtm, viewModel, viewModelMapper, textResources)
    {
      InvokeId = invokeId;
      // The static field always points to the most recently constructed controller, replacing any
      // earlier one.
      dtmController = this;
    }
    #endregion

    #region Propertiy

    /// <summary>
    /// Gets the invoke id.
    /// </summary>
    /// <value>The invoke id.</value>
    public string InvokeId { get; private set; }

    #endregion

    #region Method Definition


    /// <summary>
    /// Displays a dialog window for informational messages.
    /// </summary>
    /// <param name="messageType">Type of the message.</param>
    /// <param name="title">The title.</param>
    /// <param name="message">The message.</param>
    internal void ShowPrivateDialog(PrivateDialogMessageType messageType, string title, string message)
    {
      // When the DTM does not implement IDTMCoreFunctionAccess, no dialog is shown.
      var dtmServicesGui = this.Dtm as IDTMCoreFunctionAccess;
      if (dtmServicesGui != null)
        dtmServicesGui.ShowDialog((int)messageType, title, message);

    }


    /// <summary>
    /// Implements a dialog with several buttons for confirmation messages.
    /// </summary>
    /// <param name="messageType">Type of the message.</param>
    /// <param name="title">The title.</param>
    /// <param name="message">The message.</param>
    /// <param name="eMessageButtons">Messagebox style.</param>
    /// <param name="eMessageDefault">The focus which button will be pressed as return value.</param>
    /// <param name="confirmationResult">The confirmation result.</param>
    internal void ShowConfirmationDialog(PrivateDialogMessageType messageType, string title, string message, PrivateDialogMessageButtons eMessageButtons, PrivateDialogMessageDefault eMessageDefault, ref int confirmationResult)
    {
      var dtmServicesGui = this.Dtm as IDTMCoreFunctionAccess;
      // If the interface is missing, confirmationResult keeps the value the caller passed in.
      if (dtmServicesGui != null)
      {
        dtmServicesGui.ShowConfirmationDialog((int)messageType, title, message, (int)eMessageButtons, (int)eMessageDefault, out confirmationResult);
      }
    }

    /// <summary>
    /// Applies all valid changes to the DTM instance.
    /// </summary>
    public void ApplyChanges()
    {

      // After applying, the monitoring data is read back and pushed through UpdateUi with reason
      // 100 to refresh the views.
      this.SetItemToDtm(ItemkeyApply, string.Empty);
      this.UpdateUi(new UpdateUiArgs(UpdateReason.UpdateReasonUpdateViewData, this.GetItemFromDtm<string>(MyDtmController.ITEMKEY_MONITORING)));
    }

    /// <summary>
    /// Cancels all changes to the DTM instance.
    /// </summary>
    public void CancelChanges()
    {

      // The cancel is sent before the close request; a failing close is logged and not rethrown.
      this.SetItemToDtm(ItemkeyCancel, string.Empty);
      var dtmServices = this.Dtm as IDTMBaseServices;
      if (dtmServices != null)
      {
        try
        {
          dtmServices.CloseRequest(InvokeId);
        }
        catch (Exception ex)
        {
          ViewModel.LogService.LogMessage(LogLevel.Fatal, "MyDtmController.CancelChanges", ex.ToString());
        }
      }
    }

    /// <summary>
    /// Applies all valid changes to the DTM instance.
    /// </summary>
    public void OnOk()
    {
      // The same apply and refresh as ApplyChanges, then the window is asked to close.
      this.SetItemToDtm(ItemkeyApply, string.Empty);
      this.UpdateUi(new UpdateUiArgs(UpdateReason.UpdateReasonUpdateViewData, this.GetItemFromDtm<string>(MyDtmController.ITEMKEY_MONITORING)));
      var dtmServices = this.Dtm as IDTMBaseServices;
      if (dtmServices != null)
      {
        try
        {
          dtmServices.CloseRequest(InvokeId);
        }
        catch (Exception ex)
        {
          ViewModel.LogService.LogMessage(LogLevel.Fatal, "MyDtmController.OnOk", ex.ToString());
        }
      }
    }

    /// <summary>
    /// Called when the value of any control changed.
    /// </summary>
    /// <param name="parameterControlViewModel">The parameter control view model.</param>
    protected override void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
    {
      if (parameterControlViewModel.Valid)
      {
        // Only valid values of the monitoring control are handled; other parameter changes are
        // ignored here.
        if (parameterControlViewModel.Tag == ViewIdentifier.MonitoringView)
        {
          // The value is either the widgets key, which just reloads the widget data, or an XML
          // fragment whose root name is the parameter.
          if (parameterControlViewModel.ConvertValueToString() != MyDtmController.ITEMKEY_MONITORING_WIDGETS)
          {
            string requestedParameter = GetRequestedParameter(parameterControlViewModel.ConvertValueToString());
            if (requestedParameter != null)
            {
              StringBuilder sb = new StringBuilder();
              sb.Append(parameterControlViewModel.Tag);
              sb.Append("::");
              sb.Append(requestedParameter);
              // Builds a key like "SetValue::TAG_MON::<root element name>", where the value is the
              // whole XML string.
              string itemkey = string.Format("{0}{1}", UpdateReason.ItemKeySetValue, sb);
              this.SetItemToDtm(itemkey, parameterControlViewModel.ConvertValueToString());
              this.UpdateUi(new UpdateUiArgs(UpdateReason.UpdateReasonUpdateViewData, this.GetItemFromDtm<string>(MyDtmController.ITEMKEY_MONITORING)));
            }
          }
          else
          {
            this.UpdateUi(new UpdateUiArgs(UpdateReason.UpdateReasonUpdateViewData, this.GetItemFromDtm<string>(MyDtmController.ITEMKEY_MONITORING_WIDGETS)));
          }
        }
      }
    }

    /// <summary>
    /// Gets the requested parameter.
    /// </summary>
    /// <param name="convertValueToString">The convert value to string.</param>
    /// <returns></returns>
    private string GetRequestedParameter(string convertValueToString)
    {
      if(!string.IsNullOrEmpty(convertValueToString))
      {
        var xmlDocument = new XmlDocument();
        // With a null resolver no external entities or DTDs are fetched while parsing.
        xmlDocument.XmlResolver = null;
        // Malformed XML makes LoadXml throw XmlException, and the caller does not catch it.
        xmlDocument.LoadXml(convertValueToString);
        if (xmlDocument.DocumentElement != null)
        {
          var param = xmlDocument.DocumentElement.Name;
          if (!string.IsNullOrEmpty(param))
          {
            return param;
          }
        }
      }
      

      return null;
    }

    /// <summary>
    /// Performs the actions for 'UpdateUi' interface calls from device instance.
    /// </summary>
    /// <param name="args">Attributes for 'UpdateUi()'.</param>
    /// <returns>true - Handled</returns>
    protected override bool OnUpdateUi(UpdateUiArgs args)
    {
      // Reasons handled by the base controller are never processed again here.
      if (base.OnUpdateUi(args))
      {
        return true;
      }

      if (args.Reason == UpdateReason.UpdateReasonUpdateViewData)
      {
        // Reason 100 carries either the upload key, which reads the data from the DTM, or the view
        // data string itself.
        if (ITEMKEY_UPLOAD_MONITOR_DATA.Equals(args.Details))
        {
		        this.UpdateViewData(this.GetItemFromDtm<string>(MyDtmController.ITEMKEY_UPLOAD_MONITOR_DATA));
        }
        else if (args.Details != null && args.Details is string)
        {
          this.UpdateViewData(args.Details.ToString());
        }

        return true;
      }
     
      // Reason 130 rebuilds the layout, which replaces the application area, so the view id is
      // captured first.
      if (args.Reason == UpdateReason.UpdateReasonLoadLayout)
      {
        // Save the current view id.
        string currentViewId = this.ViewModel.ApplicationArea.CurrentViewId;

        this.GetLayoutFromDtm();

        // Restore the current view if possible.
        RestoreView(currentViewId);
        return true;
      }

      // Details may be null; the handler returns false after forwarding the disconnect.
      if (args.Reason == UpdateReason.UpdateReasonDisConnect && ITEMKEY_DISCONNECTION_REQUEST_FROM_BUSINESS.Equals(args.Details))
      {
        try
        {
          Trace.WriteLine("Throwing Event to Disconnect : args.Reason = " + args.Reason + " : args.Details = " + args.Details);
          // Subscribers are notified before the DTM is told; an exception from them is logged and
          // the notification still goes out.
          ThrowEvent(this, new EventArgs());
        }
        catch (Exception exception)
        {
          ViewModel.LogService.LogMessage(LogLevel.Fatal, "OnlineUIController.OnUpdateUi", exception.ToString());
        }

        Trace.WriteLine("ItemkeyDisconnectionRequestFromUI : DisconnectionDueToCommunicationError");
        this.SetItemToDtm(ItemkeyDisconnectionRequestFromUI, string.Empty);
      }


      return false;
    }

    /// <summary>
    /// Restores the view.
    /// </summary>
    /// <param name="currentViewId">The current view id.</param>
    private void RestoreView(string currentViewId)
    {
      // Check if view is available.
      bool viewRestored = false;
      // Looks for the saved id among the rebuilt views; a null id matches only a view whose id is
      // null.
      foreach (ApplicationViewBaseViewModel appView in this.ViewModel.ApplicationArea.ApplicationViews)
      {
        if (appView.ApplicationViewId == currentViewId)
        {
          this.ViewModel.ApplicationArea.CurrentViewId = currentViewId;
          viewRestored = true;
          break;
        }
      }

      // If view was not found activate the left view.
      if (!viewRestored && this.ViewModel.Navigation.RootElements.Count > 0)
      {
        NavigationElementViewModel navigationElement = this.ViewModel.Navigation.RootElements[0];
        if (navigationElement != null)
        {
          navigationElement.Activate();
        }
      }
    }

    /// <summary>
    /// Gets IsUnity.
    /// </summary>
    /// <returns></returns>
    public string GetIsUnity()
    {
      try
      {
        // An empty or missing value returns null, while an InvalidOperationException falls through
        // to "Generic".
        string isRunningInsideUnity = GetItemFromDtm<string>(ITEM_KEY_IS_UNITY);
        if (string.IsNullOrEmpty(isRunningInsideUnity))
        {
          return null;
        }
        return isRunningInsideUnity;
      }
      catch (InvalidOperationException exception)
      {
        if (ViewModel != null)
        {
          ViewModel.LogService.LogMessage(LogLevel.Trace, "DtmController.GetUnityKey", exception.ToString());
        }
      }
      return "Generic";
    }
    #endregion
  }
}
