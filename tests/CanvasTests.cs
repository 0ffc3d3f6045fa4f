/*
 * Tests the monitoring view's canvas: the parameter tree built from the driver's parameter
 * description, widgets made by dropping tree nodes, the widget limit, each edit that sends the
 * canvas back, and a saved canvas restored at start. Par and DriverWith build a parameter
 * description and hand it to a TestDriver as the MonitoringDataSet answer, so the view reads it in
 * place of the data files. Private reaches the view's private handlers and fields, letting each
 * test run the same handlers the mouse and menus do, and Host.LastCanvas parses the canvas last
 * sent.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ObriVan.Views.MonitoringView;
using PTKGenericCommonUI.Controls;
using Xunit;

namespace ObriVan.Tests
{
    public class CanvasTests
    {
        /// <summary>
        /// Sorted, so the comparison does not depend on the order in which widgets reached the
        /// canvas.
        /// </summary>
        private static string[] Ids(XElement canvas)
        {
            return canvas.Elements("Par").Select(p => (string)p.Attribute("Id")).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void TheParameterTreeHoldsTheSortedGroupsAndParametersButNoStructOrUntypedOnes()
        {
            // G2 comes before G1 and holds a struct and an untyped parameter, G1 holds a nested
            // group of structs only, and G3 only a struct; the expected tree keeps First and
            // Second, sorted by name, each with only its typed, non-struct parameters sorted by
            // name.
            var parameters = new XElement("Parameters",
                new XElement("ParamGroup", new XAttribute("UniqueID", "G2"), new XAttribute("Name", "Second"),
                    Par("P_Z", "Zeta", "REAL"), Par("P_A", "Alpha", "INT"), Par("P_S", "Record", "struct"), Par("P_U", "Untyped", "")),
                new XElement("ParamGroup", new XAttribute("UniqueID", "G1"), new XAttribute("Name", "First"), Par("P_B", "Beta", "UINT"),
                    new XElement("ParamGroup", new XAttribute("UniqueID", "G1N"), new XAttribute("Name", "Nested structs"), Par("P_N", "Nested", "struct"))),
                new XElement("ParamGroup", new XAttribute("UniqueID", "G3"), new XAttribute("Name", "Only structs"), Par("P_T", "Other", "struct")));
            using (var host = new Host(DriverWith(parameters)))
            {
                var groups = host.Tree.Nodes.Cast<TreeNode>().ToArray();
                Assert.Equal(new[] { "First", "Second" }, groups.Select(g => g.Text).ToArray());
                Assert.Equal(new[] { "Beta" }, groups[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal(new[] { "Alpha", "Zeta" }, groups[1].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                // The monitoring view model gets one child model for each of the three kept
                // parameters and none for the struct or untyped ones.
                Assert.Equal(new[] { "P_A", "P_B", "P_Z" }, host.Monitoring.ViewModelElement.ChildModels.Select(m => m.Tag).OrderBy(t => t).ToArray());
            }
        }

        /// <summary>
        /// Every attribute is written, empty ones included; Min and DefVal are always 0, and max
        /// and scale default to 10 and 1.
        /// </summary>
        private static XElement Par(string id, string name, string type, string choices = "", string unit = "", string max = "10", string scale = "1")
        {
            return new XElement("Par", new XAttribute("Id", id), new XAttribute("Name", name), new XAttribute("Type", type),
                new XAttribute("Choices", choices), new XAttribute("DefVal", "0"), new XAttribute("Unit", unit), new XAttribute("Min", "0"),
                new XAttribute("Max", max), new XAttribute("Scale", scale), new XAttribute("Desc", ""));
        }

        private static TestDriver DriverWith(XElement parameters)
        {
            var driver = new TestDriver();
            // The description goes in as an escaped string in the value attribute of the TAG_MON
            // control data inside ViewData.
            driver.Answers["MonitoringDataSet"] = new XElement("ViewData", new XElement("ControlData",
                new XAttribute("tag", "TAG_MON"), new XAttribute("value", parameters.ToString()))).ToString();
            return driver;
        }

        [Fact]
        public void ADroppedWidgetShowsTheScaledLimitsAndTheUnit()
        {
            // P_SMALL has Max 1000000 and Scale 0.00001, and its widget shows the limits as 0.000
            // and 10.000, that is 0 and 1000000 × 0.00001 with three decimals; P_MODE carries
            // choices and the unit rpm.
            var parameters = new XElement("Parameters", new XElement("ParamGroup", new XAttribute("UniqueID", "G1"), new XAttribute("Name", "First"),
                Par("P_SMALL", "Small", "INT", max: "1000000", scale: "0.00001"), Par("P_MODE", "Mode", "INT", "{Off:On}{0:1}", "rpm")));
            using (var host = new Host(DriverWith(parameters)))
            {
                host.Drop("Small");
                host.Drop("Mode");

                var small = host.Widgets.Single(w => (string)w.Tag == "P_SMALL");
                // The numeric display is the first control in the widget's private pnlMiddle
                // panel.
                var led = (NumericLED)Private.Get<Panel>(small, "pnlMiddle").Controls[0];
                Assert.Equal("0.000", led.MinVal);
                Assert.Equal("10.000", led.MaxVal);
                Assert.Equal("rpm", host.Widgets.Single(w => (string)w.Tag == "P_MODE").UnitName);
            }
        }

        [Fact]
        public void DroppingAParameterAndAGroupMakesWidgetsAndSendsTheCanvas()
        {
            using (var host = new Host())
            {
                host.Drop("Pressure");
                Assert.Equal("P_PRESSURE", host.Widgets.Single().Tag);
                // Dropping Pressure disables its tree node; dropping the Device status group then
                // brings the canvas to four widgets, disables the group node and sends a canvas
                // with all four ids.
                Assert.False(host.Node("Pressure").Enabled);

                host.Drop("Device status");
                Assert.Equal(4, host.Widgets.Count);
                Assert.False(host.Node("Device status").Enabled);
                Assert.Equal(new[] { "P_ALARMS", "P_MODE", "P_PRESSURE", "P_STATUS" }, Ids(host.LastCanvas));
            }
        }

        [Fact]
        public void TheTwentyFirstWidgetIsRefusedWithTheDialog()
        {
            using (var host = new Host())
            {
                // Drop calls the drop handler directly, so the same node can be dropped twenty
                // times to reach the limit; the twenty-first try goes through the drag start
                // handler, which shows the dialog and adds no widget.
                for (int i = 0; i < 20; i++)
                    host.Drop("Pressure");
                var tree = host.Tree;
                Private.Call(host.Monitoring, "TreeViewParametersItemDrag", tree, new ItemDragEventArgs(MouseButtons.Left, host.Node("Flow rate")));

                Assert.Equal(20, host.Widgets.Count);
                Assert.Equal("The maximum number of parameters is reached.", host.Driver.Dialogs.Single());
            }
        }

        [Fact]
        public void EachCanvasEditSendsTheNewCanvas()
        {
            using (var host = new Host())
            {
                host.Drop("Process values");
                var level = host.Widgets.Single(w => (string)w.Tag == "P_LEVEL");

                // The menu's items are looked up only after its Opening handler has run, since
                // that handler is what the menu is opened through.
                var menu = Private.Get<ContextMenuStrip>(level, "cMenuMonitoring");
                Private.Call(level, "CMenuMonitoringOpening", menu, new System.ComponentModel.CancelEventArgs());
                menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Gauge").PerformClick();
                Assert.Equal(MonitoringWidgetType.Gauge, level.WidgetType);
                Assert.Equal("Gauge", (string)host.LastCanvas.Elements("Par").Single(p => (string)p.Attribute("Id") == "P_LEVEL").Attribute("WidgetType"));

                level.Location = new System.Drawing.Point(600, 400);
                // Auto-align moves the widget away from 600,400 and sends its new place, so the
                // sent Location_X matches the widget's position but no longer the one set by hand.
                Private.Call(host.Monitoring, "TsAutoAllignMenuClick", null, EventArgs.Empty);
                var placed = host.LastCanvas.Elements("Par").Single(p => (string)p.Attribute("Id") == "P_LEVEL");
                Assert.Equal(level.Location.X.ToString(), (string)placed.Attribute("Location_X"));
                Assert.NotEqual("600", (string)placed.Attribute("Location_X"));

                // Changing the sample rate counts as an edit too and sends TimerVal with the new
                // value.
                Private.Get<NumericUpDown>(host.Monitoring, "numSampleRate").Value = 7;
                Assert.Equal("7", (string)host.LastCanvas.Attribute("TimerVal"));

                // Deleting a widget drops its Par from the canvas and enables its tree node again;
                // delete-all leaves no Par elements at all.
                menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Delete").PerformClick();
                Assert.DoesNotContain("P_LEVEL", Ids(host.LastCanvas));
                Assert.True(host.Node("Tank level").Enabled);

                Private.Call(host.Monitoring, "TsdeleteAllMenuClick", null, EventArgs.Empty);
                Assert.Empty(host.LastCanvas.Elements("Par"));
            }
        }

        [Fact]
        public void TheSavedCanvasComesBackAtOpening()
        {
            // The canvas file already holds this text when the driver is made, so at start the
            // view restores the widget's type and place and the sample rate 5, and disables the
            // Flow rate node.
            var saved = "<MonitoringWidgets TimerVal=\"5\"><Par Id=\"P_FLOW\" WidgetType=\"Linear\" Location_X=\"20\" Location_Y=\"30\" /></MonitoringWidgets>";
            using (var host = new Host(new TestDriver(saved)))
            {
                var widget = host.Widgets.Single();
                Assert.Equal("P_FLOW", widget.Tag);
                Assert.Equal(MonitoringWidgetType.Linear, widget.WidgetType);
                Assert.Equal(new System.Drawing.Point(20, 30), widget.Location);
                Assert.Equal(5, Private.Get<NumericUpDown>(host.Monitoring, "numSampleRate").Value);
                Assert.False(host.Node("Flow rate").Enabled);
            }
        }
    }
}
