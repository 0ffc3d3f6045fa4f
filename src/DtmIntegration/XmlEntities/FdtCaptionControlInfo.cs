/*
 * Adds an optional size-override child element to a control description.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
	public class FdtCaptionControlInfo : FdtControlInfo
	{
		#region public properties

		[XmlElement]
		public OverwriteSizeInfo OverwriteSize { get; set; }

		#endregion
	}
}
