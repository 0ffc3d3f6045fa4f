/*
 * Optional layout override carrying a control's height and width as XML attributes.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
	public class OverwriteSizeInfo
	{
		/// <summary>
		/// Absent attributes keep these zero values after deserialization.
		/// </summary>
		public OverwriteSizeInfo()
		{
			this.ControlWidth = 0;
			this.ControlHeight = 0;
		}

		[
			XmlAttribute(AttributeName = "controlHeight")
		]
		public int ControlHeight { get; set; }

		[
			XmlAttribute(AttributeName = "controlWidth")
		]
		public int ControlWidth { get; set; }
	}
}
