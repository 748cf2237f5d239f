/*
 * Enums for lerps: sine curve shapes, stages of a lerp that rises to a peak and then returns, and
 * the screen edge a transition starts from.
 */
namespace GalvoVio.Lerp
{
    internal enum CurveTypeForSinLerp
    {
        EaseIn,
        EaseOut,
        EaseInAndOut_Smooth
    }

    public enum POPLERPER_STATUS
    {
        DELAYED,
        LERPING_TOWARD_PEAK,
        REACHED_PEAK_THIS_FRAME,
        LERPING_TOWARD_END,
        REACHED_END_THIS_FRAME,
        COMPLETED
    }

    public enum ScreenTransitionLerpType
    {
        FromNearest,
        FromNearestSide,
        FromHearestVerticalEdges,
        FromTop,
        FromBottom,
        FromLeft,
        FromRight,
        None
    }
}
