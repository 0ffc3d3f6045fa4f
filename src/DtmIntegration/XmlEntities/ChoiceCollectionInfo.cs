/*
 * Holds the repeated Choice elements of its parent, each read as a ChoiceInfo.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
  public class ChoiceCollectionInfo
  {
    [XmlElement(ElementName = "Choice", Type = typeof(ChoiceInfo))]
    public ChoiceInfo[] Choices { get; set; }
  }
}
