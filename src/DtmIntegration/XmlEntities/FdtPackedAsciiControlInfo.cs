/*
 * Reuses the text control's XML shape unchanged; the distinct type selects
 * PackedAsciiControlDataMapper.
 */
namespace ObriVan.DtmIntegration.XmlEntities
{
    public class FdtPackedAsciiControlInfo : FdtTextControlInfo
    {
    }
}
