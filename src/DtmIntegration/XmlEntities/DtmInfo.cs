/*
 * Root DTMInfo element binding with the DTM's name and status attributes, most kept as raw strings
 * rather than parsed values. The two bool attributes are paired with Specified properties, so
 * absence can be told apart from false.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    [XmlRoot(ElementName = "DTMInfo")]
    public class DtmInfo
    {
        [XmlAttribute(AttributeName = "dataSetState")]
        public string DataSetState { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string DtmName { get; set; }

        [XmlAttribute(AttributeName = "isCommunicating")]
        public bool IsCommunicating { get; set; }

        public bool IsCommunicatingSpecified { get; set; }

        [XmlAttribute(AttributeName = "isPrivateDialogEnabled")]
        public bool IsPrivateDialogEnabled { get; set; }

        public bool IsPrivateDialogEnabledSpecified { get; set; }

        [XmlAttribute(AttributeName = "modifiedInDevice")]
        public string ModifiedInDevice { get; set; }

        [XmlAttribute(AttributeName = "state")]
        public string State { get; set; }

        [XmlAttribute(AttributeName = "userLevel")]
        public string UserLevel { get; set; }
    }
}
