/*
 * Describes one selectable choice through its caption and tag XML attributes.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
	public class ChoiceInfo
	{
		#region public properties

		[XmlAttribute(AttributeName = "caption")]
		public string Caption { get; set; }

		[XmlAttribute(AttributeName = "tag")]
		public string Tag { get; set; }

		#endregion
	}
}
