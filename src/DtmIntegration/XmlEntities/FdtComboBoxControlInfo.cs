/*
 * Combo box layout entry: parameter control attributes plus an optional fixed choice list and
 * optional width and label-line overrides, each null when its element is absent.
 */
namespace ObriVan.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class FdtComboBoxControlInfo : FdtParameterControlInfo
    {

        [XmlElement()]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        [XmlElement()]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement()]
        public OverwriteSizeInfo OverwriteSize { get; set; }
    }
}
