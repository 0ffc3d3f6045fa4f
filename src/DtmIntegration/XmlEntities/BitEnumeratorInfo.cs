/*
 * Binds one BitEnumerator XML entry: label and tooltip text plus an unsigned value read from the
 * value attribute.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class BitEnumeratorInfo
    {
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute(AttributeName = "value")]
        public uint Value { get; set; }
    }
}
