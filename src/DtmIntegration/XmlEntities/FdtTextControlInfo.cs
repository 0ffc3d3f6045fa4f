using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class FdtTextControlInfo : FdtParameterControlInfo
    {
        /// <summary>
        /// XML attribute values must parse as an integer, or reading the view definition fails.
        /// </summary>
        [XmlAttribute(AttributeName = "stringLength")]
        public int StringLength { get; set; }

        /// <summary>
        /// XML attribute values must be "true", "false", "1" or "0".
        /// </summary>
        [XmlAttribute(AttributeName = "autoSize")]
        public bool AutoSize { get; set; }
                
        /// <summary>
        /// Is not part of the fdt view definition .. be healthy and patch the fdt.xmls :X
        /// </summary>        
        [XmlElement]
        public OverwriteSizeInfo OverwriteSize { get; set; }

        /// <summary>
        /// Is not part of the fdt view definition .. be healthy and patch the fdt.xmls :X
        /// </summary>        
        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

        [XmlElement]
        public ValidatorInfo Validator { get; set; }
    }
}
