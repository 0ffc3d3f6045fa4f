// Stand-in for the CET frame object (SchneiderElectric.Cet.FrameDtm.ICetFrame) that a CET frame
// gives its drivers, and for the presenter it makes for each user interface that subscribes: the
// presenter only wraps the UI's property server, so the frame can read its properties (Dirty).
using SchneiderElectric.Cet.FrameDtm;

namespace StandInFrame
{
    public class CetFrame : ICetFrame
    {
        private int _presenterCount;

        /// <summary>The presenter made by the last GetActiveXPresenter, or null.</summary>
        public CetPresenter Presenter { get; private set; }

        public void GetActiveXPresenter(string dtmId, string presenterType, ICetPropertyServer activeX,
            out string newPresenterId, out ICetFrameActiveXPresenter presenter)
        {
            _presenterCount++;
            Presenter = new CetPresenter(dtmId + "/" + presenterType + "/" + _presenterCount, activeX);
            newPresenterId = Presenter.PresenterID;
            presenter = Presenter;
        }
    }

    public class CetPresenter : ICetFrameActiveXPresenter
    {
        private readonly ICetPropertyServer _activeX;

        public CetPresenter(string presenterId, ICetPropertyServer activeX)
        {
            PresenterID = presenterId;
            _activeX = activeX;
        }

        public string PresenterID { get; private set; }

        public int GetProperty(string propID, out string value)
        {
            return _activeX.GetProperty(propID, out value);
        }
    }
}
