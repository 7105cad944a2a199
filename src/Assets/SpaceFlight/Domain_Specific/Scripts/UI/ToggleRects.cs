/*
 * Computes screen rects for the toggle buttons through MR.SR. One layout is a grid anchored at the
 * bottom-right, with columns counting leftward and rows counting upward. The other is a single
 * stack of center-bottom slots that counts upward.
 */
using UnityEngine;

public static class ToggleRects
{
    const int BOTTOM_COLUMNS = 5;
    const float BOTTOM_XSPACING = 0.198f;
    const float BOTTOM_XSIZE = 0.184f;
    const float BOTTOM_YSPACING = 0.10f;
    const float BOTTOM_YSIZE = 0.09f;
    static public Rect BOTTOM_BUTTONS(int nx, int ny)
    {
        // A negative column counts from the left end: -1 becomes column 4, whose left edge is 1 -
        // 5 * 0.198 = 0.01.
        if (nx < 0)
            nx = BOTTOM_COLUMNS + nx;
        int x = (nx + 1);
        int y = (ny + 1);
        return MR.SR(1.0f - x * BOTTOM_XSPACING, 1.0f - y * BOTTOM_YSPACING, BOTTOM_XSIZE, BOTTOM_YSIZE);
    }

    const float CENTER_BOTTOM_XPOS = 0.30f;
    static float CENTER_BOTTOM_YSPACING { get { return MR.LS ? 0.16f : 0.14f; } }

    const float CENTER_BOTTOM_WIDTH = 0.32f;
    const float CENTER_BOTTOM_HEIGHT = .09f;
    /// <summary>
    /// Slot n has its top at 1 - spacing * (n + 1); for example, when MR.LS is true, slot 0 is at
    /// 0.84 and slot 2 is at 0.52.
    /// </summary>
    static public Rect CENTER_BOTTOM_STACK(int n)
    {
        int x = n;
        ++x;
        return MR.SR(CENTER_BOTTOM_XPOS, 1.0f - CENTER_BOTTOM_YSPACING  * x, CENTER_BOTTOM_WIDTH, CENTER_BOTTOM_HEIGHT);
    }
}
