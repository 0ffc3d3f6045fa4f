/*
 * XML entity for FdtIPAddressControl elements, adding nothing to FdtParameterControlInfo.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
  public class FdtIpAddressControlInfo : FdtParameterControlInfo
  {
  }
}
