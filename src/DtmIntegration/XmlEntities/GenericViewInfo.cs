/*
 * XML entity for a generic application view: its child control elements, label, layout manager and
 * vertical divider flag. XmlSerializer picks the FdtControlInfo subtype by element name, and the
 * array keeps document order across the mixed control types. ViewModelMapper maps this type with
 * GenericApplicationViewMapper.
 */
using System.Xml.Serialization;
using ObriVan.Views.MonitoringView;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class GenericViewInfo : ViewLayoutInfo
    {
        /// <summary>
        /// Each element name maps to exactly one subtype, and an element not listed here is not
        /// read into this array. The IP address element is spelled FdtIPAddressControl, with a
        /// capital IP.
        /// </summary>
        [XmlElement(ElementName = "MonitoringControl", Type = typeof(MonitoringControlXmlEntity))]
        [XmlElement(ElementName = "FdtTextControl", Type = typeof(FdtTextControlInfo))]
        [XmlElement(ElementName = "FdtComboBoxControl", Type = typeof(FdtComboBoxControlInfo))]
        [XmlElement(ElementName = "FdtStaticTextControl", Type = typeof(FdtStaticTextControlInfo))]
        [XmlElement(ElementName = "FdtCaptionControl", Type = typeof(FdtCaptionControlInfo))]
        [XmlElement(ElementName = "FdtImageControl", Type = typeof(FdtImageControlInfo))]
        [XmlElement(ElementName = "FdtBitEnumeratedControl", Type = typeof(FdtBitEnumeratedControlInfo))]
        [XmlElement(ElementName = "FdtOptionControl", Type = typeof(FdtOptionControlInfo))]
        [XmlElement(ElementName = "FdtPackedAsciiControl", Type = typeof(FdtPackedAsciiControlInfo))]
        [XmlElement(ElementName = "FdtButtonControl", Type = typeof(FdtButtonControlInfo))]
        [XmlElement(ElementName = "FdtIPAddressControl", Type = typeof(FdtIpAddressControlInfo))]

        public FdtControlInfo[] FdtControls { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "layoutManager")]
        public string LayoutManager { get; set; }

        /// <summary>
        /// An absent verticalDivider attribute leaves the flag false.
        /// </summary>
        [XmlAttribute(AttributeName = "verticalDivider")]
        public bool VerticalDivider { get; set; }
    }
}
