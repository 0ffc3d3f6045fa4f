/*
 * Connects a DTM object to a DtmUiViewModel. It reads layout and monitoring-data XML through
 * GetItem, deserializes it and hands the result to ViewModelMapper to build and fill the view
 * model. While the view model swaps its application area or navigation, the controller detaches
 * its handlers from the old objects and attaches them to the new ones. User edits of control
 * values then reach the virtual hooks. The UpdatingFromDtm flag is raised around DTM-driven
 * updates so that those updates are not reported back as edits. Subclasses extend the controller
 * through the virtual methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using ObriVan.DtmIntegration.Mapping;
using ObriVan.DtmIntegration.XmlEntities;
using ObriVan.Exceptions;

namespace ObriVan.DtmIntegration
{
    public class DtmController
    {
        /// <summary>
        /// Item keys for GetItem and SetItem. The DTM receives the string value, not the constant
        /// name.
        /// </summary>
        protected const string ItemkeyApply = "ApplyChanges";
        protected const string ItemkeyCancel = "CancelChanges";
        protected const string ItemkeyDataSet = "CompleteDataSet";
        protected const string ItemkeyOnlineLayout = "OnlineLayoutDescription";
        protected const string ItemkeyMonDataSet = "MonitoringDataSet";
        protected const string ItemkeyIsOnline = "IsDtmOnline";
        protected const string ItemkeyOnlineData = "OnlineCompleteDataSet";
        protected const string ItemkeyDisconnectionRequestFromUI = "DisconnectionDueToCommunicationError";
        protected const string ItemKeyLayoutDesc = "LayoutDescription";
        protected const string ItemkeyUICulture = "CurrentUICulture";
        protected const string IdentityInformation = "IdentityInfo";
        /// <summary>
        /// The only UpdateUiArgs.Reason that OnUpdateUi handles; for it, a string in Details is
        /// parsed as DTM status info.
        /// </summary>
        private const int UpdateUiReasonRefreshLayout = 1;
        private readonly TextResources _textResources;

        public DtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper,
            TextResources textResources)
        {
            Dtm = dtm;
            _textResources = textResources;
            ViewModel = viewModel;
            ViewModelMapper = viewModelMapper;

            // Listening for ViewModel changes
            // to dispose of and reconnect events
            viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            // PropertyChanging detaches handlers from the area or navigation that is about to be
            // replaced, and PropertyChanged attaches them to its replacement, so each control
            // should carry exactly one subscription.
            viewModel.PropertyChanging += HandleViewModelPropertyChanging;
        }

        public IDtm Dtm
        {
            get;
            private set;
        }

        public DtmUiViewModel ViewModel
        {
            get;
            private set;
        }

        protected ViewModelMapper ViewModelMapper
        {
            get;
            private set;
        }

        /// <summary>
        /// While true, HandleControlPropertyChanged ignores Value changes so that mapped DTM data
        /// is not echoed as user input. It is a plain flag, not a count, so an inner set/reset pair
        /// clears it before the outer update ends.
        /// </summary>
        protected bool UpdatingFromDtm
        {
            get;
            set;
        }

        /// <summary>
        /// Walks every view of the current application area.
        /// </summary>
        private void ConnectToValueChangedEvents(bool connect)
        {
            ConnectToValueChangedEvents(ViewModel.ApplicationArea.ApplicationViews, connect);
        }

        /// <summary>
        /// Plain views add the handler to (or remove it from) each of their controls, tabbed views
        /// recurse into their child views, and any other view type is skipped. Attaching twice
        /// without a detach in between would make each Value change fire the hook twice.
        /// </summary>
        private void ConnectToValueChangedEvents(IEnumerable<ApplicationViewBaseViewModel> applicationViews,
            bool connect)
        {
            foreach (var applicationView in applicationViews)
            {
                if (applicationView is ApplicationViewViewModel)
                {
                    var simpleViewModel = (ApplicationViewViewModel) applicationView;
                    foreach (var control in simpleViewModel.Controls)
                    {
                        if (connect)
                        {
                            control.PropertyChanged += HandleControlPropertyChanged;
                        }
                        else
                        {
                            control.PropertyChanged -= HandleControlPropertyChanged;
                        }
                    }
                }
                else if (applicationView is TabbedApplicationViewViewModel)
                {
                    var tabbedVm = (TabbedApplicationViewViewModel) applicationView;
                    ConnectToValueChangedEvents(tabbedVm.ApplicationViews, connect);
                }
            }
        }

        /// <summary>
        /// Only DTMs implementing IDTMBaseServices are asked. Failures in fetching or parsing are
        /// logged, and the view model keeps its previous status. Mapping runs outside the try, so
        /// errors thrown by the mapper propagate.
        /// </summary>
        public void UpdateDtmInfo()
        {
            var dtm = Dtm as IDTMBaseServices;
            if (dtm == null)
            {
                return; // not supported
            }

            DtmInfo dtmInfo;
            try
            {
                var dtmInfoXml = dtm.GetDTMInfo();
                var xmlEntityDeserializer = new XmlEntityDeserializer();
                dtmInfo = xmlEntityDeserializer.ReadDtmStatusInfo(dtmInfoXml);
            }
            catch (Exception ex)
            {
                if (ViewModel != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.UpdateDtmInfo", ex.ToString());
                }

                return;
            }

            ViewModelMapper.MapDtmStatusInfo(dtmInfo);
        }

        /// <summary>
        /// Replaces the identification, status and action areas with fresh objects, with the status
        /// starting as Disconnected and its text translated, before GetLayoutFromDtm builds
        /// navigation and application areas from the DTM.
        /// </summary>
        public void InitializeLayoutFromDtm()
        {
            ViewModel.IdentificationArea = new IdentificationAreaViewModel();
            ViewModel.StatusArea = new StatusAreaViewModel()
            {
                ConnectionState = ConnectionState.Disconnected,
                ConnectionStateText = _textResources.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTED)
            };
            ViewModel.ActionArea = new ActionAreaViewModel();
            GetLayoutFromDtm();
        }

        public virtual string TranslateText(int textId)
        {
           return _textResources.TranslateText(textId);
        }
        /// <summary>
        /// The finally block clears UpdatingFromDtm even if OnUpdateUi throws. The
        /// handled/unhandled result of OnUpdateUi is discarded.
        /// </summary>
        public void UpdateUi(ObriVan.FdtActiveX.UpdateUiArgs args)
        {
            try
            {
                UpdatingFromDtm = true;
                OnUpdateUi(args);
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        /// <summary>
        /// An InvalidOperationException from parsing is logged and rethrown as
        /// InvalidControlDataXmlException; other exceptions pass through unchanged. When called
        /// directly, UpdatingFromDtm stays whatever the caller left it, so mapped Value changes
        /// reach OnControlValueChanged unless the caller raised the flag.
        /// </summary>
        public virtual void UpdateViewData(string viewDataXml)
        {
            var xmlEntityDeserializer = new XmlEntityDeserializer();
            ViewDataInfo viewDataInfo;
            try
            {
                viewDataInfo = xmlEntityDeserializer.ReadViewDataInfo(viewDataXml);
            }
            catch (InvalidOperationException ex)
            {
                if (ViewModel != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error,"DtmController.UpdateViewData", ex.ToString());
                }

                throw new InvalidControlDataXmlException(ex);
            }

            if (viewDataInfo == null || viewDataInfo.ControlData == null)
            {
                return;
            }

            // Control data is dropped while no application area exists, since there are no
            // controls to map it onto.
            if (ViewModel.ApplicationArea != null)
            {
                ViewModelMapper.MapControlData(viewDataInfo.ControlData);
            }
        }

        /// <summary>
        /// Returns null in both failure cases: no answer, or a result of the wrong type. A type
        /// mismatch is logged and then the as cast yields null; for example, asking for string when
        /// the DTM returns an int gives a warning and null. The class constraint keeps value types
        /// out, because as cannot produce them.
        /// </summary>
        protected TExpectedResultType GetItemFromDtm<TExpectedResultType>(string itemKey)
            where TExpectedResultType : class
        {
            var result = GetItemFromDtm(itemKey);
            if (result == null)
            {
                ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetItemFromDtm",
                    "The DTM did not respond to a GetItem request with the key " + itemKey);
                return null;
            }

            if (!typeof (TExpectedResultType).IsAssignableFrom(result.GetType()))
            {
                var message = "The DTM responded to a GetItem request with the key " + itemKey +
                              " but the result has an unexpected data type.";
                ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetItemFromDtm", message);
            }

            return result as TExpectedResultType;
        }

        /// <summary>
        /// Order matters: navigation and application area are built first, and only then is view
        /// data loaded, because UpdateViewData maps nothing while ApplicationArea is null. A
        /// missing or empty layout returns without building anything. Unparsable layout XML is
        /// logged and rethrown as InvalidLayoutXmlException. In every case, the finally block
        /// clears UpdatingFromDtm.
        /// </summary>
        protected virtual void GetLayoutFromDtm()
        {
            try
            {
                UpdatingFromDtm = true;
                var layoutDescriptionXml = GetItemFromDtm<string>(ItemkeyOnlineLayout);
                if (string.IsNullOrEmpty(layoutDescriptionXml))
                {
                    return;
                }

                var xmlEntityDeserializer = new XmlEntityDeserializer();
                UiLayoutDescriptionInfo uiLayoutDescription;
                try
                {
                    uiLayoutDescription = xmlEntityDeserializer.ReadUiLayoutDescriptionInfo(layoutDescriptionXml);
                }
                catch (InvalidOperationException ex)
                {
                    if (ViewModel != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.GetLayoutFromDtm", ex.ToString());
                    }                    

                    throw new InvalidLayoutXmlException(ex);
                }

                if (uiLayoutDescription.NavigationArea != null)
                {
                    ViewModelMapper.CreateNavigationViewModel(uiLayoutDescription.NavigationArea);
                }

                if (uiLayoutDescription.ApplicationArea != null)
                {
                    ViewModelMapper.CreateApplicationAreaViewModel(uiLayoutDescription.ApplicationArea);
                }

                GetAllViewDataFromDtm();
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        /// <summary>
        /// Bad control-data XML is only logged here, so a layout still appears even if its initial
        /// values fail to load. Other exceptions from UpdateViewData propagate.
        /// </summary>
        private void GetAllViewDataFromDtm()
        {
            var viewDataXml = GetItemFromDtm<string>(ItemkeyMonDataSet);
            try
            {
                if (!string.IsNullOrEmpty(viewDataXml))
                {
                    UpdateViewData(viewDataXml);
                }
            }
            catch (InvalidControlDataXmlException ex)
            {
                ViewModel.LogService.LogMessage(LogLevel.Error,
                    "MyDtmController.GetAllViewDataFromDtm", ex.ToString());
            }
        }

        /// <summary>
        /// Only Value changes on ParameterControlViewModel instances, made while no DTM update is
        /// running, count as user edits.
        /// </summary>
        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (UpdatingFromDtm)
            {
                return;
            }

            if (args.PropertyName == "Value" &&
                sender is ParameterControlViewModel)
            {
                var parameterControlViewModel = (ParameterControlViewModel) sender;
                OnControlValueChanged(parameterControlViewModel);
            }
        }

        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            OnNavigationElementActivated(e);
        }

        /// <summary>
        /// A null or empty property name means all properties changed, so both branches run.
        /// Attaching here pairs with the detaching in HandleViewModelPropertyChanging.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var isAll = string.IsNullOrEmpty(e.PropertyName);

            if (isAll || e.PropertyName == "ApplicationArea")
            {
                ConnectToValueChangedEvents(true);
            }

            if (isAll || e.PropertyName == "Navigation")
            {
                ViewModel.Navigation.NavigationElementActivated += HandleNavigationElementActivated;
            }
        }

        /// <summary>
        /// Null checks are needed because on the first assignment there is no old area or
        /// navigation to detach from.
        /// </summary>
        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            var isAll = string.IsNullOrEmpty(e.PropertyName);

            if (isAll || e.PropertyName == "ApplicationArea")
            {
                if (ViewModel.ApplicationArea != null)
                {
                    ConnectToValueChangedEvents(false);
                }
            }

            if (isAll || e.PropertyName == "Navigation")
            {
                if (ViewModel.Navigation != null)
                {
                    ViewModel.Navigation.NavigationElementActivated -= HandleNavigationElementActivated;
                }
            }
        }

        /// <summary>
        /// Empty hook, called for each user change of a parameter value; subclasses override it to
        /// act on the edit.
        /// </summary>
        protected virtual void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
        }

        /// <summary>
        /// Empty hook, called when a navigation element is activated.
        /// </summary>
        protected virtual void OnNavigationElementActivated(NavigationElementActivatedEventArgs e)
        {
        }

        /// <summary>
        /// Returns true for the refresh reason even when Details is null or not a string, in which
        /// case nothing is mapped. Any other reason returns false. Parse errors are not caught here
        /// and leave through UpdateUi.
        /// </summary>
        protected virtual bool OnUpdateUi(ObriVan.FdtActiveX.UpdateUiArgs args)
        {
            if (args.Reason == UpdateUiReasonRefreshLayout)
            {
                var xmlEntityDeserializer = new XmlEntityDeserializer();
                if (args.Details != null && args.Details is string)
                {
                    var dtmInfo = xmlEntityDeserializer.ReadDtmStatusInfo(args.Details.ToString());
                    ViewModelMapper.MapDtmStatusInfo(dtmInfo);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null when the DTM lacks IDTMBaseServices, when GetItem fails or answers null
        /// (logged as a warning), or when the answer is not a string (not logged).
        /// </summary>
        public string GetOnlineUICultureFromDtm()
        {
            var dtm = Dtm as IDTMBaseServices;
            if (dtm == null)
            {
                return null; // not supported
            }

            var culture = GetItemFromDtm(ItemkeyUICulture);
            if (culture == null)
            {
                ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetOfflineUICultureFromDtm",
                    "The DTM did not respond to a GetItem request with the key CurrentUICulture");
            }
            return culture as string;
        }

        /// <summary>
        /// Null for any failure, with no logging beyond what GetItemFromDtm itself writes.
        /// </summary>
        internal string InitializeIdentityInfo()
        {
            return GetItemFromDtm(IdentityInformation) as string;
        }

        /// <summary>
        /// Arguments are checked before support is, so an empty key or a null value throws even for
        /// a DTM without IDTMBaseServices. Errors raised by the DTM are logged and swallowed, so
        /// the caller cannot tell that a set failed.
        /// </summary>
        protected void SetItemToDtm(string itemKey, object value)
        {
            if (string.IsNullOrEmpty(itemKey))
            {
                throw new ArgumentNullException("itemKey");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var dtm = Dtm as IDTMBaseServices;
            if (dtm == null)
            {
                return; // not supported
            }

            try
            {
                dtm.SetItem(itemKey, value);
            }
            catch (Exception ex)
            {
                if (ViewModel != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.SetItemToDtm", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Null stands for an unsupported DTM, a thrown exception (logged) or a null answer alike;
        /// callers cannot tell these cases apart.
        /// </summary>
        private object GetItemFromDtm(string itemKey)
        {
            var dtm = Dtm as IDTMBaseServices;
            if (dtm == null)
            {
                return null; // not supported
            }

            try
            {
                return dtm.GetItem(itemKey);
            }
            catch (Exception ex)
            {
                if (ViewModel != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetItemFromDtm", ex.ToString());
                }
            }

            return null;
        }
    }
}
