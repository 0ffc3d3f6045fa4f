/*
 * Builds a device-monitoring panel. The parameter tree and one MonitoringWidgetViewModel per
 * parameter come from the XML in the view model's Value. Dragging tree entries onto the right-hand
 * panel creates widgets, and the layout is written back as XML through ApplyValueFromString after
 * every add, move, removal or rate change. Later Value changes are routed by their root element:
 * "MonitoringWidgets" restores a saved layout once, and "Monitoring" responses copy device values
 * into the matching child view models by Id. While monitoring runs, a System.Timers.Timer resends
 * the request held in strXmltoDtm, but only after the previous response has arrived. Tree nodes
 * stay disabled while their widget is on the panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;
using ObriVan.Constants;
using ObriVan.DtmIntegration;
using ObriVan.Properties;
using PTKGenericCommonUI.Controls;
using PTKGenericCommonUI.Helpers;
using System.IO;
using System.Globalization;
using PTKGenericOfflineUI.Helpers;
using System.Linq;

namespace ObriVan.Views.MonitoringView
{
    public partial class MonitoringControl : FdtControl, IDtmUiArea<MonitoringControlViewModel>
    {
        /// <summary>
        /// One entry per parameter node built by CreateNodesRecursive. Incoming responses, saved
        /// layouts and dropped tree nodes are all matched against these entries by Tag, and the
        /// list is handed to the view model through AssignChildModels.
        /// </summary>
        private readonly List<MonitoringWidgetViewModel> childViewModels = new List<MonitoringWidgetViewModel>();
        private MonitoringControlViewModel viewModel;
        /// <summary>
        /// The widget whose name and range UpdateProperties shows in the Selected Parameter box.
        /// When it is null those labels are cleared. It is set by AddNode, by UpdateWidgets and by
        /// widget selection, and cleared whenever a control leaves the panel.
        /// </summary>
        private MonitoringWidget focusedMonitoringWidget = null;
        /// <summary>
        /// Last XML built for dispatch. ReadOnlineParameter resends whatever this holds on each
        /// tick, so the Monitoring request built by Start is polled only until a layout handler
        /// overwrites it.
        /// </summary>
        private string strXmltoDtm;
        /// <summary>
        /// Placement cursor for AlignControls. TsAutoAllignMenuClick resets it to (5, 0) before
        /// each alignment pass.
        /// </summary>
        private int startLocX = 12;
        private int startLocY = 12;
        /// <summary>
        /// Set once the full rebuild in UpdateProperty has finished. A saved layout is restored
        /// only while this is still false.
        /// </summary>
        private bool layoutInitialized;
        /// <summary>
        /// Makes the saved-layout restore happen at most once per control instance.
        /// </summary>
        private bool persistedWidgetsInitialized;
        /// <summary>
        /// Request gate. It is cleared just before a request is sent and set again when a response
        /// (good or error) comes back, so at most one request is outstanding.
        /// </summary>
        private bool isDataReceived;
        /// <summary>
        /// True from a successful Start until Stop, a cancel event, a disconnect or the fourth
        /// consecutive communication error.
        /// </summary>
        private bool isMonitoringStarted;
        /// <summary>
        /// Row state for AlignControls: isnew marks that the next widget opens a new row, and
        /// rowCount counts widgets placed in the current row.
        /// </summary>
        private bool isnew = false;
        private int rowCount = 0;
        private bool isBitStringDataType = false;

        /// <summary>
        /// Polling period in milliseconds, computed in ResumeTimer from the seconds shown in
        /// numSampleRate.
        /// </summary>
        private int timerInterval;

        /// <summary>
        /// Controller whose ThrowEvent stops monitoring through PboStopClickOnCancel. It is
        /// captured on each Start press.
        /// </summary>
        private MyDtmController EventThrower = null;
        private Dictionary<string, bool> BitStringDictionary = new Dictionary<string, bool>();
        /// <summary>
        /// Consecutive "Communication Error" responses. Any other response resets it to zero, and
        /// monitoring stops once it exceeds three while connected.
        /// </summary>
        private int communicationErrorCount = 0;
        /// <summary>
        /// Number of error displays since the last successful one. DisplayError resets it to zero
        /// on success.
        /// </summary>
        private int displayedErrorCount = 0;

        System.Threading.AutoResetEvent autoreset;
        System.Threading.TimerCallback callback;
        /// <summary>
        /// Created once in the constructor without an interval. ResumeTimer sets Interval and
        /// starts it, and each Elapsed handler stops it again.
        /// </summary>
        System.Timers.Timer timer;

        public MonitoringControl()
        {
            InitializeComponent();
            // Draws the canvas context menu with the tan colour table instead of the default
            // renderer.
            contextMenuStrip.Renderer = new ToolStripProfessionalRenderer(new CustomTanColorTable());
            // Every removal from the canvas, including the Clear All menu, goes through
            // Panel2ControlRemoved. That handler re-enables the tree node and re-persists the
            // layout.
            monitoingViewContainer.Panel2.ControlRemoved += Panel2ControlRemoved;
            // this control can be docked
            Dock = DockStyle.Fill;

            // Replaces the designer's fixed tooltip texts with resource strings.
            toolTipMonitoring.SetToolTip(buttonStart, Resources.Info_ClickToStartMonitoring);
            toolTipMonitoring.SetToolTip(buttonStop, Resources.Info_ClickToStopMonitoring);
            toolTipMonitoring.ShowAlways = true;
            // Clears the "##" placeholders set in the designer, so the Selected Parameter box is
            // blank until a widget is focused.
            lblParameterName.Text = string.Empty;
            lblMinValue.Text = string.Empty;
            lblMaxValue.Text = string.Empty;
            // AutoReset keeps its default here. Polling still depends on ResumeTimer, because
            // ReadOnlineParameter stops the timer on every tick.
            timer = new System.Timers.Timer();
            timer.Elapsed += ReadOnlineParameter;
        }

        /// <summary>
        /// Release the view model element we are attached to.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            // Safe to call repeatedly: after the first release viewModel is null and nothing
            // further happens.
            if (viewModel != null)
            {
                viewModel.PropertyChanged -= HandleViewModelPropertyChanged;

                // The DtmUiViewModel is found three Parent levels up, the same path
                // AttachViewModelElement used, so the handler removed here is the one that was
                // added.
                var dtmuiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
                if (dtmuiViewModel != null)
                {
                    dtmuiViewModel.StatusArea.PropertyChanged -= StatusAreaPropertyChanged;
                }

                // Once this is null, DispatchValue becomes a no-op, so layout changes are no
                // longer sent anywhere.
                viewModel = null;
            }
        }

        /// <summary>
        /// Attach this control to a view model.
        /// </summary>
        /// <param name="viewModelElement">The view model element to attach this control to.</param>
        public void AttachViewModelElement(MonitoringControlViewModel viewModelElement)
        {
            // Detaches any earlier view model first, so handlers are never subscribed twice when
            // the control is reattached.
            ReleaseViewModelElement();

            viewModel = viewModelElement;
            // A null viewModelElement throws here, because there is no guard.
            viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            // A null property name makes UpdateProperty rebuild the tree and request the saved
            // layout.
            UpdateProperty(null);

            //add handler to check gui visibility
            var dtmuiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
            if (dtmuiViewModel != null)
            {
                dtmuiViewModel.StatusArea.PropertyChanged += StatusAreaPropertyChanged;
            }
        }

        public MonitoringControlViewModel ViewModelElement
        {
            get
            {
                return viewModel;
            }
        }

        /// <summary>
        /// Forwards each view model property change, by name, to UpdateProperty.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }


        /// <summary>
        /// Dispatches on the property name and on the XML root in Value. An empty name means a full
        /// rebuild; otherwise the root is "Monitoring" for poll responses or "MonitoringWidgets"
        /// for a saved layout.
        /// </summary>
        private void UpdateProperty(string propertyName)
        {
            // Null and empty names are treated alike, so AttachViewModelElement and any view model
            // that raises PropertyChanged with an empty name both cause a full rebuild.
            bool updateAll = string.IsNullOrEmpty(propertyName);

            if (updateAll)
            {
                // update control from the full value
                this.CreateParameterLayout(ViewModelElement.Value);
                // Runs before layoutInitialized is set. If the view model answers this dispatch
                // synchronously with MonitoringWidgets XML, the restore branch below still accepts
                // it; a layout arriving after the flag is set is ignored.
                this.PopulatePersistedValue();
                layoutInitialized = true;
                return;
            }

            // An empty Value is ignored. A non-empty one must be well-formed XML, or LoadXml
            // throws out of this handler.
            if (!string.IsNullOrEmpty(ViewModelElement.Value))
            {
                /* singular property/UI element update*/
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(ViewModelElement.Value);
                if (doc.DocumentElement != null)
                {
                    //update param group names
                    if (doc.DocumentElement.Name == "Monitoring")
                    {
                        // Only Value changes whose text begins with a Par element or the word
                        // Communication count as poll responses. For example "<Monitoring><Par
                        // Id=..." passes, while "<Monitoring/>" does not.
                        if (((propertyName == "Value"))
                            && (ViewModelElement.Value.StartsWith("<Monitoring><Par Id") || ViewModelElement.Value.StartsWith("<Monitoring>Communication")))
                        {
                            this.UpdateParameter(doc);
                            // Refreshes the range labels of the focused widget after values and
                            // scaling may have changed.
                            this.UpdateProperties();
                        }
                    }
                    else if (doc.DocumentElement.Name == "MonitoringWidgets")
                    {
                        // Both flags must still be false, which in practice limits the restore to
                        // a layout delivered during the initial rebuild.
                        if (this.persistedWidgetsInitialized == false && layoutInitialized == false)
                        {
                            this.UpdateWidgets(doc);
                            this.persistedWidgetsInitialized = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Recreates the widgets listed in a saved MonitoringWidgets document. Each Par element is
        /// matched to a child view model by Id, and the widget takes its type and location from the
        /// saved element and its range, scaling and value from the view model. A Par whose Id
        /// matches no view model is skipped silently.
        /// </summary>
        private void UpdateWidgets(XmlDocument monitoringParamDoc)
        {
            if (monitoringParamDoc == null)
            {
                return;
            }
            // The root must carry a TimerVal attribute; without it this line throws. The restored
            // rate is copied into RefreshTime as well.
            numSampleRate.Text = monitoringParamDoc.DocumentElement.Attributes["TimerVal"].Value;
            viewModel.RefreshTime = numSampleRate.Text;
            foreach (var infoChild in monitoringParamDoc.DocumentElement.ChildNodes)
            {
                XmlNode val = infoChild as XmlNode;
                foreach (var widgetViewModel in this.childViewModels)
                {
                    if (widgetViewModel.Tag == val.Attributes["Id"].Value)
                    {

                        // Saved "Digital" becomes "DigitalWithoutDecimals" for BitString
                        // parameters, so bit patterns are shown as whole numbers.
                        String widgetType = val.Attributes["WidgetType"].Value;
                        if (widgetType == "Digital")
                        {
                            if (widgetViewModel.DataTypeAsString.Equals("BitString", StringComparison.InvariantCultureIgnoreCase))
                            {
                                widgetType = "DigitalWithoutDecimals";
                            }
                            else
                            {
                                widgetType = "Digital";
                            }
                        }

                        MonitoringWidget gauge = new MonitoringWidget(widgetViewModel.Label, widgetType);
                        gauge.WidgetChangeEvent += new EventHandler(this.widget_WidgetChangeEvent);
                        gauge.Tag = widgetViewModel.Tag;
                        gauge.Name = widgetViewModel.Label;
                        gauge.MinValue = widgetViewModel.MinimumValue;
                        gauge.MaxValue = widgetViewModel.MaximumValue;
                        bool result = false;
                        // A scaling that contains "{" holds choice text rather than a factor and
                        // is shown as 1.
                        if (!widgetViewModel.UnitScaling.Contains("{"))
                        {
                            double scaling = 0;
                            result = double.TryParse(widgetViewModel.UnitScaling, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out scaling);
                            if (result)
                            {
                                // Rounds to seven decimals before display. For example 1.2345E-07
                                // becomes 1E-07, and the text stored is "1E-07".
                                var roundedScalingVal = Math.Round(scaling, 7);
                                gauge.UnitScaling = roundedScalingVal.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                gauge.UnitScaling = "1";
                            }
                        }
                        else
                        {
                            gauge.UnitScaling = "1";
                        }
                        result = false;
                        decimal parsedecimal = 0m;
                        // Negative and unparseable values both start the widget at "0". For
                        // example "-3.5" shows as 0 until the first poll response.
                        result = decimal.TryParse(widgetViewModel.CurrentDisplayValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out parsedecimal);
                        if (result)
                        {
                            if (parsedecimal >= 0m)
                            {
                                gauge.CurrentValue = parsedecimal.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                gauge.CurrentValue = "0";
                            }
                        }
                        else
                        {
                            gauge.CurrentValue = "0";
                        }
                        // A "DigitalWithoutDecimals" name matches none of these checks, so for it
                        // the type comes only from the constructor argument.
                        if (widgetType == "Gauge")
                        {
                            gauge.WidgetType = MonitoringWidgetType.Gauge;
                        }
                        if (widgetType == "Linear")
                        {
                            gauge.WidgetType = MonitoringWidgetType.Linear;
                        }
                        if (widgetType == "Digital")
                        {
                            if (widgetViewModel.DataTypeAsString.Equals("BitString", StringComparison.InvariantCultureIgnoreCase))
                            {
                                gauge.WidgetType = MonitoringWidgetType.DigitalWithoutDecimals;
                            }
                            else
                            {
                                gauge.WidgetType = MonitoringWidgetType.Digital;
                            }
                        }
                        int locX = 0;
                        int locY = 0;
                        // AllowDecimalPoint lets "120.0" parse as 120, while "120.5" fails. Only
                        // the Y result decides whether the location is applied; if X alone fails,
                        // the widget is placed at x = 0.
                        bool locAttributeX = Int32.TryParse(val.Attributes["Location_X"].Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out locX);
                        bool locAttributeY = Int32.TryParse(val.Attributes["Location_Y"].Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out locY);

                        if (locAttributeY)
                        {
                            gauge.Location = new Point(locX, locY);
                        }
                        gauge.UnitName = widgetViewModel.UnitName;
                        gauge.AttachViewModelElement(widgetViewModel);
                        // Every widget is given a fixed 150 by 150 size regardless of its type.
                        gauge.Size = new Size(150, 150);
                        this.monitoingViewContainer.Panel2.Controls.Add(gauge);
                        gauge.Parent.MouseMove -= ParentMouseMove;
                        gauge.ControlSelectedEvent += MonitoringWidgetControlSelected;
                        gauge.IsOnline = isMonitoringStarted;
                        // The last restored widget becomes the focused one, so its range is what
                        // the Selected Parameter box shows.
                        focusedMonitoringWidget = gauge;
                        UpdateProperties();

                        // Disables the restored parameter's tree node so it cannot be dropped
                        // twice. Its group is disabled too once none of the group's children is
                        // enabled, which matches the rule in the drop handler.
                        ParameterTreeNode nodeToHide = FindTreeNodeRecursive(treeViewParameters.Nodes, gauge.ViewModelElement.Tag);
                        if (nodeToHide != null)
                        {
                            nodeToHide.Enabled = false;
                            var parent = nodeToHide.Parent as ParameterTreeNode;
                            if (parent != null)
                            {
                                bool parentEnabledStatus = true;
                                foreach (var treeNodeRecursive in parent.Nodes)
                                {
                                    if (((ParameterTreeNode)(treeNodeRecursive)).Enabled)
                                    {
                                        parentEnabledStatus = false;
                                        break;
                                    }
                                }
                                if (parentEnabledStatus)
                                {
                                    parent.Enabled = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the layout XML with the current rate and sends it. The widgetInfo argument is
        /// not read.
        /// </summary>
        private void UpdateWidgetTypeChanged(String widgetInfo)
        {
            this.strXmltoDtm = this.GetLayoutWidgets("MonitoringWidgets", numSampleRate.Value.ToString(CultureInfo.InvariantCulture));
            this.DispatchValue(this.strXmltoDtm);
        }

        /// <summary>
        /// Applies one poll response. An error response counts toward the stop threshold. A normal
        /// response copies Val, Scale and Choices into every child view model with a matching Id.
        /// The finally block restarts polling in both cases while monitoring is still running.
        /// </summary>
        private void UpdateParameter(XmlDocument monitoringParamDoc)
        {
            try
            {
                // The whole document text is searched, so the error marker is found wherever it
                // appears.
                if (monitoringParamDoc.InnerXml.Contains("Communication Error"))
                {
                    var dtmuiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
                    communicationErrorCount++;
                    // Monitoring stops on the fourth consecutive error while connected. Errors one
                    // to three change nothing visible and polling continues; the fourth calls
                    // PboStopClick, which clears isMonitoringStarted, so neither resume below
                    // restarts the timer.
                    if (dtmuiViewModel.StatusArea.ConnectionState == ConnectionState.Connected && communicationErrorCount > 3)
                    {
                        communicationErrorCount = 0;
                        PboStopClick(null, null);
                        this.DisplayError(Resources.Communiaction_Error);
                    }
                    if (isMonitoringStarted)
                    {
                        isDataReceived = true;
                        ResumeTimer();
                    }
                    return;
                }
                communicationErrorCount = 0;
                // Number of controls on the canvas before this response was applied. It is used
                // only in the status test after the loop.
                int countPrevDataGathered = monitoingViewContainer.Panel2.Controls.Count;
                int countCurrDataGathered = 0;
                foreach (var infoChild in monitoringParamDoc.DocumentElement.ChildNodes)
                {
                    countCurrDataGathered++;
                    XmlNode val = infoChild as XmlNode;
                    if (val != null && val.Name == "Par")
                    {
                        foreach (var widgetViewModel in this.childViewModels)
                        {
                            if (widgetViewModel.Tag == val.Attributes["Id"].Value)
                            {
                                // A Par without Val leaves its view model untouched, even when
                                // Scale or Choices are present.
                                if (val.Attributes["Val"] != null)
                                {
                                    if (val.Attributes["Scale"] != null)
                                    {
                                        widgetViewModel.UnitScaling = val.Attributes["Scale"].Value;
                                    }

                                    // The Choices attribute is read with no null check, so a Par
                                    // without it throws. The empty catch then skips the remaining
                                    // Par elements of this response.
                                    String choicesval = val.Attributes["Choices"].Value;
                                    if (choicesval != null)
                                    {
                                        Dictionary<String, String> returnValue = CreateChoices(choicesval);
                                        if (returnValue != null)
                                        {
                                            widgetViewModel.InvalidValues = returnValue;
                                        }
                                    }
                                    widgetViewModel.Value = val.Attributes["Val"].Value;
                                    // The display text is derived from the raw value just stored,
                                    // so Value must be set first.
                                    widgetViewModel.CurrentDisplayValue = widgetViewModel.GetDisplayValue(widgetViewModel.Value, false);

                                    // Toggle is flipped on every received value, so it changes
                                    // even when Val repeats the previous reading.
                                    if (widgetViewModel.Toggle)
                                    {
                                        widgetViewModel.Toggle = false;
                                    }
                                    else
                                    {
                                        widgetViewModel.Toggle = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // Shows "Synchronized" unless the canvas had widgets and the response had no child
                // nodes. For example, an empty Monitoring element with three widgets on the canvas
                // leaves the label as it was.
                if (countPrevDataGathered == 0 || countCurrDataGathered != 0)
                {
                    DisplayError(null);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after the early return for errors as well. Together with the 790 path this
                // means polling restarts after any response unless monitoring was stopped in the
                // meantime.
                if (isMonitoringStarted)
                {
                    isDataReceived = true;
                    this.ResumeTimer();
                }
            }
        }
        /// <summary>
        /// Called from the timer thread with each response, so the call is marshalled to the UI
        /// thread first.
        /// </summary>
        private void DisplayError(String p)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<String>(DisplayError), new object[] { p });
                return;
            }
            // A null or empty message means success: the error count is reset and the label turns
            // green. Any other text is shown as a red communication error.
            if (string.IsNullOrEmpty(p))
            {
                displayedErrorCount = 0;
                lbl_MonitoringState.Text = "Synchronized";
                lbl_MonitoringState.ForeColor = Color.Green;
            }
            else
            {
                displayedErrorCount++;
                lbl_MonitoringState.Text = "Communication Error";
                lbl_MonitoringState.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Parses the full parameter description and builds the tree and child view models from its
        /// top-level children. Layout is suspended while nodes are added. Malformed XML throws from
        /// LoadXml.
        /// </summary>
        private void CreateParameterLayout(string strGridXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strGridXml);
            if (doc.DocumentElement != null)
            {
                XmlNodeList paramsGrpList = doc.DocumentElement.ChildNodes;
                SuspendLayout();
                //method to create Param group Nodes
                CreateNodesRecursive(paramsGrpList, null);
                // The view model gets the list only after recursion has finished, so every
                // parameter, at any depth, is included.
                ViewModelElement.AssignChildModels(childViewModels);
                //sort alphabetically
                treeViewParameters.Sort();

                ResumeLayout();

            }
        }
        /// <summary>
        /// Sends a fixed request string through the view model. A MonitoringWidgets reply raised
        /// synchronously during this call is picked up by UpdateProperty's restore branch.
        /// </summary>
        private void PopulatePersistedValue()
        {
            DispatchValue("MonitroingWidgets");
        }

        /// <summary>
        /// This method is used to create choices
        /// </summary>
        /// <param name="choices"></param>
        /// <returns></returns>
        private Dictionary<String, String> CreateChoices(String choices)
        {
            String strchoices = choices.Trim();
            if (String.IsNullOrEmpty(choices))
            {
                return null;
            }

            var choicesValDic = new Dictionary<String, String>();
            if (!strchoices.StartsWith("{") || !strchoices.EndsWith("}"))
            {
                return null;
            }

            String[] choicesSplit = strchoices.Split(new[] { '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
            String strDisplayVal = choicesSplit[0];
            String strValue = choicesSplit[1];

            var displayVal = strDisplayVal.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            var value = strValue.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

            if (displayVal.Length != value.Length)
            {
                return null;
            }
            for (int i = 0; i < displayVal.Length; i++)
            {
                String val = displayVal[i].Replace("--", ":");
                choicesValDic.Add(value[i], val);
            }
            return choicesValDic;
        }

        /// <summary>
        /// Walks the XML depth first. ParamGroup elements become tree nodes, and Par elements
        /// become a view model plus a leaf node under the current group. Groups that end up with no
        /// children are removed, so only groups with parameters remain.
        /// </summary>
        private void CreateNodesRecursive(XmlNodeList paramsGrpList, TreeNode rootNode)
        {
            isBitStringDataType = false;
            foreach (var infoChild in paramsGrpList)
            {
                XmlNode val = infoChild as XmlNode;
                if (val != null && val.Name == "ParamGroup")
                {
                    ParameterTreeNode node = new ParameterTreeNode();
                    if (val.Attributes != null)
                    {
                        node.Tag = val.Attributes["UniqueID"].Value;
                        node.Text = val.Attributes["Name"].Value;
                    }
                    if (rootNode == null)
                    {
                        treeViewParameters.Nodes.Add(node);
                    }
                    else
                    {
                        rootNode.Nodes.Add(node);
                    }
                    CreateNodesRecursive(val.ChildNodes, node);
                    // A group that ends up with no children is removed from the level it was added
                    // to, so nested groups go too.
                    if (node.Nodes.Count == 0)
                    {
                        node.Remove();
                    }
                }
                // The Type and Choices attributes must exist on every Par, or reading Value throws
                // and the whole layout build fails.
                if (val.Name == "Par")
                {
                    string dataTypeParameter = val.Attributes["Type"].Value;
                    String choices = val.Attributes["Choices"].Value;
                    // Parameters of type "struct" and parameters with an empty type get neither a
                    // view model nor a tree node.
                    if (!dataTypeParameter.Equals("struct") && !String.IsNullOrEmpty(dataTypeParameter))
                    {

                        ParameterTreeNode node = new ParameterTreeNode();
                        MonitoringWidgetViewModel monitoringWidget = new MonitoringWidgetViewModel(ParameterEntryType.Parameter);
                        monitoringWidget.Tag = val.Attributes["Id"].Value;
                        monitoringWidget.Label = val.Attributes["Name"].Value;
                        Dictionary<String, String> returnValue;
                        if (choices != null)
                        {
                            returnValue = CreateChoices(choices);
                            if (returnValue != null)
                            {
                                monitoringWidget.InvalidValues = returnValue;
                            }
                        }
                        // Drops any choice whose key is the empty string, so it never matches a
                        // received value.
                        if (monitoringWidget.InvalidValues.ContainsKey(string.Empty))
                            monitoringWidget.InvalidValues.Remove(string.Empty);
                        monitoringWidget.Value = val.Attributes["DefVal"].Value;
                        monitoringWidget.Unit = val.Attributes["Unit"].Value;
                        if (val.Attributes["Type"] != null)
                        {
                            monitoringWidget.DataTypeAsString = val.Attributes["Type"].Value;
                        }

                        if (monitoringWidget.DataTypeAsString != null)
                        {
                            if (!string.IsNullOrEmpty(monitoringWidget.DataTypeAsString))
                            {
                                var minmax = MinMaxHelper.GetRangeforIECType(monitoringWidget.DataTypeAsString);
                            }
                            // For BitString the range comes from the Size attribute in bits. For
                            // example Size 8 gives Min 0 and Max 255 (2^8 - 1). Without a Size
                            // attribute, the min and max are left at the view model's own values.
                            if (monitoringWidget.DataTypeAsString.Equals("BitString", StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (val.Attributes["Size"] != null)
                                {
                                    uint size = uint.Parse(val.Attributes["Size"].Value);
                                    monitoringWidget.MinimumValue = "0";
                                    monitoringWidget.MaximumValue = (Math.Pow(2, size) - 1).ToString(CultureInfo.InvariantCulture);
                                    isBitStringDataType = true;
                                }
                            }
                            else
                            {
                                isBitStringDataType = false;
                                monitoringWidget.MaximumValue = val.Attributes["Max"].Value;
                                monitoringWidget.MinimumValue = val.Attributes["Min"].Value;
                            }
                        }
                        else
                        {
                            isBitStringDataType = false;
                            monitoringWidget.MaximumValue = val.Attributes["Max"].Value;
                            monitoringWidget.MinimumValue = val.Attributes["Min"].Value;
                        }
                        monitoringWidget.UnitScaling = val.Attributes["Scale"].Value;
                        monitoringWidget.ParameterDescription = val.Attributes["Desc"].Value;
                        var scalingValue = val.Attributes["Scale"].Value;
                        //limit decimal to six places 
                        var roundedScalingVal = Math.Round(double.Parse(scalingValue, CultureInfo.InvariantCulture), 6);
                        monitoringWidget.UnitScaling = roundedScalingVal.ToString(CultureInfo.InvariantCulture);
                        node.Tag = monitoringWidget.Tag;
                        node.Text = val.Attributes["Name"].Value;
                        childViewModels.Add(monitoringWidget);
                        // A Par directly under the root gets a view model but no tree node, so it
                        // cannot be dragged onto the canvas.
                        if (rootNode != null)
                        {
                            rootNode.Nodes.Add(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a drag from the parameter tree. It refuses when the canvas already holds 20
        /// controls, when the node is disabled or not draggable, or while monitoring runs. The drag
        /// image is built from the parameter icon plus the node text.
        /// </summary>
        private void TreeViewParametersItemDrag(object sender, ItemDragEventArgs e)
        {
            ParameterTreeNode node = e.Item as ParameterTreeNode;
            // The limit counts every control on the canvas. Reaching 20 only shows an information
            // dialog, and only when the owning OnlineUserInterface four Parent levels up and its
            // controller exist.
            if (monitoingViewContainer.Panel2.Controls.Count >= 20)
            {
                var owningControl = this.Parent.Parent.Parent.Parent as OnlineUserInterface;
                if (owningControl != null)
                {
                    var dtmController = owningControl.GetOnlineUIController();
                    if (dtmController != null)
                    {
                        dtmController.ShowPrivateDialog(PrivateDialogMessageType.Information, Resources.Title_Monitoring, Resources.Message_MaximumParametersReached) ;
                    }
                }
                return;
            }
            if (node != null)
            {
                if (!node.Enabled || !node.Draggable)
                    return;
            }
            if (!isMonitoringStarted)
            {
                TreeNode treeNode = e.Item as TreeNode;

                if (treeNode == null)
                    return;

                imageListDrag.Images.Clear();

                // The image width adds the tree indent, because the icon is drawn in that space to
                // the left of the text.
                imageListDrag.ImageSize = new Size(treeNode.Bounds.Size.Width + treeViewParameters.Indent, treeNode.Bounds.Height);

                //Get bitmap using the size of the treenode and indent of tree view
                var rectangle = treeNode.Bounds;
                {
                    Bitmap returnBitmap = new Bitmap(rectangle.Width + treeViewParameters.Indent, treeNode.Bounds.Height);

                    Graphics graphics = Graphics.FromImage(returnBitmap);

                    graphics.DrawImage(Resources.Parameter, 0, 0);

                    using (var textBrush = new SolidBrush(treeViewParameters.ForeColor))
                    {
                        // Text starts at x = Indent, just right of the icon drawn at the origin.
                        graphics.DrawString(treeNode.Text, treeViewParameters.Font, textBrush, treeViewParameters.Indent, 1);
                    }
                    graphics.Dispose();

                    imageListDrag.Images.Add(returnBitmap);

                    Point pt = treeViewParameters.PointToClient(Control.MousePosition);

                    // Keeps the cursor at the same spot on the image as on the node. For example,
                    // the cursor at x 60 with indent 19 over a node starting at x 40 gives a
                    // hotspot of 39.
                    int dragX = pt.X + treeViewParameters.Indent - treeNode.Bounds.Left;

                    int dragY = pt.Y - treeNode.Bounds.Top;

                    // The drag starts only if the drag image could be started. DoDragDrop blocks
                    // until the drop ends, so the EndDrag call always follows the drop handler.
                    if (DragHelper.ImageList_BeginDrag(imageListDrag.Handle, 0, dragX, dragY))
                    {

                        // begin dragging image
                        treeViewParameters.DoDragDrop(e.Item, DragDropEffects.Move);
                        // end dragging image
                        DragHelper.ImageList_EndDrag();
                    }
                    // Runs after DoDragDrop has returned, so any widgets added by the drop are
                    // already in the persisted layout. It also runs when the drag image did not
                    // start.
                    this.strXmltoDtm = this.GetLayoutWidgets("MonitoringWidgets", numSampleRate.Value.ToString(CultureInfo.InvariantCulture));
                    this.DispatchValue(strXmltoDtm);
                }
            }
        }

        /// <summary>
        /// Shows the drag image when the drag enters the canvas.
        /// </summary>
        private void MonitoingViewContainerPanel2DragEnter(object sender, DragEventArgs e)
        {
            // Screen coordinates, converted as in DragOver.
            Point clientPoint = PointToClient(new Point(e.X, e.Y));
            // Screen coordinates are made client-relative and then offset by the panel position,
            // so the image lines up with the cursor over the canvas.
            DragHelper.ImageList_DragEnter(monitoingViewContainer.Panel2.Handle, clientPoint.X - monitoingViewContainer.Panel2.Left, clientPoint.Y - monitoingViewContainer.Panel2.Top);
        }

        private void MonitoingViewContainerPanel2MouseClick(object sender, MouseEventArgs e)
        {
            // Writes the click position to the console only.
            Console.WriteLine(e.X);
            Console.Write(e.Y);
        }

        private void MonitoingViewContainerPanel2MouseMove(object sender, MouseEventArgs e)
        {
            // Moving over the empty canvas refreshes the selection frames so that only the focused
            // widget keeps one.
            UnselectPrevious();
        }


        /// <summary>
        /// Turns a dropped tree node into widgets at the drop point. A group adds every enabled
        /// child and then auto-aligns them, because they would otherwise all share one location; a
        /// single parameter is added where it was dropped.
        /// </summary>
        private void MonitoingViewContainerPanel2DragDrop(object sender, DragEventArgs e)
        {
            SplitterPanel owner = sender as SplitterPanel;

            //assign drop position
            Point pt = new Point(e.X, e.Y);
            // Drop coordinates arrive in screen space and are converted to the panel, so the
            // widget's top-left corner lands at the cursor.
            pt = owner.PointToClient(pt);

            //retrieve the parameter control data
            ParameterTreeNode nodeData = e.Data.GetData(typeof(ParameterTreeNode)) as ParameterTreeNode;

            if (nodeData != null)
            {
                if (nodeData.Nodes.Count > 0)
                {
                    // The group is disabled before its children are added, so it cannot be dropped
                    // again.
                    nodeData.Enabled = false;
                    foreach (ParameterTreeNode node in nodeData.Nodes)
                    {
                        if (node.Enabled)
                        {
                            // Add node to the Panel
                            AddNode(pt, node);
                        }
                    }
                    TsAutoAllignMenuClick(null, null);
                }
                else
                {
                    AddNode(pt, nodeData);
                    // Leaf nodes are only ever created under a group, so Parent is set here. The
                    // group is disabled once none of its children is still enabled.
                    var parent = nodeData.Parent as ParameterTreeNode;
                    bool parentEnabledStatus = true;
                    foreach (var treeNodeRecursive in parent.Nodes)
                    {
                        if (((ParameterTreeNode)(treeNodeRecursive)).Enabled)
                        {
                            parentEnabledStatus = false;
                            break;
                        }
                    }
                    if (parentEnabledStatus)
                    {
                        parent.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// This methods creates a monitoring widget in monitoringPanel2 of splitter container
        /// and sets its corresponding attributes
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="nodeData"></param>
        private void AddNode(Point pt, ParameterTreeNode nodeData)
        {
            MonitoringWidget monitoringWidget = null;
            nodeData.Enabled = false;
            foreach (var widgetViewModel in this.childViewModels)
            {

                if (widgetViewModel.Tag == nodeData.Tag.ToString())
                {
                    // A scaling other than exactly "1" gets the default widget type. Scaling "1"
                    // gets a display without decimals; for example "0.1" keeps decimals, while "1"
                    // does not.
                    if (!widgetViewModel.UnitScaling.Equals("1", StringComparison.InvariantCultureIgnoreCase))
                    {
                        monitoringWidget = new MonitoringWidget(nodeData.Text);
                    }
                    else
                    {
                        monitoringWidget = new MonitoringWidget(nodeData.Text, "DigitalWithoutDecimals");
                    }
                    monitoringWidget.Tag = nodeData.Tag.ToString();
                    monitoringWidget.Name = widgetViewModel.Label;

                    bool result = false;
                    if (!widgetViewModel.UnitScaling.Contains("{"))
                    {
                        double scaling = 0;
                        result = double.TryParse(widgetViewModel.UnitScaling, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out scaling);
                        if (result)
                        {
                            var roundedScalingVal = Math.Round(scaling, 7);
                            monitoringWidget.UnitScaling = roundedScalingVal.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            monitoringWidget.UnitScaling = "1";
                        }
                    }
                    else
                    {
                        monitoringWidget.UnitScaling = "1";
                    }
                    // The range is shown only when the stored minimum equals the actual minimum
                    // and the type is not STRING; otherwise it stays empty. The maximum below
                    // follows the same rule.
                    if (widgetViewModel.MinimumValue == widgetViewModel.ActualMinimumValue && !widgetViewModel.DataTypeAsString.Equals("STRING", StringComparison.InvariantCultureIgnoreCase))
                    {
                        monitoringWidget.MinValue = widgetViewModel.MinimumValue;
                    }
                    else
                    {
                        monitoringWidget.MinValue = string.Empty;
                    }
                    if (widgetViewModel.MaximumValue == widgetViewModel.ActualMaximumValue && !widgetViewModel.DataTypeAsString.Equals("STRING", StringComparison.InvariantCultureIgnoreCase))
                    {
                        monitoringWidget.MaxValue = widgetViewModel.MaximumValue;
                    }
                    else
                    {
                        monitoringWidget.MaxValue = string.Empty;
                    }
                    result = false;
                    decimal parsedecimal = 0m;
                    // Starts from the stored Value. Negative numbers show 0, unparseable
                    // non-string values show 0, and unparseable STRING values show "Blank".
                    result = decimal.TryParse(widgetViewModel.Value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out parsedecimal);
                    if (result)
                    {
                        if (parsedecimal >= 0m)
                        {
                            monitoringWidget.CurrentValue = parsedecimal.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            monitoringWidget.CurrentValue = "0";
                        }
                    }
                    else
                    {
                        if (!widgetViewModel.DataTypeAsString.Equals("STRING", StringComparison.InvariantCultureIgnoreCase))
                        {
                            monitoringWidget.CurrentValue = "0";
                        }
                        else
                        {
                            monitoringWidget.CurrentValue = "Blank";
                        }
                    }
                    monitoringWidget.AttachViewModelElement(widgetViewModel);
                    // Stops at the first match, so a duplicate Tag in the list is never used.
                    break;
                }
            }
            monitoringWidget.Location = pt;
            monitoringWidget.Size = new Size(150, 150);
            this.monitoingViewContainer.Panel2.Controls.Add(monitoringWidget);
            monitoringWidget.Parent.MouseMove -= ParentMouseMove;
            monitoringWidget.ControlSelectedEvent += MonitoringWidgetControlSelected;
            // Widget changes are persisted through widget_WidgetChangeEvent. The new widget
            // follows the current monitoring state through IsOnline.
            monitoringWidget.WidgetChangeEvent += new EventHandler(this.widget_WidgetChangeEvent);
            monitoringWidget.IsOnline = isMonitoringStarted;
            focusedMonitoringWidget = monitoringWidget;
            focusedMonitoringWidget.Invalidate(true);
            UpdateProperties();
        }

        /// <summary>
        /// Raised by widgets when they change and called directly after auto-align. It persists the
        /// full layout with the current rate and replaces strXmltoDtm.
        /// </summary>
        private void widget_WidgetChangeEvent(object sender, EventArgs e)
        {
            this.strXmltoDtm = this.GetLayoutWidgets("MonitoringWidgets", numSampleRate.Value.ToString(CultureInfo.InvariantCulture));
            DispatchValue(this.strXmltoDtm);
        }


        /// <summary>
        /// Moves the drag image with the cursor, using the same coordinate conversion as DragEnter.
        /// </summary>
        private void MonitoingViewContainerPanel2DragOver(object sender, DragEventArgs e)
        {
            Point clientPoint = PointToClient(new Point(e.X, e.Y));

            DragHelper.ImageList_DragMove(clientPoint.X - monitoingViewContainer.Panel2.Left, clientPoint.Y - monitoingViewContainer.Panel2.Top);

            // Without a Move effect WinForms would not raise DragDrop on the canvas.
            e.Effect = DragDropEffects.Move;
        }

        private void ContextMenuStrip1Opening(object sender, CancelEventArgs e)
        {
            // An empty canvas gets no context menu, because both menu items act on widgets.
            if (monitoingViewContainer.Panel2.Controls.Count == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs once for each control removed from the canvas, including every widget removed by
        /// Clear All. It re-enables the widget's tree node and that node's group, detaches the
        /// widget from its view model, clears the focus and re-persists the remaining layout.
        /// </summary>
        private void Panel2ControlRemoved(object sender, ControlEventArgs e)
        {

            MonitoringWidget ctrl = e.Control as MonitoringWidget;

            if (ctrl != null)
            {
                //Activate Tree Node

                if (ctrl.ViewModelElement != null)
                {
                    ParameterTreeNode nodeToShow = FindTreeNodeRecursive(treeViewParameters.Nodes, ctrl.ViewModelElement.Tag);
                    if (nodeToShow != null)
                    {
                        nodeToShow.Enabled = true;
                        var parent = nodeToShow.Parent as ParameterTreeNode;
                        // The parent is dereferenced without a check; leaf nodes always sit under
                        // a group, as built in CreateNodesRecursive.
                        parent.Enabled = true;
                    }

                    ctrl.ReleaseViewModelElement();
                }
            }

            // Focus is cleared even when the removed control was not the focused widget, so the
            // Selected Parameter box empties.
            focusedMonitoringWidget = null;

            UpdateProperties();

            this.strXmltoDtm = this.GetLayoutWidgets("MonitoringWidgets", numSampleRate.Value.ToString(CultureInfo.InvariantCulture));
            this.DispatchValue(this.strXmltoDtm);
        }

        /// <summary>
        /// Refreshes the selection frames on mouse movement. The handler is never attached in this
        /// class, and AddNode and UpdateWidgets detach it from the panel.
        /// </summary>
        private void ParentMouseMove(object sender, MouseEventArgs e)
        {
            UnselectPrevious();
        }

        private void MonitoringControlEnter(object sender, EventArgs e)
        {
        }

        private void MonitoringControlLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts polling when the canvas has widgets and the device is connected. It builds the
        /// Monitoring request, locks the editing controls and marks the shared status area as busy.
        /// With no widgets or no connection it shows an information dialog instead.
        /// </summary>
        private void PboStartClick(object sender, EventArgs e)
        {
            strXmltoDtm = string.Empty;
            var owningControl = this.Parent.Parent.Parent.Parent as OnlineUserInterface;
            if (owningControl != null)
            {
                EventThrower = owningControl.GetOnlineUIController();
                if (EventThrower != null)
                {

                    // A cancel event from the controller stops monitoring through
                    // PboStopClickOnCancel. That handler does nothing when monitoring is not
                    // running. It is taken off first, so each press leaves it subscribed once.
                    EventThrower.ThrowEvent -= PboStopClickOnCancel;
                    EventThrower.ThrowEvent += PboStopClickOnCancel;
                }
            }
            // With no widgets the press ends here. If the controller cannot be found, the press
            // also falls through without starting, because the branches below require widgets.
            if (monitoingViewContainer.Panel2.Controls.Count < 1)
            {
                var highowningControl = this.Parent.Parent.Parent.Parent as OnlineUserInterface;
                if (highowningControl != null)
                {
                    var dtmController = highowningControl.GetOnlineUIController();
                    if (dtmController != null)
                    {
                        dtmController.ShowPrivateDialog(PrivateDialogMessageType.Information, Resources.Title_Monitoring, Resources.Message_NoParametersSelected);
                        return;
                    }
                }

            }
            else if (monitoingViewContainer.Panel2.Controls.Count > 0 && GetConnectionState() == ConnectionState.Connected)
            {
                // The poll request carries only Par elements with Id, type and location; the null
                // interval leaves out TimerVal.
                this.strXmltoDtm = this.GetLayoutWidgets("Monitoring", null);
                this.EnableControls(false);
                // ResumeTimer also sets isDataReceived, so the first tick is allowed to send the
                // request.
                this.ResumeTimer();
                lbl_MonitoringState.Text = "Synchronized";
                lbl_MonitoringState.ForeColor = Color.Green;

                var owningControl1 = this.Parent.Parent.Parent.Parent as OnlineUserInterface;
                if (owningControl1 != null)
                {
                    var dtmController = owningControl1.GetOnlineUIController();
                    if (dtmController != null)
                    {
                        dtmController.ViewModel.StatusArea.CommunicationInProgress = true;
                        dtmController.ViewModel.StatusArea.CommunicationInProgressText = "Monitoring in Progress";
                        dtmController.ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.MonitoringActive;
                        dtmController.ViewModel.StatusArea.DeviceDiagnosisStateText = "Diagnostics is active";
                    }
                }
            }
            else
            {
                var owningControl1 = this.Parent.Parent.Parent.Parent as OnlineUserInterface;
                if (owningControl1 != null)
                {
                    var dtmController = owningControl1.GetOnlineUIController();
                    if (dtmController != null)
                    {
                        dtmController.ShowPrivateDialog(PrivateDialogMessageType.Information, Resources.Title_Monitoring, Resources.Message_DeviceOfflineMonitoringNotPossible);
                    }
                }
            }
        }
        /// <summary>
        /// Restarts polling with the rate from numSampleRate, in seconds. For example 3 gives 3000
        /// ms, and the maximum of 30 gives 30000 ms. It also marks the last response as received
        /// and monitoring as running.
        /// </summary>
        private void ResumeTimer()
        {
            isDataReceived = true;
            timerInterval = (int)(numSampleRate.Value * 1000);
            this.timer.Interval = timerInterval;
            isMonitoringStarted = true;
            // Start is skipped when the timer is already enabled, so repeated resumes from the
            // response path keep a single timer.
            if (!timer.Enabled)
            {
                this.timer.Start();
            }
        }

        /// <summary>
        /// Stops polling and restores the idle state in this control and in the shared status area.
        /// It is also called from the timer thread and from error handling, with null or buttonStop
        /// as sender, so the call is marshalled to the UI thread first.
        /// </summary>
        private void PboStopClick(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(PboStopClick), new object[] { sender, e });
                return;
            }
            // The timer is stopped before the flag is cleared, so no new tick begins against a
            // half-reset state.
            this.PauseTimer();
            EnableControls(true);
            isMonitoringStarted = false;
            lbl_MonitoringState.Text = "Idle";
            var owningControl = this.Parent.Parent.Parent.Parent as OnlineUserInterface;
            if (owningControl != null)
            {
                var dtmController = owningControl.GetOnlineUIController();
                if (dtmController != null)
                {
                    dtmController.ViewModel.StatusArea.CommunicationInProgress = false;
                    dtmController.ViewModel.StatusArea.CommunicationInProgressText = String.Empty;
                    dtmController.ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.Idle;
                    // The deactivation text is translated through the controller rather than taken
                    // from a fixed string.
                    dtmController.ViewModel.StatusArea.DeviceDiagnosisStateText = dtmController.TranslateText(DefaultStrings.SB_TIPTEXT_DIAGNOSIS_DEACTIVATED);
                }
            }
        }


        private void PauseTimer()
        {
            this.timer.Stop();
        }

        /// <summary>
        /// Handler for the controller's ThrowEvent. It resets the same state as PboStopClick but
        /// colours the Idle label red. It does nothing when monitoring is not running, so repeated
        /// cancel events are harmless.
        /// </summary>
        private void PboStopClickOnCancel(object sender, EventArgs e)
        {
            if (isMonitoringStarted)
            {
                this.timer.Stop();
                EnableControls(true);
                isMonitoringStarted = false;
                lbl_MonitoringState.Text = "Idle";
                lbl_MonitoringState.ForeColor = Color.Red;
                var owningControl = this.Parent.Parent.Parent.Parent as OnlineUserInterface;
                if (owningControl != null)
                {
                    var dtmController = owningControl.GetOnlineUIController();
                    if (dtmController != null)
                    {
                        dtmController.ViewModel.StatusArea.CommunicationInProgress = false;
                        dtmController.ViewModel.StatusArea.CommunicationInProgressText = String.Empty;
                        dtmController.ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.Idle;
                        dtmController.ViewModel.StatusArea.DeviceDiagnosisStateText = dtmController.TranslateText(DefaultStrings.SB_TIPTEXT_DIAGNOSIS_DEACTIVATED);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each timer tick. Only one read request is outstanding at a time: the request is
        /// sent only after the previous response has set isDataReceived, and the timer is
        /// stopped until UpdateParameter calls ResumeTimer again. Because System.Timers.Timer
        /// raises Elapsed on a thread-pool thread, this handler does not run on the UI thread.
        /// </summary>
        public void ReadOnlineParameter(Object status, EventArgs args)
        {
            // The timer is always stopped first, whether or not a request goes out, so polling
            // continues only when a response arrives, within the request or later, or Start is
            // pressed.
            PauseTimer();
            // Losing the connection ends monitoring from this tick. The stop is marshalled to the
            // UI thread by PboStopClick.
            if (GetConnectionState() == ConnectionState.Connected)
            {
                if (isDataReceived)
                {
                    // Cleared before sending, because a response raised during DispatchValue sets
                    // it back to true through UpdateParameter. Clearing it afterwards would
                    // overwrite that and stall polling.
                    isDataReceived = false;
                    DispatchValue(strXmltoDtm);
                }
            }
            else//disable monitoring
            {
                isDataReceived = false;
                PboStopClick(buttonStop, null);
            }
        }

        /// <summary>
        /// Places one widget on a grid of rows of four. The first control on the canvas goes to (5,
        /// 0); each later widget moves right by its width plus 20. After the fourth widget in a
        /// row, the next row starts at x 5 and moves down by the widget height plus 30. With
        /// 150-pixel widgets: (5,0), (175,0), (345,0), (515,0), then (5,180).
        /// </summary>
        private void AlignControls(Control ctrl)
        {
            // The first-widget test compares Name, which is the parameter label, so a widget
            // sharing that label is also placed at (5, 0).
            if (monitoingViewContainer.Panel2.Controls[0].Name.Equals(ctrl.Name))
            {
                ctrl.Location = new Point(5, 0);
                rowCount = rowCount + 1;
                isnew = false;
                return;
            }
            startLocX = isnew ? startLocX : startLocX + ctrl.Width + 20;
            ctrl.Location = new Point(startLocX, startLocY);
            rowCount = rowCount + 1;
            // Integer division is 1 for rowCount 4 to 7. Because the count resets at 4, this fires
            // on exactly every fourth widget.
            if (rowCount / 4 == 1)
            {
                rowCount = 0;
                startLocX = 5;
                startLocY = startLocY + ctrl.Height + 30;
                isnew = true;
                return;
            }
            isnew = false;
        }

        private void TsdeleteAllMenuClick(object sender, EventArgs e)
        {
            // Each removal raises ControlRemoved, so the tree is re-enabled and the layout
            // re-persisted once per widget.
            monitoingViewContainer.Panel2.Controls.Clear();
        }

        /// <summary>
        /// Rearranges every widget into rows of four from (5, 0) in canvas control order, then
        /// persists the new positions.
        /// </summary>
        private void TsAutoAllignMenuClick(object sender, EventArgs e)
        {
            startLocX = 5;
            startLocY = 0;
            isnew = false;
            rowCount = 0;
            foreach (Control ctrl in monitoingViewContainer.Panel2.Controls)
            {
                MonitoringWidget monitoringWidget = ctrl as MonitoringWidget;
                if (monitoringWidget != null)
                {
                    AlignControls(monitoringWidget);
                }
            }
            widget_WidgetChangeEvent(this, e);
        }

        /// <summary>
        /// Delegate type used to marshal EnableControls onto the UI thread.
        /// </summary>
        private delegate void EnableControlsCallBack<T>(T parameter1);
        internal delegate void MethodInvoker<T, T1>(T parameter1, T1 parameter2);

        /// <summary>
        /// Switches between the editing state (enabled is true) and the monitoring state. Start,
        /// the rate box, Clear All and each widget's own controls follow enabled, while Stop is the
        /// inverse. It can be reached from timer threads, so it marshals itself first.
        /// </summary>
        private void EnableControls(bool enabled)
        {

            if (InvokeRequired)
            {
                Invoke(new EnableControlsCallBack<bool>(EnableControls), new object[] { enabled });
                return;
            }

            //other controls
            tsClearAllMenu.Enabled = enabled;
            buttonStart.Enabled = enabled;
            buttonStop.Enabled = !enabled;
            numSampleRate.Enabled = enabled;
            //disable widgets

            foreach (Control c in monitoingViewContainer.Panel2.Controls)
            {
                MonitoringWidget widget = c as MonitoringWidget;
                if (widget != null)
                {
                    widget.EnableControls(enabled);
                }
            }
            // A disabled picture button gets a dark background, because a PictureBox gives no
            // visual cue of its own when disabled.
            buttonStart.BackColor = buttonStart.Enabled ? Color.White : SystemColors.ControlDark;
            buttonStop.BackColor = buttonStop.Enabled ? Color.White : SystemColors.ControlDark;
        }

        /// <summary>
        /// The widget that raised the selection becomes the focus, its range is shown, and the
        /// other widgets' frames are hidden.
        /// </summary>
        private void MonitoringWidgetControlSelected(object sender, EventArgs e)
        {
            focusedMonitoringWidget = sender as MonitoringWidget;
            UpdateProperties();
            UnselectPrevious();
        }

        /// <summary>
        /// Shows the frame on the focused widget and hides the others, matching by Name. When no
        /// widget is focused, every widget shows its frame. Widgets sharing the focused widget's
        /// label are framed as well.
        /// </summary>
        private void UnselectPrevious()
        {
            try
            {
                foreach (Control ctrl in monitoingViewContainer.Panel2.Controls)
                {
                    MonitoringWidget widget = ctrl as MonitoringWidget;
                    if (widget != null)
                    {
                        if (focusedMonitoringWidget != null && !focusedMonitoringWidget.Name.Equals(widget.Name))
                        {
                            widget.HideFrame();
                        }
                        else
                        {
                            widget.DisplayFrame();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
             DisplayErrorMessage(ex.Message);
             Trace.WriteLine(ex.Message);

            }
        }

        private void DisplayErrorMessage(string p)
        {
        }

        /// <summary>
        /// Fills the Selected Parameter box from the focused widget and copies the current rate
        /// into RefreshTime. Minimum and maximum are formatted by size and by whether they contain
        /// a decimal point. Any exception, such as a UnitScaling that does not parse, leaves the
        /// labels as they were.
        /// </summary>
        private void UpdateProperties()
        {
            try
            {
                viewModel.RefreshTime = numSampleRate.Value.ToString(CultureInfo.InvariantCulture);

                if (focusedMonitoringWidget != null)
                {
                    double unitScaling = double.Parse(focusedMonitoringWidget.UnitScaling, CultureInfo.InvariantCulture);
                    lblParameterName.Text = focusedMonitoringWidget.Name;
                    double rangeMin = 0;
                    bool result = false;
                    try
                    {
                        result = double.TryParse(focusedMonitoringWidget.MinValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out rangeMin);
                    }
                    catch (Exception ex)
                    {
                        DisplayErrorMessage(ex.Message);
                        Trace.WriteLine("MonitoringControl.cs:UpdateProperties:Parsing Min Value : " + ex.Message);
                    }
                    // Values with a decimal point or more than six characters use fixed or
                    // scientific notation. For example "2.5" shows "02.50", and "-1000000" (below
                    // -99999) shows "-1.000e+006".
                    if ((focusedMonitoringWidget.MinValue.Contains(".") && result != false) || (focusedMonitoringWidget.MinValue.Length > 6 && result != false))
                    {
                        double lowrange = double.Parse(focusedMonitoringWidget.MinValue, CultureInfo.InvariantCulture);
                        if (lowrange < -99999d)
                        {
                            lblMinValue.Text = lowrange.ToString("e3", CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            lblMinValue.Text = lowrange.ToString("00.00", CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // Other parseable minimums are truncated to a whole number, so "100" stays
                        // "100". Unparseable text, such as an empty string, is shown unchanged.
                        if (result)
                        {
                            try
                            {
                                double minValue = double.Parse(focusedMonitoringWidget.MinValue, CultureInfo.InvariantCulture);
                                lblMinValue.Text = ((long)minValue).ToString(CultureInfo.InvariantCulture);
                            }
                            catch (FormatException exception)
                            {
                                DisplayErrorMessage(exception.Message);
                                lblMinValue.Text = string.Empty;
                                Trace.WriteLine("MonitoringControl.cs::UpdateProperties: " + exception.Message);
                            }
                        }
                        else
                        {
                            lblMinValue.Text = focusedMonitoringWidget.MinValue;
                        }
                    }
                    result = false;
                    try
                    {
                        result = double.TryParse(focusedMonitoringWidget.MaxValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out rangeMin);
                    }
                    catch (Exception ex)
                    {
                        DisplayErrorMessage(ex.Message);
                        Trace.WriteLine("MonitoringControl.cs:UpdateProperties:Parsing Max Value : " + ex.Message);
                    }
                    // Same rule as the minimum but with an upper bound of 100000. For example a
                    // BitString maximum of "4294967295" (32 bits) shows "4.295e+009".
                    if ((focusedMonitoringWidget.MaxValue.Contains(".") && result != false) || (focusedMonitoringWidget.MaxValue.Length > 6 && result != false))
                    {
                        double maxrange = double.Parse(focusedMonitoringWidget.MaxValue, CultureInfo.InvariantCulture);
                        if (maxrange > 100000d)
                        {
                            lblMaxValue.Text = maxrange.ToString("e3", CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            lblMaxValue.Text = maxrange.ToString("00.00", CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        if (result)
                        {
                            try
                            {
                                double max = double.Parse(focusedMonitoringWidget.MaxValue, CultureInfo.InvariantCulture);
                                lblMaxValue.Text = ((long)max).ToString(CultureInfo.InvariantCulture);
                            }
                            catch (FormatException exception)   
                            {
                             DisplayErrorMessage(exception.Message);
                                lblMaxValue.Text = string.Empty;
                                Trace.WriteLine("MonitoringControl.cs::UpdateProperties: " + exception.Message);
                            }
                        }
                        else
                        {
                            lblMaxValue.Text = focusedMonitoringWidget.MaxValue;
                        }
                    }
                }
                else
                {
                    lblParameterName.Text = string.Empty;
                    lblMinValue.Text = string.Empty;
                    lblMaxValue.Text = string.Empty;
                }
            }
            catch (Exception e)
            {
                DisplayErrorMessage(e.Message);
            }
        }


        /// <summary>
        /// Serialises the canvas as one element named by strXmlHeader, with one Par child per
        /// widget in panel control order. The shape is like &lt;MonitoringWidgets
        /// TimerVal="3"&gt;&lt;Par Id="..." WidgetType="Gauge" Location_X="5" Location_Y="0"
        /// /&gt;&lt;/MonitoringWidgets&gt;. TimerVal is written only when a non-empty interval is
        /// given.
        /// </summary>
        private string GetLayoutWidgets(string strXmlHeader, string strTimeInterVal)
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter))
                {
                    writer.WriteStartElement(strXmlHeader);
                    if (!string.IsNullOrEmpty(strTimeInterVal))
                    {
                        writer.WriteAttributeString("TimerVal", strTimeInterVal);
                    }
                    foreach (Control ctrl in monitoingViewContainer.Panel2.Controls)
                    {
                        MonitoringWidget nodeData = ctrl as MonitoringWidget;
                        if (nodeData != null)
                        {

                            writer.WriteStartElement("Par");
                            writer.WriteAttributeString("Id", nodeData.Tag.ToString());
                            writer.WriteAttributeString("WidgetType", nodeData.WidgetType.ToString());
                            writer.WriteAttributeString("Location_X", nodeData.Location.X.ToString(CultureInfo.InvariantCulture));
                            writer.WriteAttributeString("Location_Y", nodeData.Location.Y.ToString(CultureInfo.InvariantCulture));
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
                // The StringWriter is read only after the XmlWriter's using block has disposed it,
                // so all output has been flushed.
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// The single outlet to the view model. Nothing is sent while no view model is attached,
        /// for example after ReleaseViewModelElement.
        /// </summary>
        private void DispatchValue(String value)
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.ApplyValueFromString(value);
            }
        }

        private void TreeViewParametersBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {

        }

        /// <summary>
        /// Re-checks the connection on any status-area property change. NotConnected stops
        /// monitoring if it is running and sets the offline texts; every other state sets the
        /// connected, online-device texts. Exceptions are swallowed.
        /// </summary>
        private void StatusAreaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var dtmuiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
                if (dtmuiViewModel != null)
                {
                    ConnectionState connectionState = dtmuiViewModel.StatusArea.ConnectionState;
                    switch (connectionState)
                    {
                        case ConnectionState.NotConnected:
                            if (isMonitoringStarted)
                            {
                                PboStopClick(this.buttonStop, null);
                            }
                            var owningControl = this.Parent.Parent.Parent.Parent as OnlineUserInterface;
                            if (owningControl != null)
                            {
                                MyDtmController dtmController = owningControl.GetOnlineUIController();
                                if (dtmController != null)
                                {
                                    dtmController.ViewModel.StatusArea.ConnectionStateText = dtmController.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTED);
                                    dtmController.ViewModel.StatusArea.DataSource = DataSource.Offline;
                                    dtmController.ViewModel.StatusArea.DataSourceText = dtmController.TranslateText(DefaultStrings.SB_TEXT_DATASET);
                                }
                            }
                            break;
                        default:
                            var owningControl1 = this.Parent.Parent.Parent.Parent as OnlineUserInterface;
                            if (owningControl1 != null)
                            {
                                MyDtmController dtmController = owningControl1.GetOnlineUIController();
                                if (dtmController != null)
                                {
                                    dtmController.ViewModel.StatusArea.ConnectionStateText = dtmController.TranslateText(DefaultStrings.SB_TEXT_CONNECTED);
                                    dtmController.ViewModel.StatusArea.DataSource = DataSource.OnlineDevice;
                                    dtmController.ViewModel.StatusArea.DataSourceText = dtmController.TranslateText(DefaultStrings.SB_TEXT_DEVICE);
                                }
                            }
                            break;

                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Reads the connection state from the DtmUiViewModel three Parent levels up and returns
        /// the enum default when it cannot be found. This requires an attached view model.
        /// </summary>
        private ConnectionState GetConnectionState()  
        {
            var dtmuiViewModel = viewModel.Parent.Parent.Parent as DtmUiViewModel;
            if (dtmuiViewModel != null)
            {
                return dtmuiViewModel.StatusArea.ConnectionState;
            }
            return default(ConnectionState);
        }
        /// <summary>
        /// Searches for the tree node in the treeviewparameters 
        /// tree lefthandside. The tree node is searched with the help
        /// of the tag by comparing tags of two nodes.
        /// </summary>
        /// <param name="rootNodes"></param>
        /// <param name="parTofind"></param>
        /// <returns></returns>
        private ParameterTreeNode FindTreeNodeRecursive(TreeNodeCollection rootNodes, string parTofind)
        {
            foreach (var rootNode in rootNodes)
            {
                var parNode = rootNode as ParameterTreeNode;

                if (parNode != null)
                {
                    String treenodetag = parNode.Tag as String;
                    if (!string.IsNullOrEmpty(treenodetag))
                    {
                        if (treenodetag == parTofind)
                        {
                            return parNode;
                        }
                    }

                    if (parNode.Nodes.Count > 0)
                    {
                        ParameterTreeNode found = FindTreeNodeRecursive(parNode.Nodes, parTofind);
                        if (found != null)
                            return found;
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Gives the canvas keyboard focus when it is entered without holding focus.
        /// </summary>
        private void Panel2_Enter(object sender, EventArgs e)
        {
            if (!monitoingViewContainer.Panel2.Focused)
            {
                monitoingViewContainer.Panel2.Focus();
                monitoingViewContainer.Panel2.Enabled = true;
            }
        }

        private void Panel2_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A rate change updates RefreshTime and immediately persists the layout with the new
        /// TimerVal, replacing strXmltoDtm. It needs an attached view model, because viewModel is
        /// dereferenced here.
        /// </summary>
        private void numSampleRate_ValueChanged(object sender, EventArgs e)
        {
            viewModel.RefreshTime = numSampleRate.Value.ToString(CultureInfo.InvariantCulture);
            this.strXmltoDtm = this.GetLayoutWidgets("MonitoringWidgets", numSampleRate.Value.ToString(CultureInfo.InvariantCulture));
            DispatchValue(this.strXmltoDtm);
        }
    }
}
