/*
 * Holds the application area read from layout XML: an icon-tooltip flag, plus TabbedContainer and
 * GenericView elements deserialized into ApplicationViews in document order.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
	public class ApplicationAreaInfo
	{
	    [XmlAttribute(AttributeName = "enableIconTooltip")]
		public bool EnableIconTooltip { get; set; }

		[XmlElement(ElementName = "TabbedContainer", Type = typeof(TabbedViewInfo))]
		[XmlElement(ElementName = "GenericView", Type = typeof(GenericViewInfo))]
		public ViewLayoutInfo[] ApplicationViews { get; set; }
	}
}
