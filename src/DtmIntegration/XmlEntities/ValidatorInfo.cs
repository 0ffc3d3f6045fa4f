/*
 * XML entity for a validator element: its type plus min and max bounds, kept as unparsed attribute
 * strings.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
  public class ValidatorInfo
  {
    [XmlAttribute(AttributeName = "type")]
    public string Type { get; set; }

    [XmlAttribute(AttributeName = "min")]
    public string Min { get; set; }

    [XmlAttribute(AttributeName = "max")]
    public string Max { get; set; }
  }
}
