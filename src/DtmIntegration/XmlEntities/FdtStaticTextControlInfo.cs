/*
 * Static text layout entry carrying the same optional size and label-line override elements as the
 * combo box entry.
 */
namespace ObriVan.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class FdtStaticTextControlInfo : FdtControlInfo
    {
        [XmlElement()]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        [XmlElement()]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }
    }
}
