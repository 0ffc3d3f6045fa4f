/*
 * Extends a parameter control description with optional child elements for its choice list and a
 * label-line override.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
	public class FdtOptionControlInfo : FdtParameterControlInfo
	{
		#region public properties

		[XmlElement]
		public ChoiceCollectionInfo ChoiceCollection{ get; set; }

		[XmlElement]
		public OverwriteLabelLinesInfo OverwriteLabelLines { get; set; }

		#endregion
	}
}
