/*
 * Hosts a device's online user interface as a COM-visible WinForms ActiveX control and binds it to
 * a DTM. OnInitialize runs the setup in a fixed order: log service, view model, controller, UI
 * manager, DTM registration, layout, status and action areas, view bindings, view and control
 * templates, identity data, first node, and finally the UI culture. Calls from the DTM arrive
 * through IUpdateUI.UpdateUI, are marshalled onto the control's synchronization context and are
 * handed to the controller. Before the host releases the control, CheckPreparedtoRelease can ask
 * whether to keep pending changes, and OnPrepareToRelease unhooks every subscription made during
 * setup. A frame can also read a "Dirty" property through GetProperty, which uses the same
 * pending-change rule that enables the Ok and Apply buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;
using Microsoft.Win32;
using System.Globalization;
using ObriVan.Views.MonitoringView;
using ObriVan.DtmIntegration;
using System.Threading;
using Interop.dtmMANAGERSatellite_01;
using ObriVan.Views;
using ObriVan.FdtActiveX;
using System.Xml;
using PTKGenericCommonUI.Helpers;
using SchneiderElectric.Cet.FrameDtm;

namespace ObriVan
{
    /// <summary>
    /// An FDT Online UI ActiveX control based on the MmSoftware DtmManager View Model and WinForms controls.
    /// </summary>
    [Guid(MyGuid)]
    [ComVisible(true)]
    [ProgId(MyProgId)]
    public class OnlineUserInterface : FdtActiveXImpl, IUpdateUI,ICetDtmActiveX,ICetPropertyServer,ICetEventable
    {

        /// <summary>
        /// COM class identifier used by the Guid attribute for registration.
        /// </summary>
        private const string MyGuid = "c1515154-bc45-4134-89ed-6fc11e969840";
        /// <summary>
        /// The ProgId is passed to the base constructor and is also the name under which
        /// CreateLogService initializes logging.
        /// </summary>
        private const string MyProgId = "ObriVan.OnlineUserInterface";

        /// <summary>
        /// Holds the result of RegisterActiveXControl in RegisterDtm. ConfigureStatusArea reads it
        /// to choose between the Device and Cache data source, so RegisterDtm has to run first. It
        /// stays false if registration is skipped or throws.
        /// </summary>
        private bool _dataSetLocked;
        /// <summary>
        /// Created in OnInitialize and set to null in OnPrepareToRelease. SynchronizedUpdateUi
        /// checks it for null, so updates that arrive after release are dropped.
        /// </summary>
        private MyDtmController _dtmController;

        /// <summary>
        /// Maps view model types to WinForms views and controls. It is created in OnInitialize
        /// after the view model exists and is disposed on release.
        /// </summary>
        private UiManager _uiManager;
        /// <summary>
        /// Raised with null event args by SetIdentificationAreaImage each time the identity
        /// properties below have been filled.
        /// </summary>
        public event EventHandler NotifyIdentificationArea;

        /// <summary>
        /// Only the designer controls and the Dirty property template are built here. The view
        /// model, controller and UI manager wait for OnInitialize.
        /// </summary>
        public OnlineUserInterface() : base(MyProgId)
        {
            // Creates the area controls that AttachViewModel later binds.
            InitializeComponent();
            // Loads the Dirty template that GetProperty formats.
            InitializePrivateProperties();
        }

        /// <summary>
        /// Hides the base member. It is null before OnInitialize and again after
        /// OnPrepareToRelease, which uses that null to skip a second release.
        /// </summary>
        public new DtmUiViewModel ViewModel { get; private set; } 

        /// <summary>
        /// Filled by SetIdentificationAreaImage from the ImageLarge attribute of the DeviceInfo
        /// element.
        /// </summary>
        public String SmallImage { get; set; }
        public String CompanyImage { get; set; }
        /// <summary>
        /// Filled from the DDXMLFilePath attribute.
        /// </summary>
        public String ProfilePath { get; set; }
        public String ProductName { get; set; }
        public String ProductDescription { get; set; }
        /// <summary>
        /// Filled from the MajorMinorVersion attribute.
        /// </summary>
        public String ProductSpecificLine { get; set; } 
        //Cet Part
        private readonly Dictionary<string, string> privateProperties = new Dictionary<string, string>(5);

        /// <summary>
        /// Returns null before initialization and after release.
        /// </summary>
        public MyDtmController GetOnlineUIController()
        {
            return _dtmController;
        }
        /// <summary>
        /// Send runs SynchronizedUpdateUi on the synchronization context and blocks the DTM's
        /// calling thread until it finishes, so the controller only touches the view model on that
        /// context.
        /// </summary>
        void IUpdateUI.UpdateUI(int reason, object details)
        {
            SynchronizationContext.Send(SynchronizedUpdateUi, new UpdateUiArgs(reason, details)); 
        }

        protected override void OnInitialize()
        {
            try
            {   
                // Built first because both the view model and the text resources created next log
                // through it.
                LogService logService = CreateLogService(); 
                CreateViewModel(logService);
                // Needs both Dtm and the finished ViewModel.
                CreateDtmController();


                // Create the UiManager for the new UI.
                _uiManager = new UiManager(this, ViewModel.HelpProvider, ViewModel.LogService, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

                RegisterDtm(); // Must be performed before the call to InitializeLayoutFromDtm() because it is needed by this method.
                // Fills the view model's layout from DTM data, which is what the area bindings and
                // templates below operate on.
                _dtmController.InitializeLayoutFromDtm();
                // Stored for SetIdentificationAreaImage, which runs a few steps later and parses
                // this text as XML.
                IdentityXml = _dtmController.InitializeIdentityInfo();
                // Runs after RegisterDtm because it branches on _dataSetLocked.
                ConfigureStatusArea();
                // Adds the standard buttons. Status-area changes after this point can enable or
                // disable them.
                ConfigureActionArea();
                // Binds the WinForms area controls to the view model parts built so far.
                AttachViewModel();
                RegisterViews();
                RegisterViewControls();
                // Runs after the templates are registered, so any views or controls it causes to
                // appear can be rendered.
                _dtmController.UpdateDtmInfo();
                SetIdentificationAreaImage();
                // Activating the first navigation root opens its view. It is skipped when there is
                // no navigation or no root.
                SelectFirstNode();

                // The culture is set last, after the areas have already been filled with
                // translated texts. An invalid culture name throws and is logged by the catch
                // below.
                SetOnlineUICulture();
            }
            catch (Exception e)
            {
                // Any step that throws ends initialization at that point and leaves the later
                // steps undone. Only the full exception text is logged.
                ViewModel.LogService.LogMessage(LogLevel.Error, "OnlineUserInterface.OnInitialize", e.ToString());
            }

        }

        protected override void OnPrepareToRelease()
        {
            // ViewModel is set to null at the end of this block, so a repeated call does nothing.
            if (ViewModel != null)
            {
                // Also unbinds every area control from the view model before the remaining
                // handlers are removed.
                ReleaseViewModel(); // Must release the subscription to the events between the View Model and the DTM in order to
                // avoid exceptions in the Client.
                ViewModel.ActionArea.StandardButtonActivated -= HandleActionAreaStandardButtonActivated;
                // Removes the subscription made in ConfigureStatusArea.
                ViewModel.StatusArea.PropertyChanged -= HandleStatusAreaPropertyChanged;

                // Removes the subscription made in CreateViewModel.
                ViewModel.ActionControlClicked -= HandleViewModelActionControlClicked;

                // A failed initialization may have left no manager.
                if (_uiManager != null)
                    _uiManager.Dispose();
                // Cleared together with the controller so late UpdateUI calls are ignored.
                _uiManager = null; 

                _dtmController = null;

                // Removes the help subscription added in CreateViewModel. This has to happen
                // before ViewModel is cleared on the next line.
                ViewModel.HelpProvider.HelpRequest -= HandleHelpRequest;

                ViewModel = null; 
            }
        }


        protected override bool CheckPreparedtoRelease()
        {
            // The close prompt appears only when the first application view has pending changes
            // and the last action-area button pressed was not Cancel; in every other case, also
            // with no view model or no views, the control may be released at once.
            if (ViewModel != null && ViewModel.ApplicationArea.ApplicationViews.Count != 0 &&
                (ViewModel.ApplicationArea.ApplicationViews[0]).State == ParameterState.NotAppliedWithPendingAction && isCancelClicked != true)
            {
                // This branch is only reached while the flag is not true, so the next check starts
                // from false.
                isCancelClicked = false;
                // Filled through the ref argument and compared with WinForms DialogResult values:
                // Yes is 6 and No is 7. For example, a Cancel result of 2 falls through to return
                // false.
                int resultmessage = 0;
                // The third button, Cancel, is the default, so accepting the default keeps the
                // control open.
                _dtmController.ShowConfirmationDialog(PrivateDialogMessageType.TDialogTypeI, "Close Window", "Do you want to save the widgets?", PrivateDialogMessageButtons.TDialogBtnYesNoCancel, PrivateDialogMessageDefault.TDialogDefBtn3, ref resultmessage);
                // Yes applies the pending changes and No discards them; both allow release. Any other result, including the default third button, returns
                // false and keeps the control open.
                if (resultmessage == (int)DialogResult.Yes)
                {
                    // Pending changes are applied before the host is allowed to release.
                    _dtmController.ApplyChanges();
                    return true;
                }

                else if (resultmessage == (int)DialogResult.No)
                {
                    // Pending changes are discarded, and release can go ahead.
                    _dtmController.CancelChanges();
                    return true;
                }
                return false;

            }
            else
            {
                // No view model, no application views, a state other than pending, or a preceding
                // Cancel click all allow release without asking.
                return true;
            }
        }

        private void CreateViewModel(LogService logService)
        {
            // Creates the view model that the controller, the mapper and the UI manager all share.
            ViewModel = new DtmUiViewModel();
            
            ViewModel.LogService = logService;

            // Unsubscribed in OnPrepareToRelease.
            ViewModel.HelpProvider.HelpRequest += HandleHelpRequest;

            // Lets navigation and the status area follow the view model's own state.
            ViewModel.AutoNavigate = true;
            ViewModel.AutoSetNavigationElementStates = true;

            // The handler is empty. The subscription is removed again in OnPrepareToRelease.
            ViewModel.ActionControlClicked += HandleViewModelActionControlClicked;
        }

        private void CreateDtmController()
        { 
            // A single text resource object serves both the mapper and the controller, so both
            // translate texts the same way.
            var resourceAccess = new TextResources(Dtm, ViewModel.LogService);

            var viewModelMapper = new MyViewModelMapper(ViewModel, resourceAccess);
            // InvokeId comes from the base control and identifies this instance to the controller.
            _dtmController = new MyDtmController(Dtm, ViewModel, viewModelMapper, resourceAccess, InvokeId);
         }

        private LogService CreateLogService()
        {
            // Records only Error and Information messages, under the ProgId as name.
            var logService = new LogService();
             // The two log levels are combined as flags.
             logService.Initialize(LogLevel.Error | LogLevel.Information, MyProgId);
            return logService;
        }

        private void _cmdEnableDisableIdentification_Click(object sender, EventArgs e)
        {
            // Checked already holds the toggled state when Click fires, because CheckOnClick is
            // set in InitializeComponent. The button starts checked, so the area starts visible.
            var button = sender as ToolStripButton;
            if (button != null)
            {
                SetIdentificationAreaEnabledState(button.Checked);
            }
        }

        private void _cmdEnableDisableNavigation_Click(object sender, EventArgs e)
        {
            // Enable/disable the Navigation Area.
            var button = sender as ToolStripButton;
            // The Navigation button starts unchecked, which matches the navigation area starting
            // hidden in InitializeComponent.
            if (button != null)
            {
                SetNavigationEnabledState(button.Checked);
            }
        }

       /// <summary>
       /// Binds each area control to its part of the view model, skipping parts that are null. It
       /// then listens for property changes so that a replaced part is unbound before the swap and
       /// bound again after it.
       /// </summary>
       private   void AttachViewModel()        {
            if (ViewModel == null)            {
                // Guards the call order: CreateViewModel must run before this.
                throw new InvalidOperationException("The ViewModel property has not been initialized before the call to AttachViewModel().");
            }
            if (ViewModel.ApplicationArea != null)            {

  
                // The application and navigation areas are both parts of the single advanced area
                // control.
                _advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
            }            if (ViewModel.Navigation != null)            {

                _advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);

            }            if (ViewModel.ActionArea != null)            {
                _actionArea.AttachViewModelElement(ViewModel.ActionArea);
            }            if (ViewModel.StatusArea != null)            {
                _statusArea.AttachViewModelElement(ViewModel.StatusArea);
            }            if (ViewModel.IdentificationArea != null)            {
                _identificationArea.AttachViewModelElement(ViewModel.IdentificationArea);
            }

            // Attach to the View Model's property changed event to react to visualization requests.
            ViewModel.PropertyChanged += HandleViewModelPropertyChanged;
            // The changing handler releases an area before its part is replaced, and the changed
            // handler binds the new part.
            ViewModel.PropertyChanging += HandleViewModelPropertyChanging;
        }

        /// <summary>
        /// Unsubscribes first so that no handler rebinds an area while it is being released, then
        /// unbinds all five area controls.
        /// </summary>
        private void ReleaseViewModel()        {
            ViewModel.PropertyChanged -= HandleViewModelPropertyChanged;
            ViewModel.PropertyChanging -= HandleViewModelPropertyChanging;
            _identificationArea.ReleaseViewModelElement();
            _actionArea.ReleaseViewModelElement();
            _statusArea.ReleaseViewModelElement();
            _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
        }
        private void ConfigureActionArea()
        {
            // Only the buttons added to this list are handed to SetStandardButtons.
            var buttons = new List<ActionAreaStandardButtonViewModel>();

            // Ok button
            var button = new ActionAreaStandardButtonViewModel
            {
                Text =_dtmController.TranslateText(TextId.Ok),
                ButtonId = StandardActionButtonId.Ok,
                Enabled = false
            };
            // Ok starts disabled. HandleStatusAreaPropertyChanged enables it once the parameter
            // state is pending or applied.
            buttons.Add(button);

            // Cancel button
            button = new ActionAreaStandardButtonViewModel
            {
                Text = _dtmController.TranslateText(TextId.Cancel),
                ButtonId = StandardActionButtonId.Cancel
            };
            // Cancel is always enabled. Pressing it sets the flag that lets CheckPreparedtoRelease
            // skip its prompt.
            buttons.Add(button);

            // Apply button
            button = new ActionAreaStandardButtonViewModel
            {
                Text = _dtmController.TranslateText(TextId.Apply),
                ButtonId = StandardActionButtonId.Apply,
                Enabled = false
            };
            // Apply starts disabled and follows the same rule as Ok.
            buttons.Add(button);

            // Revert button
            button = new ActionAreaStandardButtonViewModel
            {
                Text = _dtmController.TranslateText(TextId.Revert),
                ButtonId = StandardActionButtonId.Revert
            };

            // Help Button
            button = new ActionAreaStandardButtonViewModel
            {
                Text = _dtmController.TranslateText(TextId.Help),
                ButtonId = StandardActionButtonId.Help
            };

            // Show Help Button
            ViewModel.ActionArea.ShowHelpButton = true;
            
            // Now patch them into the ViewModel
            ViewModel.ActionArea.SetStandardButtons(buttons);
            // Dispatches Apply, Cancel and Ok to the controller. Removed in OnPrepareToRelease.
            ViewModel.ActionArea.StandardButtonActivated += HandleActionAreaStandardButtonActivated;
        }
        private void ConfigureStatusArea()
        {
            // True when RegisterActiveXControl returned true. It is false if registration was
            // skipped or threw.
            if (_dataSetLocked)
            {
                // A locked data set is shown as read from the device.
                ViewModel.StatusArea.DataSource = DataSource.Device;               
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(TextId.DataSourceDevice);
            }
            else
            {
                // Otherwise the data is shown as coming from the cache.
                ViewModel.StatusArea.DataSource = DataSource.Cache;
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(TextId.DataSourceCache);
               
            }

            // The device starts out shown as disconnected. Later status updates are left to the
            // view model, because AutoSetStatusAreaState is set below.
            ViewModel.StatusArea.DeviceDiagnosisStateVisible = true;
            ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.DeviceDisconnected;
            ViewModel.StatusArea.DeviceDiagnosisStateText = _dtmController.TranslateText(TextId.DeviceDisconnected); 

            // This text is set as a literal and is not passed through TranslateText.
            ViewModel.StatusArea.InstanceDataSetStateText = "Device and Instance Data not Equal";
            ViewModel.StatusArea.DirectMode = false;
            ViewModel.StatusArea.DirectModeText = string.Empty;

            // Lets the view model keep the status area state up to date.
            ViewModel.AutoSetStatusAreaState = true;
            // Subscribed after the initial values are set, so setting them does not run the
            // handler. It keeps the parameter state text and the Ok/Apply buttons in step.
            ViewModel.StatusArea.PropertyChanged += HandleStatusAreaPropertyChanged;
            // Hides the user info part of the status area.
            ViewModel.StatusArea.UserInfoVisible = false;
        }

        /// <summary>
        /// Registers the ActiveX with the Dtm. This is a required call in the Online UI initialization process. Without this call, new data
        /// exchanged with the Dtm will not be able to be retrieved and old data will never be updated.
        /// </summary>
        private void RegisterDtm()
        {
            // If Dtm does not implement this interface, nothing is registered and _dataSetLocked
            // stays false.
            var satelliteController = Dtm as IDTMBaseServices;
            if (satelliteController != null)
            {

                   try
                {
                    // Passes this control, its ProgId and InvokeId to the DTM. The boolean
                    // returned decides the data source shown in the status area.
                    _dataSetLocked = satelliteController.RegisterActiveXControl(ProgId, InvokeId , this, true);
                }
                catch (Exception e)
                {
                    // A failed registration is only logged. Initialization then continues with the
                    // Cache data source.
                    ViewModel.LogService.LogMessage(LogLevel.Error, "OnlineUserInterface.RegisterDtm", e.ToString());
                }
            }
        }

        /// <summary>
        /// Each call pairs a view model control type with the WinForms control that the UI manager
        /// creates for it. A control type with no entry here has no registered rendering.
        /// </summary>
        private void RegisterViewControls()
        {
            // Run through the View Model define controls and register a specialized WinForms control to represent them.
             _uiManager.RegisterControlTemplate<TextControlViewModel, FdtTextControl>(
                new WinFormsControlTemplate<TextControlViewModel, FdtTextControl>());

            _uiManager.RegisterControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>(
                new WinFormsControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>());

            _uiManager.RegisterControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>(
                new WinFormsControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>());
            _uiManager.RegisterControlTemplate<CaptionControlViewModel, FdtCaptionControl>(
                new WinFormsControlTemplate<CaptionControlViewModel, FdtCaptionControl>());
            _uiManager.RegisterControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>(
                new WinFormsControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>());
            _uiManager.RegisterControlTemplate<ImageControlViewModel, FdtImageControl>(
                new WinFormsControlTemplate<ImageControlViewModel, FdtImageControl>());
            _uiManager.RegisterControlTemplate<OptionControlViewModel, FdtOptionControl>(
                new WinFormsControlTemplate<OptionControlViewModel, FdtOptionControl>());
            _uiManager.RegisterControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>(
                new WinFormsControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>());
            _uiManager.RegisterControlTemplate<ButtonControlViewModel, FdtButtonControl>(
                new WinFormsControlTemplate<ButtonControlViewModel, FdtButtonControl>());
            _uiManager.RegisterControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>(
                new WinFormsControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>());

            // The monitoring control comes from this program's own views, not from the shared
            // WinForms control set.
            _uiManager.RegisterControlTemplate<MonitoringControlViewModel, MonitoringControl>(
                 new WinFormsControlTemplate<MonitoringControlViewModel, MonitoringControl>());
        }
        /// <summary>
        /// Registers a plain and a tabbed application view. Both must be present before a view of
        /// either type is shown.
        /// </summary>
        private void RegisterViews()
        {
            _uiManager.RegisterApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>(
                new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
            _uiManager.RegisterApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>(
               new WinFormsApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>());
        }

        private void SetIdentificationAreaEnabledState(bool enabled)
        {
            // Hiding the area lets the controls docked below it take up the space.
            _identificationArea.Visible = enabled;
        }

        private void SetNavigationEnabledState(bool enabled)
        {

            // Shows or hides the navigation tree inside the advanced application area.
            _advancedApplicationArea.NavigationAreaVisible = enabled; 
        }

        private void SelectFirstNode()
        {
            // Select the first root node of the of the view tree.
            if (ViewModel.Navigation != null && ViewModel.Navigation.RootElements.Count > 0)
            {
                // Only the first root is used. The null check covers an empty slot in the
                // collection.
                NavigationElementViewModel root = ViewModel.Navigation.RootElements[0];
                if (root != null)
                {
                    // Activating the root displays its view, because AutoNavigate is set in
                    // CreateViewModel.
                    root.Activate();
                }
            }
        }

        private void SynchronizedUpdateUi(object args)
        {
            // The cast relies on UpdateUI being the only caller, and it always passes an
            // UpdateUiArgs.
            var data = (UpdateUiArgs)args;
            // After OnPrepareToRelease the controller is null, and pending updates are dropped
            // here.
            if (_dtmController != null)
            {
                try
                {
                    _dtmController.UpdateUi(data);
                }
                catch (Exception e)
                {
                    // Exceptions are logged and not passed back through Send to the DTM that
                    // called UpdateUI.
                    ViewModel.LogService.LogMessage(LogLevel.Error, "OnlineUserInterface.SynchronizedUpdateUi", e.ToString());
                }
            }
        }

        private void HandleActionAreaStandardButtonActivated(object sender, StandardButtonActivatedEventArgs e)
        {
            // Button ids with no case here, such as Help, are ignored.
            switch (e.Id)
            {
                case StandardActionButtonId.Apply:
                    // Apply and Ok clear the Cancel flag, so a later close asks again if changes
                    // are still pending.
                    isCancelClicked = false;
                    _dtmController.ApplyChanges();
                    break;

                case StandardActionButtonId.Cancel:
                    // Makes CheckPreparedtoRelease allow release without a prompt until Apply or
                    // Ok clears the flag.
                    isCancelClicked = true;
                    _dtmController.CancelChanges();
                    break;

                case StandardActionButtonId.Ok:
                    isCancelClicked = false;
                    _dtmController.OnOk();
                    break;
                    
            }

            
        }

        /// <summary>
        /// Opens a help file at the topic given by HelpContextId. The file location depends on
        /// which host the controller reports. If no path is found, nothing is shown.
        /// </summary>
        private void HandleHelpRequest(object sender, OnlineHelpRequestedEventArgs e)
        {
            string IsUnity=_dtmController.GetIsUnity();
            String HelpPath = "";
            // For this host, the help folder is read from a registry value, first under the 32-bit
            // view (Wow6432Node) and then under the native key.
            if (IsUnity == "Unity")
            {
                // Registry.GetValue returns the given default, null, when the value is missing and
                // null when the key is missing, and this moves to the next branch.
                HelpPath = (String)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Schneider Electric\Unity Pro XL\ProductVersion0\Install", "HelpPath", null);
                if (HelpPath != null)
                {
                    // 1033 is the en-US locale folder under the help directory.
                    HelpPath = HelpPath + @"\1033\PMESE.chm";

                    // This control owns the help window, so it stays open after ShowHelp returns.
                    Help.ShowHelp(this, HelpPath, HelpNavigator.Topic, e.HelpContextId);
                }
                else
                {
                    // Fallback for when the 32-bit registry view has no help path.
                    HelpPath = (String)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Schneider Electric\Unity Pro XL\ProductVersion0\Install", "HelpPath", null);
                    if (HelpPath != null)
                    {
                        HelpPath = HelpPath + @"\1033\PMESE.chm";

                        Help.ShowHelp(this, HelpPath, HelpNavigator.Topic, e.HelpContextId);
                    }
                }
            }
            else
            {
                // For other hosts, the file is looked up relative to the location of the executing
                // assembly.
                HelpPath = Path.Combine(Assembly.GetExecutingAssembly().Location, @"../Help/PMESE.chm");
                if (HelpPath != null)
                {
                    Help.ShowHelp(this, HelpPath, HelpNavigator.Topic, e.HelpContextId);
                }
            }
        }

        private void HandleStatusAreaPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only changes to ParameterState matter. Other status area properties are ignored.
            if ((e.PropertyName == "ParameterState"))
            {
                var parameterState = ViewModel.StatusArea.ParameterState;
                // Each known state gets its translated text. Any other state clears the text.
                switch (parameterState)
                {
                    case ParameterState.NotAppliedWithoutPendingAction:
                        ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(TextId.NotAppliedWithoutPendingAction);
                        break;
                    case ParameterState.NotAppliedWithPendingAction:
                        ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(TextId.NotAppliedWithPendingAction);
                        break;
                    case ParameterState.Applied:
                        ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(TextId.Applied);
                        break;
                    case ParameterState.Processed:
                        ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(TextId.Processed);
                        break;
                    default:
                        ViewModel.StatusArea.ParameterStateText = string.Empty;
                        break;
                }

                // Ok and Apply are enabled only in the NotAppliedWithPendingAction and Applied
                // states. For example, Processed disables both. GetProperty uses the same rule for
                // Dirty.
                var enabled = ViewModel.StatusArea.ParameterState == ParameterState.NotAppliedWithPendingAction ||
                   ViewModel.StatusArea.ParameterState == ParameterState.Applied;
                // Walks the buttons set in ConfigureActionArea. Any button other than Ok and Apply
                // is left as it is.
                foreach (var button in ViewModel.ActionArea.StandardButtons)
                {
                    if ((button.ButtonId == StandardActionButtonId.Apply) ||
                        (button.ButtonId == StandardActionButtonId.Ok))
                    {
                        button.Enabled = enabled;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing. It stays subscribed from CreateViewModel until OnPrepareToRelease.
        /// </summary>
        private void HandleViewModelActionControlClicked(object sender, ActionControlClickedEventArgs e)
        {
        }

        /// <summary>
        /// Counterpart of HandleViewModelPropertyChanging: after a part of the view model is
        /// replaced, the matching area control is bound to the new part.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Unless a specific property name is provided, update all Application Area elements.
            var all = string.IsNullOrEmpty(e.PropertyName);
            // A null or empty name means several properties changed, so all four areas are bound
            // again. The identification area is not rebound here.
            if (all || (e.PropertyName == "ApplicationArea"))
            {
                _advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
            }
            if (all || (e.PropertyName == "Navigation"))
            {
                _advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
            }
            if (all || (e.PropertyName == "ActionArea"))
            {
                _actionArea.AttachViewModelElement(ViewModel.ActionArea);
            }
            if (all || (e.PropertyName == "StatusArea"))
            {
                _statusArea.AttachViewModelElement(ViewModel.StatusArea);
            }
        }

        /// <summary>
        /// Runs before a part of the view model is replaced, so the area control lets go of the old
        /// part first. An empty name releases all four areas.
        /// </summary>
        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            // Unless a specific property name is provided, update all Application Area elements.
            var all = string.IsNullOrEmpty(e.PropertyName);
            if (all || (e.PropertyName == "ApplicationArea"))
            {
                _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
            }
            if (all || (e.PropertyName == "Navigation"))
            {
                _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            }
            if (all || (e.PropertyName == "ActionArea"))
            {
                _actionArea.ReleaseViewModelElement();
            }
            if (all || (e.PropertyName == "StatusArea"))
            {
                _statusArea.ReleaseViewModelElement();
            }
        }

        /// <summary>
        /// This method retrieves the OnlineUI language from the DTM data using the call to the the DTM and passes the
        /// culture to the System.Threading.Thread.CurrentThread.CurrentUICulture() call.
        /// </summary>
        private void SetOnlineUICulture()
        {
            var onlineUiCulture = _dtmController.GetOnlineUICultureFromDtm();

            // An empty name from the DTM falls back to en-US.
            if (onlineUiCulture.Length == 0)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US"); 
                return; 
            }
            // A name that .NET does not recognize throws here, and OnInitialize's catch logs it.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(onlineUiCulture);  
        }

        /// <summary>
        /// Called once, from the constructor. Dictionary.Add would throw on a second "Dirty" key.
        /// </summary>
        private void InitializePrivateProperties()
        {
            // Load the Cet part
            privateProperties.Add("Dirty", Properties.Resources.Setting_DirtyPropertyXmlBuffer);
        }
        //Cet part
        public void SubscribeActiveXForCET()
        {
            // Stops quietly when the DTM does not implement this interface.
            var dtmCore = Dtm as ICetDtmCore;
            if (dtmCore == null)
                return;

            // Also stops quietly when there is no frame or no DTM id.
            var cetFrame = dtmCore.GetCetFrame();
            if (cetFrame == null)
                return;

            var sDtmId = dtmCore.GetDtmID();
            if (sDtmId == null)
                return;

            // Setup this activeX presenter instance.
            string sNewPresenterID;
            ICetFrameActiveXPresenter cetFramePresenter;
            // Asks the frame for a presenter for this control under the DTM id, with "1" as the
            // presenter argument. Both out values are discarded.
            cetFrame.GetActiveXPresenter(sDtmId, "1", this,
                out sNewPresenterID, out cetFramePresenter);
        }

        /// <summary>
        /// "Dirty" is the only known property. Any other id returns eUnknownProp with a null value.
        /// </summary>
        public int GetProperty(string propID, out string value)
        {
            if (propID == "Dirty")
            {
                // Update the privateProperty with the current value of Dirty property.
                var dirtyParameterState = ViewModel.StatusArea.ParameterState == ParameterState.NotAppliedWithPendingAction ||
                    ViewModel.StatusArea.ParameterState == ParameterState.Applied;
                // The resource template is filled with "true" or "false" by string.Format. For
                // example, in the Applied state the result is the template with "true" inserted.
                value = string.Format(privateProperties["Dirty"], dirtyParameterState ? "true" : "false");
                return (int)ICtActiveXPropertyError.eNoError;
            }

            value = null;
            return (int)ICtActiveXPropertyError.eUnknownProp;
        }

        public int Subscribe(string targetID, string propID, ICetEventable target)
        {
            // Subscriptions are not supported. This method and Unsubscribe always return
            // eNotImplemented.
            return (int)ICtActiveXDispatcherError.eNotImplemented;
        }

        public int Unsubscribe(string targetID, string propID)
        {
            return (int)ICtActiveXDispatcherError.eNotImplemented;
        }
        public int Event(string sourceID, string eventID, string value)
        {
            // Ignores every event and always reports eNoError.
            return (int)ICtActiveXDispatcherError.eNoError;
        }

        /// <summary>
        /// Empty until OnInitialize stores the controller's identity XML.
        /// SetIdentificationAreaImage parses it, so it must be well-formed by then.
        /// </summary>
        private String IdentityXml = "";

        private System.ComponentModel.IContainer _components;
        /// <summary>
        /// Set by the Cancel button and cleared by Apply and Ok. It decides whether
        /// CheckPreparedtoRelease prompts.
        /// </summary>
        private bool isCancelClicked;
        private common.SIdentificationArea _identificationArea;
        private ToolStrip _toolStrip;
        private ToolStripButton _cmdEnableDisableIdentification;
        private ToolStripButton _cmdEnableDisableNavigation;
        private PTKStatusArea _statusArea;
        private ActionArea _actionArea;
        private AdvancedApplicationArea _advancedApplicationArea;



        /// <summary>
        /// Fills the identity properties from up to two sources: first the identity XML, then a
        /// control tagged "TAG_Identity" in the first application view. When both exist, the second
        /// overwrites the first and the event is raised twice.
        /// </summary>
        private void SetIdentificationAreaImage()
        {
            var identityDoc = new XmlDocument(); 
            // A null resolver stops external DTDs or entities from being fetched while parsing.
            identityDoc.XmlResolver = null;
            // An empty or malformed string throws XmlException, and OnInitialize's catch logs it.
            identityDoc.LoadXml(IdentityXml);
            if (identityDoc.DocumentElement != null)
            {
                XmlNode controlData = identityDoc.SelectSingleNode("ViewData/ControlData");
                if (controlData != null)
                {
                    // The value attribute holds a second XML document, which is parsed on its own.
                    var result = controlData.Attributes["value"].Value;


                    XmlDocument dataValue = new XmlDocument();
                    dataValue.XmlResolver = null;
                    dataValue.LoadXml(result);

                    // The path is relative to the inner document's root, so the root element must
                    // be Identity.
                    XmlNode DevInfoNode = dataValue.SelectSingleNode("Identity/DeviceInfo");
                    if (DevInfoNode != null)
                    {
                        // Each of these attributes must exist. A missing one throws on the Value
                        // access, and the exception reaches OnInitialize's catch.
                        SmallImage = DevInfoNode.Attributes["ImageLarge"].Value;
                        CompanyImage = DevInfoNode.Attributes["CompanyLogo"].Value;
                        ProfilePath = DevInfoNode.Attributes["DDXMLFilePath"].Value;
                        ProductName = DevInfoNode.Attributes["ProductName"].Value;
                        ProductDescription = DevInfoNode.Attributes["DeviceFamily"].Value;
                        ProductSpecificLine = DevInfoNode.Attributes["MajorMinorVersion"].Value;
                        if (NotifyIdentificationArea != null)
                        {
                            NotifyIdentificationArea(this, null);
                        }
                    }
                }
            }
            // The second source is read only when the view model has at least one application
            // view.
            if (ViewModel.ApplicationArea.ApplicationViews.Count != 0)
            {
                var applicationViewWidgets = ViewModel.ApplicationArea.ApplicationViews[0];

                // Only the first control with the tag is used.
                ControlViewModel[] controls = applicationViewWidgets.FindControlsByTag("TAG_Identity");
                if (controls != null && controls.Length != 0)
                {
                    var controlIdentity = controls[0];
                    if (controlIdentity != null)
                    {
                        var valueIdentity = new XmlDocument();
                        valueIdentity.XmlResolver = null;
                        // The control's ToString result has to be an XML document with an Identity
                        // root.
                        valueIdentity.LoadXml(controlIdentity.ToString());
                        // An absolute path here, where the first source used a relative one. If no
                        // DeviceInfo element is found, the attribute reads below throw.
                        XmlNode DevInfoNode = valueIdentity.SelectSingleNode("/Identity/DeviceInfo");
                        SmallImage = DevInfoNode.Attributes["ImageLarge"].Value;
                        CompanyImage = DevInfoNode.Attributes["CompanyLogo"].Value;
                        ProfilePath = DevInfoNode.Attributes["DDXMLFilePath"].Value;
                        ProductName = DevInfoNode.Attributes["ProductName"].Value;
                        ProductDescription = DevInfoNode.Attributes["DeviceFamily"].Value;
                        ProductSpecificLine = DevInfoNode.Attributes["MajorMinorVersion"].Value;
                        if (NotifyIdentificationArea != null)
                        {
                            NotifyIdentificationArea(this, null);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when present, then lets the base dispose the child
            // controls.
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
          
            _toolStrip = new ToolStrip();
            _advancedApplicationArea = new AdvancedApplicationArea();
            _actionArea = new ActionArea();
            _statusArea = new PTKStatusArea();
            _identificationArea = new common.SIdentificationArea();
            _cmdEnableDisableIdentification = new ToolStripButton();
            _cmdEnableDisableNavigation = new ToolStripButton();
            SuspendLayout();
            // 
            // _toolStrip
            // 
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Items.AddRange(new ToolStripItem[] { _cmdEnableDisableIdentification, _cmdEnableDisableNavigation });
           
            _toolStrip.Location = new System.Drawing.Point(0, 0);
            _toolStrip.Name = "_toolStrip";
            _toolStrip.Padding = new Padding(0);
            _toolStrip.Size = new System.Drawing.Size(755, 25);
            _toolStrip.TabIndex = 1;
            // 
            // _cmdEnableDisableIdentification
            // 
            _cmdEnableDisableIdentification.CheckOnClick = true;
            _cmdEnableDisableIdentification.Checked = true;
            _cmdEnableDisableIdentification.Name = "_cmdEnableDisableIdentification";
            _cmdEnableDisableIdentification.Text = "Identification";
            _cmdEnableDisableIdentification.Click += _cmdEnableDisableIdentification_Click;
            // 
            // _cmdEnableDisableNavigation
            // 
            _cmdEnableDisableNavigation.CheckOnClick = true;
            _cmdEnableDisableNavigation.Name = "_cmdEnableDisableNavigation";
            _cmdEnableDisableNavigation.Text = "Navigation";
            _cmdEnableDisableNavigation.Click += _cmdEnableDisableNavigation_Click;
            // 
            // _advancedApplicationArea
            // 
            _advancedApplicationArea.Dock = DockStyle.Fill;
            _advancedApplicationArea.Location = new System.Drawing.Point(0, 25);
            _advancedApplicationArea.Name = "_advancedApplicationArea";
            _advancedApplicationArea.NavigationAreaVisible = false;
            _advancedApplicationArea.Size = new System.Drawing.Size(755, 268);
            _advancedApplicationArea.TabIndex = 2;
            // 
            // _actionArea
            // 
            _actionArea.Dock = DockStyle.Bottom;
            _actionArea.Location = new System.Drawing.Point(0, 293);
            _actionArea.Name = "_actionArea";
            _actionArea.Size = new System.Drawing.Size(755, 48);
            _actionArea.TabIndex = 3;
            // 
            // _statusArea
            // 
            _statusArea.Dock = DockStyle.Bottom;
            _statusArea.Location = new System.Drawing.Point(0, 341);
             _statusArea.Name = "_statusArea";
            _statusArea.Size = new System.Drawing.Size(755, 25);
            _statusArea.TabIndex = 4;
            _statusArea.TabStop = false;
            // 
            // _identificationArea
            // 
            _identificationArea.BackColor = System.Drawing.SystemColors.Window;
            _identificationArea.CompanyLogo = null;
            _identificationArea.CompanyLogoSizeMode = PictureBoxSizeMode.Normal;
            _identificationArea.DevicePicture = null;
            _identificationArea.DevicePictureSizeMode = PictureBoxSizeMode.CenterImage;
            _identificationArea.Dock = DockStyle.Top;
            _identificationArea.DtmSpecificArea = null;
            _identificationArea.Location = new System.Drawing.Point(0, 0);
            _identificationArea.Name = "_identificationArea";
            _identificationArea.Size = new System.Drawing.Size(755, 83);
            _identificationArea.TabIndex = 0;
            _identificationArea.TabStop = false;
            // 
            // OnlineUserInterface
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
        
          
            Controls.Add(_advancedApplicationArea);
            Controls.Add(_actionArea);
            Controls.Add(_statusArea);
            Controls.Add(_identificationArea);
            Controls.Add(_toolStrip);
            Name = "OnlineUserInterface";
            Size = new System.Drawing.Size(755, 366);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
