/*
 * XmlSerializer binding for one control's runtime data, as carried in ViewData. Every member is
 * optional. Each bool or int attribute has a companion Specified flag that XmlSerializer sets when
 * the attribute is present, and the mappers read such a value only when its flag is true. This
 * lets a data update tell an absent attribute from one set to false or zero.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class ControlDataInfo
    {
        [XmlAttribute(AttributeName = "available")]
        public bool Available { get; set; }

        /// <summary>
        /// XmlIgnore keeps the flag from being written as an attribute of its own; XmlSerializer
        /// still sets it from the presence of available.
        /// </summary>
        [XmlIgnore()]
        public bool AvailableSpecified { get; set; }

        /// <summary>
        /// When present, the combo box mapper replaces the choices it built from the layout with
        /// these.
        /// </summary>
        [XmlElement()]
        public ChoiceCollectionInfo ChoiceCollection { get; set; }

        [XmlAttribute(AttributeName = "enabled")]
        public bool Enabled { get; set; }

        [XmlIgnore()]
        public bool EnabledSpecified { get; set; }

        [XmlAttribute(AttributeName = "height")]
        public int Height { get; set; }

        [XmlIgnore()]
        public bool HeightSpecified { get; set; }

        [XmlAttribute(AttributeName = "imagePath")]
        public string ImagePath { get; set; }

        /// <summary>
        /// A null label leaves the view model's label as it was; an empty string still overwrites
        /// it.
        /// </summary>
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "modified")]
        public bool Modified { get; set; }

        [XmlIgnore()]
        public bool ModifiedSpecified { get; set; }

        [XmlAttribute(AttributeName = "refreshing")]
        public bool Refreshing { get; set; }

        [XmlIgnore()]
        public bool RefreshingSpecified { get; set; }

        [XmlAttribute(AttributeName = "resourceId")]
        public string ResourceId { get; set; }

        [XmlAttribute(AttributeName = "semanticError")]
        public string SemanticError { get; set; }

        [XmlAttribute(AttributeName = "inconsistentFlag")]
        public string InconsistentFlag { get; set; }

        [XmlAttribute(AttributeName = "stringLength")]
        public int StringLength { get; set; }

        [XmlIgnore()]
        public bool StringLengthSpecified { get; set; }

        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }

        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }

        /// <summary>
        /// A ValidatorInfo of the kind CreateValidator turns into a signed or double numeric range
        /// check, or null for an unknown type.
        /// </summary>
        [XmlElement()]
        public ValidatorInfo Validator { get; set; }

        /// <summary>
        /// Kept as text and passed to ApplyValueFromString by the parameter mappers.
        /// </summary>
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }

        [XmlAttribute(AttributeName = "visible")]
        public bool Visible { get; set; }

        [XmlIgnore()]
        public bool VisibleSpecified { get; set; }

        [XmlAttribute(AttributeName = "width")]
        public int Width { get; set; }

        [XmlIgnore()]
        public bool WidthSpecified { get; set; }
    }
}
