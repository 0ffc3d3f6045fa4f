/*
 * Carries the labelLines attribute; the mapper copies it to LabelLines only when the element is
 * present.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class OverwriteLabelLinesInfo
    {
        [XmlAttribute(AttributeName = "labelLines")]
        public int LabelLines
        {
            get;
            set;
        }
    }
}
