/*
 * Pins down the smaller rules behind the monitoring control, the controller and the mapper: how
 * choice tables are parsed, how range labels are formatted, where auto-align puts widgets, how
 * driver status maps onto the status area, which validator a layout type yields, how optional XML
 * values are read, which text a resource id yields, and how mapper lookups behave. Most tests
 * reach private members through Private.Call or Private.Get on a fresh Host. A few build a
 * ViewModelMapper or TextResources directly against the stub driver and log declared at the end of
 * the file, whose members return fixed texts or null and false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using ObriVan.DtmIntegration;
using ObriVan.DtmIntegration.Mapping;
using ObriVan.DtmIntegration.XmlEntities;
using ObriVan.Exceptions;
using ObriVan.FdtActiveX;
using ObriVan.Views.MonitoringView;
using Xunit;

namespace ObriVan.Tests
{
    /// <summary>The rules the jobs rest on: choices, range labels, alignment, status mapping, validators, texts, lookups.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Reads the mapper through the controller's property getter, so the lookup tests see the
        /// same instance the hosted UI uses.
        /// </summary>
        private static ViewModelMapper Mapper(Host host)
        {
            return (ViewModelMapper)Private.Call(host.Controller, "get_ViewModelMapper");
        }

        [Fact]
        public void CreateChoicesPairsDisplayTextsWithValues()
        {
            using (var host = new Host())
            {
                // Wraps the private CreateChoices; the result maps each value to its text, or is
                // null when no table can be built.
                Func<string, Dictionary<string, string>> choices = s => (Dictionary<string, string>)Private.Call(host.Monitoring, "CreateChoices", s);

                // Keys are the values; "--" in a text stands for ':'; surrounding blanks are trimmed.
                Assert.Equal(new Dictionary<string, string> { { "0", "Stopped" }, { "1", "Running" }, { "2", "Service:Manual" } },
                    choices(" {Stopped:Running:Service--Manual}{0:1:2} "));
                // Only the first two brace groups count.
                Assert.Equal(new Dictionary<string, string> { { "7", "On" } }, choices("{On}{7}{ignored}"));
                // Unequal lists, missing braces and empty text give no table.
                Assert.Null(choices("{Stopped:Running}{0}"));
                Assert.Null(choices("Stopped:Running"));
                // A second group with no closing brace counts as missing braces.
                Assert.Null(choices("{Stopped}{0"));
                Assert.Null(choices(""));
                // Text made only of blanks is treated like empty text.
                Assert.Null(choices("   "));
            }
        }

        /// <summary>
        /// The rows pin the formats by example: 3.14159 becomes 03.14; -123456.5 becomes
        /// -1.235e+005 while 100000.0 stays 100000.00; input written with an exponent, such as 7e1,
        /// shows as 70; and text that is not a number, like n.a., is shown unchanged.
        /// </summary>
        [Theory]
        [InlineData("3.14159", "12.5", "03.14", "12.50")]
        [InlineData("-123456.5", "250000.5", "-1.235e+005", "2.500e+005")]
        [InlineData("-99999.0", "100000.0", "-99999.00", "100000.00")]
        [InlineData("0000012", "1234567", "12.00", "1.235e+006")]
        [InlineData("5e-1", "7e1", "0", "70")]
        [InlineData("n.a.", "unknown", "n.a.", "unknown")]
        public void UpdatePropertiesFormatsTheRangeLabelsOfTheSelectedWidget(string min, string max, string minLabel, string maxLabel)
        {
            using (var host = new Host())
            {
                // A single widget, which the handler below receives as its sender.
                host.Drop("Temperature");
                var widget = host.Widgets.Single();
                widget.MinValue = min;
                widget.MaxValue = max;

                // Selecting the widget fills the name label and both range labels from it.
                Private.Call(host.Monitoring, "MonitoringWidgetControlSelected", widget, EventArgs.Empty);

                Assert.Equal("Temperature", Private.Get<Label>(host.Monitoring, "lblParameterName").Text);
                Assert.Equal(minLabel, Private.Get<Label>(host.Monitoring, "lblMinValue").Text);
                Assert.Equal(maxLabel, Private.Get<Label>(host.Monitoring, "lblMaxValue").Text);
            }
        }

        [Fact]
        public void AutoAlignPlacesTheWidgetsFourPerRowAndSavesThePositions()
        {
            using (var host = new Host())
            {
                // The two groups together put seven widgets on the canvas, which matches the seven
                // expected positions.
                host.Drop("Device status");
                host.Drop("Process values");
                var widgets = host.Widgets;
                foreach (var widget in widgets)
                {
                    // All widgets start stacked on one point, so the positions asserted below can
                    // only come from the alignment.
                    widget.Location = new Point(600, 400);
                }
                // Clearing Sets ensures that the last MonitoringWidgets value read below is the
                // one the alignment saved, not one saved by the drops.
                host.Driver.Sets.Clear();

                Private.Call(host.Monitoring, "TsAutoAllignMenuClick", null, EventArgs.Empty);

                // Columns step by 170 from x 5 and rows step by 180 from y 0, four to a row, so
                // the fifth widget wraps to (5, 180).
                Assert.Equal(new[] { new Point(5, 0), new Point(175, 0), new Point(345, 0), new Point(515, 0), new Point(5, 180), new Point(175, 180), new Point(345, 180) },
                    widgets.Select(w => w.Location).ToArray());
                string saved = host.Driver.SetValues("SetValue::TAG_MON::MonitoringWidgets").Last();
                // The saved layout holds the new coordinates as attributes, checked here for the
                // fourth and the seventh widget.
                Assert.Contains("Location_X=\"515\" Location_Y=\"0\"", saved);
                Assert.Contains("Location_X=\"345\" Location_Y=\"180\"", saved);
            }
        }

        /// <summary>
        /// State names match regardless of case, as online and ABORTED show, and Configured maps to
        /// Offline.
        /// </summary>
        [Theory]
        [InlineData("online", ConnectionState.Online, "Connected")]
        [InlineData("GoingOnline", ConnectionState.GoingOnline, "Connecting")]
        [InlineData("ABORTED", ConnectionState.Aborted, "Disturbed")]
        [InlineData("GoingOffline", ConnectionState.GoingOffline, "Disconnecting")]
        [InlineData("Configured", ConnectionState.Offline, "Disconnected")]
        public void MapDtmStatusInfoGivesEachStateItsConnectionStateAndText(string state, ConnectionState expected, string text)
        {
            // A view model of its own: in the hosted UI the monitoring control rewrites the text
            // of every state but offline to "Connected" (see the report).
            var viewModel = new DtmUiViewModel { StatusArea = new StatusAreaViewModel() };
            var mapper = new ViewModelMapper(viewModel, new TextResources(new TestDriver(), viewModel.LogService));

            // Only the state attribute is given, so the assertions see nothing but the state
            // mapping.
            mapper.MapDtmStatusInfo(new XmlEntityDeserializer().ReadDtmStatusInfo("<DTMInfo state=\"" + state + "\"/>"));

            Assert.Equal(expected, viewModel.StatusArea.ConnectionState);
            Assert.Equal(text, viewModel.StatusArea.ConnectionStateText);
        }

        [Fact]
        public void MapDtmStatusInfoAppliesOnlyTheFieldsThatArePresent()
        {
            using (var host = new Host())
            {
                var viewModel = host.Ui.ViewModel;
                var status = viewModel.StatusArea;

                // The first update sets every field at once; invalidModified maps to Modified, and
                // since no state attribute is given, ConnectionState stays Offline.
                host.Controller.UpdateUi(new UpdateUiArgs(1, "<DTMInfo dataSetState=\"invalidModified\" userLevel=\"Expert\" name=\"PT-200\" isCommunicating=\"true\" isPrivateDialogEnabled=\"true\"/>"));
                Assert.Equal(InstanceDataSetState.Modified, status.InstanceDataSetState);
                Assert.Equal("Expert", status.UserInfo);
                Assert.Equal("PT-200", viewModel.IdentificationArea.DeviceName);
                Assert.True(status.CommunicationInProgress);
                Assert.True(viewModel.PrivateDialogEnabled);
                Assert.Equal(ConnectionState.Offline, status.ConnectionState);

                // An update carrying only dataSetState changes that one field and leaves all the
                // others as they were.
                host.Controller.UpdateUi(new UpdateUiArgs(1, "<DTMInfo dataSetState=\"AllDataLoaded\"/>"));
                Assert.Equal(InstanceDataSetState.Unmodified, status.InstanceDataSetState);
                Assert.Equal("Expert", status.UserInfo);
                Assert.Equal("PT-200", viewModel.IdentificationArea.DeviceName);
                Assert.True(status.CommunicationInProgress);
                Assert.True(viewModel.PrivateDialogEnabled);

                // ValidModified also maps to Modified, and isCommunicating set to false clears the
                // flag.
                host.Controller.UpdateUi(new UpdateUiArgs(1, "<DTMInfo dataSetState=\"ValidModified\" isCommunicating=\"false\"/>"));
                Assert.Equal(InstanceDataSetState.Modified, status.InstanceDataSetState);
                Assert.False(status.CommunicationInProgress);
            }
        }

        [Fact]
        public void MapDtmStatusInfoRejectsAnUnknownStateName()
        {
            using (var host = new Host())
            {
                // An unknown name in either state or dataSetState throws ArgumentException out of
                // UpdateUi and leaves the connection state unchanged.
                Assert.Throws<ArgumentException>(() => host.Controller.UpdateUi(new UpdateUiArgs(1, "<DTMInfo state=\"Sleeping\"/>")));
                Assert.Throws<ArgumentException>(() => host.Controller.UpdateUi(new UpdateUiArgs(1, "<DTMInfo dataSetState=\"Stale\"/>")));
                Assert.Equal(ConnectionState.Offline, host.Ui.ViewModel.StatusArea.ConnectionState);
                // UpdateUi still ends the update from the driver, so user edits are not ignored.
                Assert.False((bool)Private.Call(host.Controller, "get_UpdatingFromDtm"));
            }
        }

        /// <summary>
        /// Each row gives the layout validator type, its bounds, a value inside them, a value
        /// outside them and the validator type expected; stringLength and a missing validator both
        /// yield no validator, so even 123456, longer than the stated maximum of 4, stays valid.
        /// </summary>
        [Theory]
        [InlineData("numericRange", "-10", "100", "-10", "101", typeof(ValidatorNumericRangeSigned))]
        [InlineData("numericRange_double", "0.6", "0.9", "0.75", "0.95", typeof(ValidatorNumericRangeDouble))]
        [InlineData("numericRange_double", "0.6", "0.9", "0.75", "0.95", typeof(ValidatorNumericRangeDouble), "de-DE")]
        [InlineData("stringLength", "0", "4", "123456", null, null)]
        [InlineData(null, null, null, "123456", null, null)]
        public void CreateValidatorBuildsTheValidatorOfTheLayoutType(string type, string min, string max, string inside, string outside, Type expected, string culture = null)
        {
            // The culture is swapped for the row and restored in finally, so a failing row cannot
            // change the culture of later tests.
            var previous = Thread.CurrentThread.CurrentCulture;
            if (culture != null)
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                CreateValidator(type, min, max, inside, outside, expected);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        private static void CreateValidator(string type, string min, string max, string inside, string outside, Type expected)
        {
            // A mapper built without text resources still serves the text control mapper, looked
            // up by layout type.
            var mapper = new ViewModelMapper(new DtmUiViewModel(), null).ControlMappers.GetByLayoutType(typeof(FdtTextControlInfo));
            var layout = new FdtTextControlInfo { Tag = "TAG_FILTER", Validator = type == null ? null : new ValidatorInfo { Type = type, Min = min, Max = max } };

            var control = (TextControlViewModel)mapper.CreateViewModel(layout);

            Assert.Equal(expected, control.Validator == null ? null : control.Validator.GetType());
            // Valid reflects the last value applied, so the inside value is checked before the
            // outside value overwrites it.
            control.ApplyValueFromString(inside);
            Assert.True(control.Valid);
            if (outside != null)
            {
                control.ApplyValueFromString(outside);
                Assert.False(control.Valid);
            }
        }

        /// <summary>
        /// Two optional ints followed by a plain string, to show that an optional field does not
        /// disturb reading the element after it.
        /// </summary>
        public class OptionalValues
        {
            public OptionalAttribute<int> First;
            public OptionalAttribute<int> Second;
            public string After;
        }

        [Fact]
        public void OptionalAttributeReadsTheElementsTextOrNilAndTheElementsAfterIt()
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(OptionalValues));
            var read = (OptionalValues)serializer.Deserialize(new System.IO.StringReader(
                "<OptionalValues><First>5</First><Second nil=\"true\" /><After>end</After></OptionalValues>"));

            // First has the text 5, so it holds a value; Second is marked nil, so HasValue is
            // false; After is still read as end.
            Assert.True(read.First.HasValue);
            Assert.Equal(5, read.First.Value);
            Assert.False(read.Second.HasValue);
            Assert.Equal("end", read.After);
        }

        [Fact]
        public void GetRequestedParameterIsTheRootElementName()
        {
            using (var host = new Host())
            {
                Func<string, object> requested = xml => Private.Call(host.Controller, "GetRequestedParameter", xml);

                Assert.Equal("MonitoringWidgets", requested("<MonitoringWidgets TimerVal=\"3\"><Par Id=\"P_FLOW\"/></MonitoringWidgets>"));
                // Empty and null input give null, but malformed XML throws XmlException.
                Assert.Null(requested(""));
                Assert.Null(requested(null));
                Assert.Throws<XmlException>(() => requested("<Monitoring><Par></Monitoring>"));
            }
        }

        [Fact]
        public void UpdateViewDataRejectsBadXml()
        {
            using (var host = new Host())
            {
                // Truncated XML is wrapped in InvalidControlDataXmlException with an
                // InvalidOperationException inside, and a root other than ViewData is refused as
                // well.
                var error = Assert.Throws<InvalidControlDataXmlException>(() => host.Controller.UpdateViewData("<ViewData><ControlData tag=\"TAG_FILTER\""));
                Assert.IsType<InvalidOperationException>(error.InnerException);
                Assert.Throws<InvalidControlDataXmlException>(() => host.Controller.UpdateViewData("<Monitoring/>"));
                // Reason 100 hands the error on to the driver ...
                Assert.Throws<InvalidControlDataXmlException>(() => host.Controller.UpdateUi(new UpdateUiArgs(100, "<ViewData><")));
                // ... and data without controls is nothing to map.
                host.Controller.UpdateViewData("<ViewData/>");
            }
        }

        [Fact]
        public void ControlMappersAreFoundByLayoutAndByViewModelType()
        {
            using (var host = new Host())
            {
                // Lookups work both ways: the same mapper instance is found by its layout type and
                // by its view model type.
                var lookup = Mapper(host).ControlMappers;
                var monitoring = lookup.GetByLayoutType(typeof(MonitoringControlXmlEntity));

                Assert.IsType<MonitoringControlViewModelMapper>(monitoring);
                Assert.Same(monitoring, lookup.GetByViewModelType(typeof(MonitoringControlViewModel)));
                Assert.NotNull(lookup.GetByLayoutType(typeof(FdtTextControlInfo)));
                Assert.Same(lookup.GetByLayoutType(typeof(FdtTextControlInfo)), lookup.GetByViewModelType(typeof(TextControlViewModel)));
                // Exact types only; unknown types give null.
                Assert.Null(lookup.GetByLayoutType(typeof(FdtParameterControlInfo)));
                Assert.Null(lookup.GetByViewModelType(typeof(MonitoringWidgetViewModel)));

                // A second mapper for a registered layout type is refused and registers nothing.
                Assert.Throws<ArgumentException>(() => lookup.AddControlMapper(new MonitoringWidgetViewModelMapper()));
                Assert.Same(monitoring, lookup.GetByLayoutType(typeof(MonitoringControlXmlEntity)));
                Assert.Null(lookup.GetByViewModelType(typeof(MonitoringWidgetViewModel)));
            }
        }

        [Fact]
        public void ApplicationViewMappersAreFoundByLayoutType()
        {
            using (var host = new Host())
            {
                var mapper = Mapper(host);
                var lookup = mapper.ApplicationViewMappers;

                // Tabbed and generic views each have a mapper of their own, ViewLayoutInfo has
                // none, and adding a second tabbed mapper throws ArgumentException.
                Assert.IsType<TabbedApplicationViewMapper>(lookup.GetByLayoutType(typeof(TabbedViewInfo)));
                Assert.NotNull(lookup.GetByLayoutType(typeof(GenericViewInfo)));
                Assert.NotSame(lookup.GetByLayoutType(typeof(GenericViewInfo)), lookup.GetByLayoutType(typeof(TabbedViewInfo)));
                Assert.Null(lookup.GetByLayoutType(typeof(ViewLayoutInfo)));
                Assert.Throws<ArgumentException>(() => lookup.AddApplicationViewMapper(new TabbedApplicationViewMapper(mapper)));
            }
        }

        [Fact]
        public void TranslateTextTakesTheDriverTextThenTheDefaultThenThePlaceholder()
        {
            var log = new Log();
            var texts = new TextResources(new TextDriver(), log);

            // The stub answers Verbunden for UI_TEXT_0, which is how this id reaches the driver.
            Assert.Equal("Verbunden", texts.TranslateText(DefaultStrings.SB_TEXT_CONNECTED));
            // An answer starting with ## counts as no text, so the default Disconnected is used.
            Assert.Equal("Disconnected", texts.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTED));
            // Id 2 has no default, so the placeholder itself comes back; none of these three
            // lookups logs an error.
            Assert.Equal("##UI_TEXT_2", texts.TranslateText(2));
            Assert.Equal(0, log.Errors);
            // A failing driver is logged and the default is used.
            Assert.Equal("Data Set", texts.TranslateText(DefaultStrings.SB_TEXT_DATASET));
            // The throw for UI_TEXT_8 is logged once, and the default Data Set is returned in its
            // place.
            Assert.Equal(1, log.Errors);
            // The private text channel is asked before the base services.
            Assert.Equal("Privat", new TextResources(new PrivateTextDriver(), log).TranslateText(DefaultStrings.SB_TEXT_CONNECTED));
        }

        /// <summary>
        /// Stub driver whose GetNLSString throws for UI_TEXT_8, answers Verbunden for UI_TEXT_0 and
        /// otherwise returns ## followed by the id; its other members return null or false, or do
        /// nothing.
        /// </summary>
        private class TextDriver : IDtm, IDTMBaseServices
        {
            public string GetNLSString(string textId)
            {
                if (textId == "UI_TEXT_8")
                {
                    throw new InvalidOperationException("no texts");
                }
                return textId == "UI_TEXT_0" ? "Verbunden" : "##" + textId;
            }

            public object GetItem(string itemKey) { return null; }
            public void SetItem(string itemKey, object value) { }
            public string GetDTMInfo() { return null; }
            public bool RegisterActiveXControl(string progId, string invokeId, object control, bool online) { return false; }
            public void UnregisterActiveXControl(string invokeId, bool online) { }
            public void CloseRequest(string invokeId) { }
        }

        private class PrivateTextDriver : TextDriver, IPrivateActiveXCommunication
        {
            /// <summary>
            /// Explicit implementation, so only calls made through IPrivateActiveXCommunication get
            /// Privat; the inherited GetNLSString still answers Verbunden.
            /// </summary>
            string IPrivateActiveXCommunication.GetNLSString(string textId) { return textId == "UI_TEXT_0" ? "Privat" : "##" + textId; }
        }

        /// <summary>
        /// Log stub that counts error entries only and reports Error as its enabled level.
        /// </summary>
        private class Log : ILogService
        {
            /// <summary>
            /// The test reads this count to check that only the failing lookup was logged.
            /// </summary>
            public int Errors;
            public LogLevel LogLevels { get { return LogLevel.Error; } }
            public void Initialize(LogLevel logLevels, string name) { }

            public void LogMessage(LogLevel logLevel, string source, string message)
            {
                if (logLevel == LogLevel.Error)
                {
                    Errors++;
                }
            }
        }
    }
}
