using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
  /// <summary>
  /// Reads one value and notes if it was marked nil; writing is not supported.
  /// </summary>
  public class OptionalAttribute<TBaseType> : IXmlSerializable
  {
    public bool HasValue { get; private set; }

    public TBaseType Value { get; private set; }

    XmlSchema IXmlSerializable.GetSchema()
    {
      return null;
    }

    void IXmlSerializable.ReadXml(XmlReader reader)
    {
      // Only the exact attribute text "true" marks the value as missing.
      // Either way the reader ends past the element, so the elements after it are read too.
      if (reader.GetAttribute("nil") == "true")
      {
        this.HasValue = false;
        reader.Skip();
      }
      else
      {
        // The element's text is the value. Convert.ChangeType uses the current culture and
        // throws when the text does not fit TBaseType.
        this.Value = (TBaseType)Convert.ChangeType(reader.ReadElementContentAsString(), typeof(TBaseType));
        this.HasValue = true;
      }
    }

    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
      throw new NotSupportedException();
    }
  }
}
