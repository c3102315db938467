/*
 * Gives one pointer phase per call for touch and mouse alike: the first touch wins whenever any
 * exists, else mouse button 0 decides, and None when neither is active.
 */
using UnityEngine;

namespace GodTouches
{
    // タッチとマウスの共通取得
    public static class GodTouch
    {
        public static GodPhase GetPhase()
        {
            if (Input.touchCount > 0) return (GodPhase)Input.GetTouch(0).phase;
            if (Input.GetMouseButtonDown(0)) return GodPhase.Began;
            // Down is tested before held, so the press frame reports Began rather than Moved.
            if (Input.GetMouseButton(0)) return GodPhase.Moved;
            if (Input.GetMouseButtonUp(0)) return GodPhase.Ended;
            return GodPhase.None;
        }
    }
}
