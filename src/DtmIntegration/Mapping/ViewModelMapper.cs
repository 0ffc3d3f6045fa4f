using System;
using System.Collections.Generic;
using System.Linq;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// The mainmapper class that connects between the xml entities of the presentation layer and the viewmodel representation of the DTM ui.
    /// </summary>
    public class ViewModelMapper
    {
        /// <summary>Holds an instance of the <see cref="IViewModelControlMapper"/> implementations for all supported controls.</summary>
        private ControlMappersLookup _controlMappers;

        /// <summary>Holds an instance of the <see cref="IApplicationViewDataMapper{TXmlEntity,TViewModelEntity}"/> implementations of all supported application views.</summary>
        private ApplicationViewMappersLookup _applicationViewMappers;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelMapper"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="textResources">The text resources.</param>
        public ViewModelMapper(DtmUiViewModel viewModel, TextResources textResources)
        {
            // The mapper lookups are not built here; they are created lazily on first access so
            // that overridden Register methods run only when a lookup is first needed.
            this.TextResources = textResources;
            this.ViewModel = viewModel;
        }

        /// <summary>
        /// Gets the control mappers.
        /// </summary>
        /// <value>
        /// The control mappers.
        /// </value>
        public ControlMappersLookup ControlMappers
        {
            get
            {
                // Lazy creation: the field is assigned before RegisterControlMappers runs, because
                // registration reads this same property and would otherwise recurse without end.
                if (this._controlMappers == null)
                {
                    this._controlMappers = new ControlMappersLookup();
                    this.RegisterControlMappers();
                }

                return this._controlMappers;
            }
        }

        /// <summary>
        /// Gets the application view mappers.
        /// </summary>
        /// <value>
        /// The application view mappers.
        /// </value>
        public ApplicationViewMappersLookup ApplicationViewMappers
        {
            get
            {
                // The field is set before registration for the same reason as the control mappers:
                // RegisterApplicationViewMappers reads this property.
                if (this._applicationViewMappers == null)
                {
                    this._applicationViewMappers = new ApplicationViewMappersLookup();
                    this.RegisterApplicationViewMappers();
                }

                return this._applicationViewMappers;
            }
        }

        /// <summary>
        /// Gets the text resources.
        /// </summary>
        /// <value>The text resources.</value>
        protected TextResources TextResources { get; private set; }

        /// <summary>The viewmodel representation of the DTM ui service.</summary>
        protected DtmUiViewModel ViewModel { get; private set; }

        /// <summary>
        /// Creates the view model for the application area of the DTM ui.
        /// </summary>
        /// <param name="applicationAreaInfo">The xml representation of the application area.</param>
        /// <exception cref="System.ArgumentNullException">Thrown in case the application area xml representation is null.</exception>
        public void CreateApplicationAreaViewModel(ApplicationAreaInfo applicationAreaInfo)
        {
            if (applicationAreaInfo == null)
            {
                throw new ArgumentNullException(nameof(applicationAreaInfo));
            }

            List<ApplicationViewBaseViewModel> applicationViewBaseViewModels = new List<ApplicationViewBaseViewModel>();

            // Create all available application views.
            foreach (ViewLayoutInfo viewLayoutInfo in applicationAreaInfo.ApplicationViews)
            {
                // Views whose layout type has no registered mapper are skipped silently, so an
                // unsupported view type yields no view model rather than an error.
                IApplicationViewDataMapper applicationViewDataMapper = this.ApplicationViewMappers.GetByLayoutType(viewLayoutInfo.GetType());
                if (applicationViewDataMapper != null)
                {
                    ApplicationViewBaseViewModel applicationViewBaseViewModel = applicationViewDataMapper.CreateViewModel(viewLayoutInfo, applicationAreaInfo);
                    applicationViewBaseViewModels.Add(applicationViewBaseViewModel);
                }
            }

            // The area is assembled fully and only then assigned, so the view model never exposes
            // a half-filled application area.
            ApplicationAreaViewModel applicationAreaViewModel = new ApplicationAreaViewModel()
            {
                EnableIconTooltip = applicationAreaInfo.EnableIconTooltip
            };

            // Add all available application views into the application area.
            applicationAreaViewModel.SetApplicationViews(applicationViewBaseViewModels);

            // Replacing the application area drops the old views; MyDtmController saves
            // CurrentViewId before a layout reload and restores it afterwards.
            this.ViewModel.ApplicationArea = applicationAreaViewModel;
        }

        /// <summary>
        /// Creates the view model for the navigation area of the DTM ui.
        /// </summary>
        /// <param name="navigationAreaInfo">The xml representation of the navigation area.</param>
        /// <exception cref="System.ArgumentNullException">Thrown in case the navigation area xml representation is null.</exception>
        public void CreateNavigationViewModel(NavigationAreaInfo navigationAreaInfo)
        {
            if (navigationAreaInfo == null)
            {
                throw new ArgumentNullException(nameof(navigationAreaInfo));
            }

            NavigationViewModel navigationViewModel = new NavigationViewModel();
            // MapNavigationElements returns null rather than an empty array when there are no
            // entries, so SetRootElements receives null in that case.
            NavigationElementViewModel[] rootItems = this.MapNavigationElements(navigationAreaInfo);
            navigationViewModel.SetRootElements(rootItems);

            this.ViewModel.Navigation = navigationViewModel;
        }

        /// <summary>
        /// Maps the xml representation of the control data with all controls of the the DTM.
        /// </summary>
        /// <param name="controlDataInfos">The xml representation of the control data.</param>
        /// <exception cref="System.ArgumentNullException">Thrown in case the control data xml representation is null.</exception>
        public void MapControlData(ControlDataInfo[] controlDataInfos)
        {
            if (controlDataInfos == null)
            {
                throw new ArgumentNullException(nameof(controlDataInfos));
            }

            // This method assumes CreateApplicationAreaViewModel has already run; with no
            // application area the lookup below throws.
            var applicationAreaViewModel = this.ViewModel.ApplicationArea;

            // Iterate through the current control data and assign the data to the controls according their tag.
            foreach (ControlDataInfo controlDataInfo in controlDataInfos)
            {
                // One tag may be bound to several controls, and each gets the same data; a null
                // result means no control carries the tag.
                ControlViewModel[] controlViewModels = applicationAreaViewModel.FindControlsByTag(controlDataInfo.Tag);

                if (controlViewModels != null)
                {
	                foreach (ControlViewModel controlViewModel in controlViewModels)
	                {
		                // The mapper is chosen by the runtime view model type, so a control type
		                // without a registered mapper keeps its previous data.
		                var controlMapper = this.ControlMappers.GetByViewModelType(controlViewModel.GetType());

		                if (controlMapper != null)
		                {
			                controlMapper.MapControlData(controlDataInfo, controlViewModel);
		                }
	                }

                }
            }
        }

        /// <summary>
        /// Maps the the DTM status info.
        /// </summary>
        /// <param name="dtmInfo">The status information.</param>
        public void MapDtmStatusInfo(DtmInfo dtmInfo)
        {
            // Set the communication progress of the DTM.
            if (dtmInfo.IsCommunicatingSpecified)
            {
                // Each status field is applied only when present, so a partial status update
                // leaves the other fields unchanged.
                this.ViewModel.StatusArea.CommunicationInProgress = dtmInfo.IsCommunicating;
            }

            if (!string.IsNullOrEmpty(dtmInfo.State))
            {
                // The parse ignores case, but an unknown state name makes Enum.Parse throw
                // ArgumentException.
                var state = (Constants.DtmState)Enum.Parse(typeof(Constants.DtmState), dtmInfo.State, true);

                switch (state)
                {
                    case Constants.DtmState.Online:
                        this.ViewModel.StatusArea.ConnectionState = ConnectionState.Online;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(DefaultStrings.SB_TEXT_CONNECTED);
                        break;
                    case Constants.DtmState.GoingOnline:
                        this.ViewModel.StatusArea.ConnectionState = ConnectionState.GoingOnline;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(DefaultStrings.SB_TEXT_CONNECTING);
                        break;
                    case Constants.DtmState.Aborted:
                        this.ViewModel.StatusArea.ConnectionState = ConnectionState.Aborted;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(DefaultStrings.SB_TEXT_DISTURBED);
                        break;
                    case Constants.DtmState.GoingOffline:
                        this.ViewModel.StatusArea.ConnectionState = ConnectionState.GoingOffline;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTING);
                        break;
                    // Any parsed state not listed above, including an explicit offline state, is
                    // shown as offline.
                    default:
                        this.ViewModel.StatusArea.ConnectionState = ConnectionState.Offline;
                        this.ViewModel.StatusArea.ConnectionStateText = this.TextResources.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTED);
                        break;
                }
            }

            // Set the date set state of the DTM instance.
            if (!string.IsNullOrEmpty(dtmInfo.DataSetState))
            {
                // As above, an unknown data set state name makes Enum.Parse throw.
                var state = (Constants.DataSetState)Enum.Parse(typeof(Constants.DataSetState), dtmInfo.DataSetState, true);

                switch (state)
                {
                    // Both valid and invalid modified states count as modified; every other state
                    // counts as unmodified.
                    case Constants.DataSetState.ValidModified:
                    case Constants.DataSetState.InvalidModified:
                        this.ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState.Modified;
                        break;
                    default:
                        this.ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState.Unmodified;
                        break;
                }
            }

            // Set the user level of the DTM instance.
            if (!string.IsNullOrEmpty(dtmInfo.UserLevel))
            {
                // Unlike the fields above, the user level is written only when the status area
                // exists.
                if (this.ViewModel.StatusArea != null)
                {
                    this.ViewModel.StatusArea.UserInfo = dtmInfo.UserLevel;
                }
            }

            if (dtmInfo.IsPrivateDialogEnabledSpecified)
            {
                this.ViewModel.PrivateDialogEnabled = dtmInfo.IsPrivateDialogEnabled;
            }

            if (!string.IsNullOrEmpty(dtmInfo.DtmName))
            {
                if (this.ViewModel.IdentificationArea != null)
                {
                    this.ViewModel.IdentificationArea.DeviceName = dtmInfo.DtmName;
                }
            }
        }

        /// <summary>
        /// Registers all <see cref="IViewModelControlMapper" /> implementations of the supported controls.
        /// </summary>
        protected virtual void RegisterControlMappers()
        {
            // Register all mappers and all their corresponding xml-entity types.
            this.ControlMappers.AddControlMapper<FdtTextControlInfo, ControlDataInfo, TextControlViewModel>(new TextControlDataMapper());
            // Each mapper is keyed by both its layout entity type and its view model type, so a
            // control type must be registered here to be created or updated.
            this.ControlMappers.AddControlMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>(new ComboBoxControlDataMapper());
            this.ControlMappers.AddControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>(new StaticTextControlDataMapper());
            this.ControlMappers.AddControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>(new CaptionControlDataMapper());
            this.ControlMappers.AddControlMapper<FdtImageControlInfo, ControlDataInfo, ImageControlViewModel>(new ImageControlDataMapper());
            this.ControlMappers.AddControlMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>(new BitEnumeratedControlDataMapper());
            this.ControlMappers.AddControlMapper<FdtOptionControlInfo, ControlDataInfo, OptionControlViewModel>(new OptionControlDataMapper());
            this.ControlMappers.AddControlMapper<FdtPackedAsciiControlInfo, ControlDataInfo, PackedAsciiControlViewModel>(new PackedAsciiControlDataMapper());
            this.ControlMappers.AddControlMapper<FdtButtonControlInfo, ControlDataInfo, ButtonControlViewModel>(new ButtonControlDataMapper());
            this.ControlMappers.AddControlMapper<FdtIpAddressControlInfo, ControlDataInfo, IpAddressControlViewModel>(new IpAddressControlDataMapper());
        }

        /// <summary>
        /// Registers all <see cref="IApplicationViewDataMapper{TXmlEntity,TViewModelEntity}"/> implementations of the supported views.
        /// </summary>
        protected virtual void RegisterApplicationViewMappers()
        {
            // Register all mappers and all their corresponding xml-entity types.
            this.ApplicationViewMappers.AddApplicationViewMapper<GenericViewInfo, GenericApplicationViewViewModel>(new GenericApplicationViewMapper(this));
            // The mappers receive this instance so they can reach the control mappers while
            // building their views.
            this.ApplicationViewMappers.AddApplicationViewMapper<TabbedViewInfo, GenericTabbedApplicationViewViewModel>(new TabbedApplicationViewMapper(this));
        }

        /// <summary>
        /// Copies one entry and then recurses through its children, so the navigation tree keeps
        /// the nesting depth of the XML.
        /// </summary>
        private static void MapNavigationElement(NavigationElementViewModel viewModelElement, EntryInfo xmlElement)
        {
            viewModelElement.Label = xmlElement.Label;
            viewModelElement.ApplicationViewId = xmlElement.AssignedApplicationViewId;

            // Child items are set only when the XML has an Entries collection; leaf entries keep
            // their default children.
            if (xmlElement.Entries != null)
            {
                var viewModelChildElements = new List<NavigationElementViewModel>();
                foreach (EntryInfo childElement in xmlElement.Entries)
                {
                    var viewModelChildElement = new NavigationElementViewModel();
                    MapNavigationElement(viewModelChildElement, childElement);

                    viewModelChildElements.Add(viewModelChildElement);
                }

                viewModelElement.SetChildItems(viewModelChildElements);
            }
        }

        /// <summary>
        /// Maps the xml entity with the corresponding view model entity of the <see cref="NavigationElementViewModel"/>.
        /// </summary>
        /// <param name="navigationAreaInfo">The xml representation of the navigation area.</param>
        private NavigationElementViewModel[] MapNavigationElements(NavigationAreaInfo navigationAreaInfo)
        {
            var rootElements = new List<NavigationElementViewModel>();

            if (navigationAreaInfo.Entries != null && navigationAreaInfo.Entries.Length > 0)
            {
                foreach (EntryInfo entryInfo in navigationAreaInfo.Entries)
                {
                    var viewModelParentElement = new NavigationElementViewModel();
                    MapNavigationElement(viewModelParentElement, entryInfo);

                    rootElements.Add(viewModelParentElement);
                }
            }

            // Null, not an empty array, signals that there are no root entries.
            return rootElements.Count > 0 ? rootElements.ToArray() : null;
        }
    }
}
