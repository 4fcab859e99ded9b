/*
 * Extension methods convert a Unity Color between RGB and HSV. Hue, saturation and value are
 * stored in the r, g and b channels, each in the 0 to 1 range. AsHSV finds the hue from which
 * channel is largest. FromHSV maps the hue to one of six sectors to rebuild the channels. Both use
 * the same channel layout, so the output of one can be fed to the other.
 */
using System.Linq;
using UnityEngine;

namespace ColorExtensions {
    public static class ColorExtension {
        /// <summary>
        /// Converts a RGB value to HSV value.
        /// </summary>
        /// <param name="rgb">the values to be converted</param>
        /// <returns>the value that is converted (RGB -> HSV)</returns>
        public static Color AsHSV (this Color rgb) {
            // K holds the hue offset of the sector picked by the swaps below, and stays 0 when red
            // is already largest.
            float K = 0f;

            // This swap makes g at least b, and K becomes -1, so the later Abs flips the sign of
            // the (g - b) term.
            if (rgb.g < rgb.b) {
                float tmp = rgb.g;
                rgb.g = rgb.b;
                rgb.b = tmp;
                K = -1f;
            }

            // After this swap r holds the largest channel. Example, pure blue (0,0,1): the first
            // swap gives g=1 and K=-1, then this one gives r=1, g=0 and K = -1/3 + 1 = 2/3, so the
            // hue is 2/3, or 240 degrees.
            if (rgb.r < rgb.g) {
                float tmp = rgb.g;
                rgb.g = rgb.r;
                rgb.r = tmp;
                K = -2f / 6f - K;
            }

            // Chroma is the maximum minus the minimum, and both it and v read r because r now
            // holds the maximum.
            float chroma = rgb.r - Mathf.Min(rgb.g, rgb.b);
            // The tiny epsilon keeps gray input (chroma 0) from dividing by zero, so gray gets hue
            // 0.
            float h = Mathf.Abs(K + (rgb.g - rgb.b) / (6f * chroma + 1e-20f));
            // The epsilon likewise gives black a saturation of 0 instead of NaN.
            float s = chroma / (rgb.r + 1e-20f);
            float v = rgb.r;

            // Hue, saturation and value go into r, g and b, and alpha takes the constructor's
            // default of 1.
            return new Color(h, s, v);
        }

        /// <summary>
        /// Converts a HSV value to RGB value.
        /// </summary>
        /// <param name="color">the values to be converted</param>
        /// <returns>the value that is converted (HSV -> RGB)</returns>
        public static Color FromHSV (this Color color) {
            float hue = color.r;
            float saturation = color.g;
            float value = color.b;

            // Zero saturation returns a gray at the value level, whatever the hue.
            if (saturation == 0) {
                color = new Color(value, value, value);
            } else if (value == 0) {
                color = Color.black;
            } else {
                // Hue times 6 splits the circle into six sectors, with i as the sector and f as
                // the position within it.
                float max = hue * 6f;
                int i = Mathf.FloorToInt(max);
                float f = max - i;

                // p is the lowest channel of the sector, q falls and t rises as f grows.
                float p = value * (1f - saturation);
                float q = value * (1f - saturation * f);
                float t = value * (1f - saturation * (1f - f));

                // Switching on i + 1 lets a hue just below 0 (case 0) and a hue of exactly 1 (case
                // 7) wrap onto the magenta-to-red and red-to-yellow sectors, while hues further
                // out become black. Example: hue 0.5, s 1, v 1 gives i 3, f 0, p 0, q 1 and t 0,
                // which is case 4, cyan (0,1,1).
                switch (i + 1) {
                    case 0:
                        color = new Color(value, p, q);
                        break;
                    case 1:
                        color = new Color(value, t, p);
                        break;
                    case 2:
                        color = new Color(q, value, p);
                        break;
                    case 3:
                        color = new Color(p, value, t);
                        break;
                    case 4:
                        color = new Color(p, q, value);
                        break;
                    case 5:
                        color = new Color(t, p, value);
                        break;
                    case 6:
                        color = new Color(value, p, q);
                        break;
                    case 7:
                        color = new Color(value, t, p);
                        break;
                    default:
                        color = new Color(0, 0, 0);
                        break;
                }

                // Clamping keeps each channel within 0 to 1 when the saturation or value lies
                // outside that range.
                color.r = Mathf.Clamp01(color.r);
                color.g = Mathf.Clamp01(color.g);
                color.b = Mathf.Clamp01(color.b);
            }

            return color;
        }
    }
}
