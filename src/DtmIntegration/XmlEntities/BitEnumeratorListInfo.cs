/*
 * Reads repeated BitEnumerator child elements, with no wrapper element, into an array in document
 * order.
 */
using System;
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class BitEnumeratorListInfo
    {
        [XmlElement(ElementName = "BitEnumerator", Type = typeof(BitEnumeratorInfo))]
        public BitEnumeratorInfo[] BitEnumerators { get; set; }
    }
}
