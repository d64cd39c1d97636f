/*
 * Builds a Color from 0..255 channels: (255, 128, 0) gives (1, 0.502, 0), alpha 1.
 */
using UnityEngine;

public static class myColor
{
    /// <summary>
    /// Channels in 0..255.
    /// </summary>
    public static Color GetColor(int r, int g, int b, int a = 255)
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }
}
