/*
 * Root ViewData binding: each ControlData child element becomes one ControlDataInfo, unwrapped, in
 * document order.
 */
using System;
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    [XmlRoot(ElementName = "ViewData")]
    public class ViewDataInfo
    {
        [XmlElement(ElementName = "ControlData", Type = typeof(ControlDataInfo))]
        public ControlDataInfo[] ControlData { get; set; }
    }
}
