/*
 * XmlSerializer shape of an Entry element: label, tag and assigned application view id as
 * attributes, plus nested Entry children that form a tree of any depth.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class EntryInfo
    {
        [XmlAttribute(AttributeName = "assignedApplicationViewId")]
        public string AssignedApplicationViewId
        {
            get;
            set;
        }

        /// <summary>
        /// Child Entry elements appear directly inside the parent, without a wrapper element.
        /// </summary>
        [XmlElement(Type = typeof(EntryInfo), ElementName = "Entry")]
        public EntryInfo[] Entries
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "label")]
        public string Label
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "tag")]
        public string Tag
        {
            get;
            set;
        }
    }
}
