// Stand-in for the device driver (DTM) that the frame hands to the UI. Not a rebuilt driver: a
// plain class that answers the UI's item keys, texts, dialogs and registration from the data
// files in Data/ and from its own state (online state, device error mode, monitoring canvas),
// and offers the frame's menu what a device would do: go online or offline, lose communication,
// reload the layout, upload values.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using PTKDTMInterfacesLib;
using SchneiderElectric.Cet.FrameDtm;

namespace StandInFrame.Driver
{
    public class StandInDtm : IDtm, IDTMBaseServices, IDTMCoreFunctionAccess, ICetDtmCore
    {
        private const string MonitoringTag = "TAG_MON";
        private const string OnlineState = "Online";
        private const string OfflineState = "Configured";
        private const string CommunicationError = "<Monitoring>Communication Error</Monitoring>";
        private const string EmptyCanvas = "<MonitoringWidgets TimerVal=\"3\" />";

        private readonly object _sync = new object();
        private readonly string _dataDirectory;
        private readonly string _canvasFile;
        private readonly ICetFrame _cetFrame;
        private readonly SimulatedDevice _device = new SimulatedDevice();
        private readonly Dictionary<string, IUpdateUI> _controls = new Dictionary<string, IUpdateUI>();
        private readonly Dictionary<string, string> _items;
        private readonly Dictionary<string, string> _texts;
        private readonly string _name;
        private readonly string _dtmId;
        private readonly string _userLevel;
        private readonly bool _dataSetLocked;

        private string _state;
        private bool _communicationLost;
        private bool _stateChangedByUi;
        private string _appliedCanvas;
        private string _pendingCanvas;
        private string _lastAnswer;

        /// <param name="dataDirectory">The folder of the data files (Settings, Texts, Layout, MonitoringDataSet, Identity).</param>
        /// <param name="canvasFile">Where the applied monitoring canvas is kept between starts.</param>
        /// <param name="cetFrame">The frame's CET frame object, answered by GetCetFrame.</param>
        public StandInDtm(string dataDirectory, string canvasFile, ICetFrame cetFrame)
        {
            _dataDirectory = dataDirectory;
            _canvasFile = canvasFile;
            _cetFrame = cetFrame;

            XElement settings = LoadData("Settings.xml");
            _name = (string)settings.Attribute("name");
            _dtmId = (string)settings.Attribute("dtmId");
            _userLevel = (string)settings.Attribute("userLevel");
            _dataSetLocked = (bool?)settings.Attribute("dataSetLocked") ?? false;
            _state = (string)settings.Attribute("state") ?? OfflineState;
            _items = settings.Elements("Item").ToDictionary(i => (string)i.Attribute("key"), i => (string)i.Attribute("value"));
            _texts = LoadData("Texts.xml").Elements("Text").ToDictionary(t => (string)t.Attribute("id"), t => t.Value);

            _appliedCanvas = LoadCanvas();
            _pendingCanvas = _appliedCanvas;
            ReadDataSet();
        }

        /// <summary>Raised by CloseRequest: the frame closes the UI's window.</summary>
        public event Action<string> CloseRequested;

        public string CanvasFile
        {
            get { return _canvasFile; }
        }

        public string State
        {
            get { lock (_sync) { return _state; } }
        }

        private bool CanvasModified
        {
            get { return _pendingCanvas != _appliedCanvas; }
        }

        #region what a device does (called by the frame's menu)

        public void GoOnline()
        {
            lock (_sync)
            {
                _communicationLost = false;
                _state = "GoingOnline";
            }
            Notify(1, GetDTMInfo());
            lock (_sync)
            {
                _state = OnlineState;
            }
            Notify(1, GetDTMInfo());
        }

        public void GoOffline()
        {
            lock (_sync)
            {
                _state = "GoingOffline";
            }
            Notify(1, GetDTMInfo());
            lock (_sync)
            {
                _state = OfflineState;
            }
            Notify(1, GetDTMInfo());
        }

        /// <summary>The device stops answering: reads fail until it goes online again.</summary>
        public void LoseCommunication()
        {
            lock (_sync)
            {
                _communicationLost = true;
            }
            Notify(102, "DisconnectionFromBusiness");
        }

