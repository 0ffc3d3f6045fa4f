/*
 * Defines XML-mapped view layout data: attributes shared by every view, and a tabbed layout that
 * holds child views.
 */
using System;
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class ViewLayoutInfo
    {
        [XmlAttribute(AttributeName = "autoSizeLables")]
        public bool AutoSizeLabelWidths { get; set; }

        [XmlAttribute(AttributeName = "helpContextId")]
        public string HelpContextId { get; set; }

        [XmlAttribute(AttributeName = "viewId")]
        public string ViewId { get; set; }
    }

    public class TabbedViewInfo : ViewLayoutInfo
    {        
        /// <summary>
        /// Each GenericView child element is deserialized as GenericViewInfo and stored in this
        /// base-typed array.
        /// </summary>
        [XmlElement(ElementName = "GenericView", Type = typeof(GenericViewInfo))]
        public ViewLayoutInfo[] TabbedViews { get; set; }
    }
}
