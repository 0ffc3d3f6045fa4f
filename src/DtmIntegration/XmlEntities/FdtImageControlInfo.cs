/*
 * Describes an image control as XmlSerializer reads it from layout XML, mapping lower-case
 * attributes to properties. An absent attribute leaves 0 or null.
 */
namespace ObriVan.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;

    public class FdtImageControlInfo : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "actionId")]
        public int ActionId
        {
            get; set; }

        [XmlAttribute(AttributeName = "height")]
        public int Height { get; set; }

        [XmlAttribute(AttributeName = "imagePath")]
        public string ImagePath { get; set; }

        [XmlAttribute(AttributeName = "resourceId")]
        public string ResourceId { get; set; }

        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }
    }
}
