// Stand-in for the drag-image helper of the common UI helpers (PTKGenericCommonUI.Helpers.DragHelper),
// which wraps the Windows image-list drag calls. No such library exists here, so these calls draw no
// drag image and only let the drag go on: BeginDrag always succeeds.
using System;

namespace PTKGenericCommonUI.Helpers
{
    public static class DragHelper
    {
        /// <summary>Starts dragging image <paramref name="imageIndex"/> of the image list; always true.</summary>
        public static bool ImageList_BeginDrag(IntPtr imageListHandle, int imageIndex, int hotspotX, int hotspotY)
        {
            return true;
        }

        /// <summary>Ends the drag begun by ImageList_BeginDrag.</summary>
        public static void ImageList_EndDrag()
        {
        }

        /// <summary>Shows the drag image over the given window at (x, y); always true.</summary>
        public static bool ImageList_DragEnter(IntPtr windowHandle, int x, int y)
        {
            return true;
        }

        /// <summary>Moves the drag image to (x, y); always true.</summary>
        public static bool ImageList_DragMove(int x, int y)
        {
            return true;
        }
    }
}
