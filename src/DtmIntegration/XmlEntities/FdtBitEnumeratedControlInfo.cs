/*
 * Adds bit enumerator list, label-line override and validator child elements to the parameter
 * control's XML shape; each stays null when its element is absent.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class FdtBitEnumeratedControlInfo : FdtParameterControlInfo
    {
        [XmlElement]
        public BitEnumeratorListInfo BitEnumeratorList
        {
            get;
            set;
        }

        [XmlElement]
        public OverwriteLabelLinesInfo OverwriteLabelLines
        {
            get;
            set;
        }

        [XmlElement]
        public ValidatorInfo Validator
        {
            get;
            set;
        }
    }
}
