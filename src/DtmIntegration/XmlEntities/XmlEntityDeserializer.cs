/*
 * Parses XML strings into the driver status, UI layout and view data entity trees. Each read
 * method creates its serializer for one root type on first use. It keeps that serializer in a
 * static field shared by every instance, then deserializes through a text reader with its resolver
 * cleared.
 */
using System.Xml;
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
	public class XmlEntityDeserializer
	{
		#region fields

		private static XmlSerializer _dtmInfoSerializer;
		private static XmlSerializer _uiLayoutDescriptionSerializer;
		private static XmlSerializer _viewDataSerializer;

		#endregion

		#region public methods

		public DtmInfo ReadDtmStatusInfo(string xml)
		{
			if (_dtmInfoSerializer == null)
				_dtmInfoSerializer = new XmlSerializer(typeof(DtmInfo));

			using (System.IO.StringReader reader = new System.IO.StringReader(xml))
			{
				using (XmlTextReader xmlTextReader = new XmlTextReader(reader))
				{
					// With no resolver, references to external DTDs or entities are not resolved
					// while reading.
					xmlTextReader.XmlResolver = null;
					// The as cast yields null if the root is not a DtmInfo. Malformed XML makes
					// Deserialize throw InvalidOperationException instead.
					return _dtmInfoSerializer.Deserialize(xmlTextReader) as DtmInfo;
				}
			}
		}

		public UiLayoutDescriptionInfo ReadUiLayoutDescriptionInfo(string xml)
		{
			if (_uiLayoutDescriptionSerializer == null)
				_uiLayoutDescriptionSerializer = new XmlSerializer(typeof(UiLayoutDescriptionInfo));

			using (System.IO.StringReader reader = new System.IO.StringReader(xml))
			{
				using (XmlTextReader xmlTextReader = new XmlTextReader(reader))
				{
					xmlTextReader.XmlResolver = null;
					return _uiLayoutDescriptionSerializer.Deserialize(xmlTextReader) as UiLayoutDescriptionInfo;
				}
			}
		}

		public ViewDataInfo ReadViewDataInfo(string xml)
		{
			if (_viewDataSerializer == null)
				_viewDataSerializer = new XmlSerializer(typeof(ViewDataInfo));

			using (System.IO.StringReader reader = new System.IO.StringReader(xml))
			{
				using (XmlTextReader xmlTextReader = new XmlTextReader(reader))
				{
					xmlTextReader.XmlResolver = null;
					return _viewDataSerializer.Deserialize(xmlTextReader) as ViewDataInfo;
				}
			}
		}

		#endregion
	}
}
