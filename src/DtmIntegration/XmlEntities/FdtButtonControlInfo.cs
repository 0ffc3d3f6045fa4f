/*
 * Button control layout entry adding actionId and tooltip XML attributes; a missing actionId
 * leaves 0.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class FdtButtonControlInfo : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "actionId")]
        public int ActionId { get; set; }

        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }
    }
}
