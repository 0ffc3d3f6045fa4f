/*
 * Holds a control's grid placement and x/y coordinates, read from XML attributes.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
	public class LocationInfo
	{
		#region constructors

		/// <summary>
		/// XmlSerializer calls this constructor, so an element without column or newRow attributes
		/// gets column 0 and starts a new row.
		/// </summary>
		public LocationInfo()
		{
			Column = 0;
			NewRow = true;
		}

		#endregion

		#region public properties

		[XmlAttribute(AttributeName = "column")]
		public int Column { get; set; }

		[XmlAttribute(AttributeName = "x")]
		public int LocationX { get; set; }

		[XmlAttribute(AttributeName = "y")]
		public int LocationY { get; set; }

		[XmlAttribute(AttributeName = "newRow")]
		public bool NewRow { get; set; }

		#endregion
	}
}
