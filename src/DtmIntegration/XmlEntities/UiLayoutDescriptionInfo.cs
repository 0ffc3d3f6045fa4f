/*
 * Root UILayoutDescription binding that splits a layout into its application area and its
 * navigation area.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    [XmlRoot(ElementName = "UILayoutDescription")]
    public class UiLayoutDescriptionInfo
    {
        [XmlElement()]
        public ApplicationAreaInfo ApplicationArea { get; set; }

        [XmlElement()]
        public NavigationAreaInfo NavigationArea { get; set; }
    }

}