        public void ReloadLayout()
        {
            Notify(130, null);
        }

        public void UploadValues()
        {
            Notify(100, "UploadMonitorData");
        }

        #endregion

        #region IDTMBaseServices

        public object GetItem(string itemKey)
        {
            lock (_sync)
            {
                switch (itemKey)
                {
                    case "OnlineLayoutDescription":
                        return ResolveImagePaths(LoadData("Layout.xml")).ToString(SaveOptions.DisableFormatting);
                    case "MonitoringDataSet":
                        return ReadDataSet();
                    case "IdentityInfo":
                        return ViewData(null, ReadIdentity(), null);
                    case "MonitroingWidgets":
                        return ViewData(MonitoringTag, _pendingCanvas, CanvasModified);
                    case "Monitroing":
                        return ViewData(MonitoringTag, _lastAnswer ?? _pendingCanvas, CanvasModified);
                    case "UploadMonitorData":
                        _lastAnswer = ReadDevice(_device.ParameterIds);
                        return ViewData(MonitoringTag, _lastAnswer, CanvasModified);
                    default:
                        string value;
                        return _items.TryGetValue(itemKey, out value) ? value : null;
                }
            }
        }

        public void SetItem(string itemKey, object value)
        {
            string text = value as string ?? string.Empty;
            lock (_sync)
            {
                switch (itemKey)
                {
                    case "SetValue::TAG_MON::Monitoring":
                        // The device is read at once; Monitroing answers the reading.
                        _lastAnswer = ReadDevice(XElement.Parse(text).Elements("Par").Select(p => (string)p.Attribute("Id")));
                        break;
                    case "SetValue::TAG_MON::MonitoringWidgets":
                        _pendingCanvas = Normalize(text);
                        _lastAnswer = null;
                        break;
                    case "ApplyChanges":
                        _appliedCanvas = _pendingCanvas;
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_canvasFile)));
                        File.WriteAllText(_canvasFile, _appliedCanvas);
                        _lastAnswer = null;
                        break;
                    case "CancelChanges":
                        _pendingCanvas = _appliedCanvas;
                        _lastAnswer = null;
                        break;
                    case "DisconnectionDueToCommunicationError":
                        _state = OfflineState;
                        _stateChangedByUi = true;
                        break;
                    default:
                        Trace.WriteLine("StandInDtm.SetItem: no such item key " + itemKey);
                        break;
                }
            }
        }

        public string GetDTMInfo()
        {
            lock (_sync)
            {
                bool communicating = _state == "GoingOnline" || _state == "GoingOffline";
                return new XElement("DTMInfo",
                    new XAttribute("state", _state),
                    new XAttribute("name", _name),
                    new XAttribute("dataSetState", CanvasModified ? "ValidModified" : "AllDataLoaded"),
                    new XAttribute("userLevel", _userLevel),
                    new XAttribute("isCommunicating", communicating ? "true" : "false")).ToString(SaveOptions.DisableFormatting);
            }
        }

        public string GetNLSString(string textId)
        {
            string text;
            return _texts.TryGetValue(textId, out text) ? text : "##" + textId;
        }

        public bool RegisterActiveXControl(string progId, string invokeId, object control, bool online)
        {
            lock (_sync)
            {
                var updateUi = control as IUpdateUI;
                if (updateUi != null)
                {
                    _controls[invokeId] = updateUi;
                }
                return _dataSetLocked;
            }
        }

        public void UnregisterActiveXControl(string invokeId, bool online)
        {
            lock (_sync)
            {
                _controls.Remove(invokeId);
            }
        }

        public void CloseRequest(string invokeId)
        {
            var handler = CloseRequested;
            if (handler != null)
            {
                handler(invokeId);
            }
        }

        #endregion

        #region IDTMCoreFunctionAccess

        public void ShowDialog(int messageType, string title, string message)
        {
            MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowConfirmationDialog(int messageType, string title, string message, int buttons, int defaultButton, out int result)
        {
            // buttons has the values of MessageBoxButtons; defaultButton is the zero-based index
            // (MessageBoxDefaultButton steps by 0x100); DialogResult Yes, No, Cancel are 6, 7, 2.
            var answer = MessageBox.Show(message, title, (MessageBoxButtons)buttons, MessageBoxIcon.Question,
                (MessageBoxDefaultButton)(defaultButton << 8));
            result = (int)answer;
        }

        #endregion

        #region ICetDtmCore

        public ICetFrame GetCetFrame()
        {
            return _cetFrame;
        }

        public string GetDtmID()
        {
            return _dtmId;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Calls UpdateUI on every registered control. The UI answers a lost communication with
        /// SetItem DisconnectionDueToCommunicationError; that state change is reported (reason 1)
        /// once the update that caused it is done.
        /// </summary>
        private void Notify(int reason, object details)
        {
            List<IUpdateUI> controls;
            lock (_sync)
            {
                controls = _controls.Values.ToList();
            }
            foreach (var control in controls)
            {
                control.UpdateUI(reason, details);
            }

            bool stateChanged;
            lock (_sync)
            {
                stateChanged = _stateChangedByUi;
                _stateChangedByUi = false;
            }
            if (stateChanged)
            {
                Notify(1, GetDTMInfo());
            }
        }

        /// <summary>Reads the device, or answers a communication error while it can't be reached.</summary>
        private string ReadDevice(IEnumerable<string> ids)
        {
            if (_communicationLost || _state != OnlineState)
            {
                return CommunicationError;
            }
            return _device.Read(ids);
        }

        /// <summary>
        /// The data set file as ViewData. A ControlData that holds an element instead of a value
        /// attribute gets that element as its value; for TAG_MON it is the parameter list, which
        /// the simulated device takes too.
        /// </summary>
        private string ReadDataSet()
        {
            XElement viewData = ResolveImagePaths(LoadData("MonitoringDataSet.xml"));
            foreach (var controlData in viewData.Elements("ControlData"))
            {
                XElement content = controlData.Elements().FirstOrDefault();
                if (content != null && controlData.Attribute("value") == null)
                {
                    content.Remove();
                    controlData.SetAttributeValue("value", content.ToString(SaveOptions.DisableFormatting));
                    if ((string)controlData.Attribute("tag") == MonitoringTag)
                    {
                        _device.Load(content);
                    }
                }
            }
            return viewData.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>The identity file, its DDXMLFilePath made absolute against the data folder.</summary>
        private string ReadIdentity()
        {
            XElement identity = LoadData("Identity.xml");
            XElement deviceInfo = identity.Element("DeviceInfo");
            deviceInfo.SetAttributeValue("DDXMLFilePath", Path.Combine(_dataDirectory, (string)deviceInfo.Attribute("DDXMLFilePath")));
            return identity.ToString(SaveOptions.DisableFormatting);
        }

        private string LoadCanvas()
        {
            try
            {
                if (File.Exists(_canvasFile))
                {
                    return Normalize(File.ReadAllText(_canvasFile));
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("StandInDtm: canvas file not readable, starting empty: " + e.Message);
            }
            return Normalize(EmptyCanvas);
        }

        private XElement LoadData(string fileName)
        {
            return XElement.Load(Path.Combine(_dataDirectory, fileName));
        }

        /// <summary>Relative imagePath attributes name files in the data folder.</summary>
        private XElement ResolveImagePaths(XElement root)
        {
            foreach (var imagePath in root.DescendantsAndSelf().Attributes("imagePath"))
            {
                imagePath.Value = Path.Combine(_dataDirectory, imagePath.Value);
            }
            return root;
        }

        /// <summary>One form for canvases, so that equal canvases compare equal (no declaration, no formatting).</summary>
        private static string Normalize(string xml)
        {
            return XElement.Parse(xml).ToString(SaveOptions.DisableFormatting);
        }

        private static string ViewData(string tag, string value, bool? modified)
        {
            var controlData = new XElement("ControlData");
            if (tag != null)
            {
                controlData.SetAttributeValue("tag", tag);
            }
            if (modified.HasValue)
            {
                controlData.SetAttributeValue("modified", modified.Value ? "true" : "false");
            }
            controlData.SetAttributeValue("value", value);
            return new XElement("ViewData", controlData).ToString(SaveOptions.DisableFormatting);
        }

        #endregion
    }
}
