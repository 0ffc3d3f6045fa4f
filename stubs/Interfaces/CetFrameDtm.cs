// Stand-in for the CET frame interface assembly (SchneiderElectric.Cet.FrameDtm): how a CET
// frame finds a driver's user interface and reads its properties. Only the members the UI and
// the stand-in frame call are declared.
namespace SchneiderElectric.Cet.FrameDtm
{
    /// <summary>A user interface that can be presented in a CET frame.</summary>
    public interface ICetDtmActiveX
    {
        void SubscribeActiveXForCET();
    }

    /// <summary>Serves named properties as XML buffers.</summary>
    public interface ICetPropertyServer
    {
        int GetProperty(string propID, out string value);

        int Subscribe(string targetID, string propID, ICetEventable target);

        int Unsubscribe(string targetID, string propID);
    }

    /// <summary>Receives events.</summary>
    public interface ICetEventable
    {
        int Event(string sourceID, string eventID, string value);
    }

    /// <summary>A driver that can be shown in a CET frame.</summary>
    public interface ICetDtmCore
    {
        ICetFrame GetCetFrame();

        string GetDtmID();
    }

    /// <summary>The CET frame.</summary>
    public interface ICetFrame
    {
        void GetActiveXPresenter(string dtmId, string presenterType, ICetPropertyServer activeX,
            out string newPresenterId, out ICetFrameActiveXPresenter presenter);
    }

    /// <summary>The frame's presenter of one user interface.</summary>
    public interface ICetFrameActiveXPresenter
    {
        string PresenterID { get; }

        int GetProperty(string propID, out string value);
    }

    public enum ICtActiveXPropertyError
    {
        eNoError = 0,
        eUnknownProp = 1,
    }

    public enum ICtActiveXDispatcherError
    {
        eNoError = 0,
        eNotImplemented = 1,
    }
}
