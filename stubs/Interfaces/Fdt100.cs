// Stand-in for the FDT 1.x interface assembly (Jigfdt.Fdt100) that the frame application and
// the device driver share. Only the members the UI calls are declared.
namespace Jigfdt.Fdt100
{
    /// <summary>The device driver object that the frame hands to the UI.</summary>
    public interface IDtm
    {
    }

    /// <summary>What the frame calls on a driver-hosted user interface control.</summary>
    public interface IDtmActiveXControl
    {
        bool Init(string invokeId, string functionCall, IDtm dtm);

        bool PrepareToRelease();
    }
}
