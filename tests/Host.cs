/*
 * Gives the tests a UI hosted in a shown form and fed by a recording driver. TestDriver passes
 * calls on to an inner driver built from the Data folder beside the test assembly, after noting
 * sets, dialog messages and close requests, and answers reads from Answers first. Host builds the
 * form, calls Init and the CET subscription, then pumps messages; its properties find the
 * monitoring view and its private tree, canvas and widgets on each read. Private reaches private
 * methods and fields by reflection, and Dispose closes the form and removes the canvas file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using ObriVan.Views.MonitoringView;
using PTKDTMInterfacesLib;
using SchneiderElectric.Cet.FrameDtm;
using StandInFrame;
using StandInFrame.Driver;
using Xunit;

// The UI is a single-threaded Windows Forms control: its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObriVan.Tests
{
    /// <summary>
    /// The driver the tests hand to the UI: the stand-in driver with its data files, seen through
    /// a recorder that keeps what the UI sets and asks, answers the dialogs as the test says, and
    /// can make the device's reads fail.
    /// </summary>
    public class TestDriver : IDtm, IDTMBaseServices, IDTMCoreFunctionAccess, ICetDtmCore
    {
        public const string CommunicationError = "<ViewData><ControlData tag=\"TAG_MON\" value=\"&lt;Monitoring&gt;Communication Error&lt;/Monitoring&gt;\"/></ViewData>";

        /// <param name="savedCanvas">The canvas applied at an earlier start, or null for none.</param>
        public TestDriver(string savedCanvas = null)
        {
            // GetTempFileName creates the file, so it is deleted at once: with no saved canvas the
            // UI starts with no file at all, and with one the file holds just that text.
            CanvasFile = Path.GetTempFileName();
            File.Delete(CanvasFile);
            if (savedCanvas != null)
                File.WriteAllText(CanvasFile, savedCanvas);
            // The same CetFrame goes to the inner driver, so tests can read through Cet.Presenter
            // what the UI publishes.
            Cet = new CetFrame();
            Inner = new StandInDtm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), CanvasFile, Cet);
        }

        public StandInDtm Inner { get; private set; }
        public CetFrame Cet { get; private set; }
        public string CanvasFile { get; private set; }
        /// <summary>
        /// Every SetItem call in order, with the value kept as a string, or null when it is not
        /// one.
        /// </summary>
        public List<KeyValuePair<string, string>> Sets = new List<KeyValuePair<string, string>>();
        public List<string> Dialogs = new List<string>();
        public List<string> CloseRequests = new List<string>();
        public Dictionary<string, object> Answers = new Dictionary<string, object>();
        /// <summary>
        /// The result every confirmation dialog returns; with the default 2, ActionTests expects
        /// the release to be refused.
        /// </summary>
        public int ConfirmationAnswer = 2;
        public bool FailReads;

        public IEnumerable<string> SetValues(string key)
        {
            // Evaluated lazily, so each enumeration sees all sets made up to that moment.
            return Sets.Where(s => s.Key == key).Select(s => s.Value);
        }

        public object GetItem(string itemKey)
        {
            // A key put in Answers overrides the inner driver for that key, even when its value is
            // null.
            if (Answers.ContainsKey(itemKey))
                return Answers[itemKey];
            if (FailReads && itemKey == "Monitroing")
                return CommunicationError;
            return Inner.GetItem(itemKey);
        }

        public void SetItem(string itemKey, object value)
        {
            // Recorded before it is passed on, so the call is kept even if the inner driver
            // throws.
            Sets.Add(new KeyValuePair<string, string>(itemKey, value as string));
            Inner.SetItem(itemKey, value);
        }

        public string GetDTMInfo() { return Inner.GetDTMInfo(); }
        public string GetNLSString(string textId) { return Inner.GetNLSString(textId); }
        public bool RegisterActiveXControl(string progId, string invokeId, object control, bool online) { return Inner.RegisterActiveXControl(progId, invokeId, control, online); }
        public void UnregisterActiveXControl(string invokeId, bool online) { Inner.UnregisterActiveXControl(invokeId, online); }
        /// <summary>
        /// Close requests and dialogs are only recorded and never passed on, so no window opens and
        /// no dialog waits during a test.
        /// </summary>
        public void CloseRequest(string invokeId) { CloseRequests.Add(invokeId); }
        public void ShowDialog(int messageType, string title, string message) { Dialogs.Add(message); }

        public void ShowConfirmationDialog(int messageType, string title, string message, int buttons, int defaultButton, out int result)
        {
            Dialogs.Add(message);
            result = ConfirmationAnswer;
        }

        public ICetFrame GetCetFrame() { return Inner.GetCetFrame(); }
        public string GetDtmID() { return Inner.GetDtmID(); }
    }

    /// <summary>The frame's part: a window hosting the UI, Init-ed with the driver.</summary>
    public sealed class Host : IDisposable
    {
        public const string FunctionCall = "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\"><CallFunction/></FDT>";

        public Host(TestDriver driver = null)
        {
            Driver = driver ?? new TestDriver();
            Form = new Form { Width = 1000, Height = 700 };
            Ui = new OnlineUserInterface { Dock = DockStyle.Fill };
            Form.Controls.Add(Ui);
            // Show creates the window handles before Init runs, and Pump then runs the messages
            // queued while the UI started.
            Form.Show();
            Initialized = ((IDtmActiveXControl)Ui).Init("invoke-1", FunctionCall, Driver);
            ((ICetDtmActiveX)Ui).SubscribeActiveXForCET();
            Pump();
        }

        public TestDriver Driver { get; private set; }
        public Form Form { get; private set; }
        public OnlineUserInterface Ui { get; private set; }
        public bool Initialized { get; private set; }
        /// <summary>
        /// Asked of the UI on each read, not kept.
        /// </summary>
        public MyDtmController Controller { get { return Ui.GetOnlineUIController(); } }

        public Views.MonitoringView.MonitoringControl Monitoring
        {
            // Searched anew on each read; null when no monitoring view is under the UI.
            get { return Find<Views.MonitoringView.MonitoringControl>(Ui).FirstOrDefault(); }
        }

        public TreeView Tree
        {
            get { return Private.Get<TreeView>(Monitoring, "treeViewParameters"); }
        }

        public Panel Canvas
        {
            get { return Private.Get<SplitContainer>(Monitoring, "monitoingViewContainer").Panel2; }
        }

        public List<MonitoringWidget> Widgets
        {
            get { return Canvas.Controls.OfType<MonitoringWidget>().ToList(); }
        }

        /// <summary>The last canvas the UI sent to the driver, as XML.</summary>
        public XElement LastCanvas
        {
            // Only the sets of SetValue::TAG_MON::MonitoringWidgets count, and Last throws when
            // none was sent yet.
            get { return XElement.Parse(Driver.SetValues("SetValue::TAG_MON::MonitoringWidgets").Last()); }
        }

        public ParameterTreeNode Node(string text)
        {
            // Searches the group nodes and their direct children only; First throws when no
            // parameter node has the text.
            return Tree.Nodes.Cast<TreeNode>().SelectMany(g => new[] { g }.Concat(g.Nodes.Cast<TreeNode>()))
                .OfType<ParameterTreeNode>().First(n => n.Text == text);
        }

        /// <summary>Drops a tree node on the canvas, as the mouse does at the end of a drag.</summary>
        public void Drop(string nodeText)
        {
            // The drop point, 40,40 inside the canvas, is turned into screen coordinates, the form
            // DragEventArgs carries them in.
            var screen = Canvas.PointToScreen(new System.Drawing.Point(40, 40));
            // The data object wraps the tree node itself.
            var data = new DataObject(Node(nodeText));
            Private.Call(Monitoring, "MonitoingViewContainerPanel2DragDrop", Canvas,
                new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        /// <summary>The device goes online and monitoring starts with the canvas as it is.</summary>
        public void StartMonitoring()
        {
            Driver.Inner.GoOnline();
            // The longest refresh time, so that the timer does not tick on its own during a test.
            Private.Get<NumericUpDown>(Monitoring, "numSampleRate").Value = 30;
            Private.Call(Monitoring, "PboStartClick", null, EventArgs.Empty);
        }

        public bool MonitoringStarted
        {
            get { return Private.Get<bool>(Monitoring, "isMonitoringStarted"); }
        }

        public static void Pump()
        {
            // DoEvents handles the queued messages; running it five times also handles messages
            // posted while earlier ones were handled.
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        public static IEnumerable<T> Find<T>(Control root) where T : Control
        {
            // Depth first: each control is yielded before its own descendants.
            foreach (Control child in root.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (var found in Find<T>(child))
                    yield return found;
            }
        }

        public void Dispose()
        {
            // Disposing the form disposes the UI with it; File.Delete does nothing when the file
            // is already gone.
            Form.Dispose();
            File.Delete(Driver.CanvasFile);
        }
    }

    /// <summary>Reaches the UI's private members, as its own event handlers do.</summary>
    public static class Private
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Flags).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the method's own exception, so the test fails on it rather than on the
                // reflection wrapper.
                throw e.InnerException;
            }
        }

        public static T Get<T>(object target, string field)
        {
            // Walks up the base types because GetField does not find private fields declared on a
            // base class.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, Flags);
                if (info != null)
                    return (T)info.GetValue(target);
            }
            // Reached only when no type in the chain declares the field.
            throw new MissingFieldException(target.GetType().Name, field);
        }
    }
}
