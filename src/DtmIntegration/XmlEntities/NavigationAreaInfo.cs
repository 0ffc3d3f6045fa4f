/*
 * Describes a navigation area whose Entry elements sit directly beneath it with no wrapper, plus a
 * hide attribute kept as text.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
	public class NavigationAreaInfo
	{
		#region public properties

		[XmlElement(typeof(EntryInfo), ElementName = "Entry")]
		public EntryInfo[] Entries { get; set; }

		[XmlAttribute(AttributeName = "hide")]
		public string Hide { get; set; }

		#endregion
	}
}
