using System;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;

namespace SecurePack
{
    public class Colors
    {
        /// <summary>
        /// Erroneous data
        /// </summary>
        [XmlIgnore]
        public static Color InvalidRed { get { return Color.FromArgb(243, 225, 223); } }
        /// <summary>
        /// Valid data
        /// </summary>
        [XmlIgnore]
        public static Color ValidGreen { get { return Color.FromArgb(209, 255, 202); } }
        /// <summary>
        /// Blue uniform color for tab content
        /// </summary>
        [XmlIgnore]
        public static Color TabContentBlueColor { get { return Color.FromArgb(226, 235, 247); } }
        /// <summary>
        /// Blue color, darker than TabContentBlueColor.
        /// It could be used for borders
        /// </summary>
        [XmlIgnore]
        public static Color BorderBlueColor { get { return Color.FromArgb(141, 178, 227); } }
        /// <summary>
        /// Nearly white green
        /// </summary>
        [XmlIgnore]
        public static Color SuperLightGreen { get { return Color.MintCream; } }

        public static Color StringToColor(string color_string)
        {
            // Null or empty falls back to the system Control colour.
            if (String.IsNullOrEmpty(color_string))
            {
                return Color.FromName("Control");
            }
            // Empty entries are dropped, so "10,,20,30,255" parses the same as "10,20,30,255".
            string[] colors = color_string.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Input is R,G,B,A with alpha last, so index 3 goes first into FromArgb. For example,
            // "10,20,30,255" gives A=255, R=10, G=20, B=30. Fewer than four parts, non-numeric
            // text or values outside 0-255 throw.
            return Color.FromArgb(int.Parse(colors[3]), int.Parse(colors[0]), int.Parse(colors[1]), int.Parse(colors[2]));
        }

        /// <summary>
        /// Writes R,G,B,A, the same order StringToColor reads.
        /// </summary>
        public static string ColorToString(Color color)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(color.R.ToString());
            sb.Append(",");
            sb.Append(color.G.ToString());
            sb.Append(",");
            sb.Append(color.B.ToString());
            sb.Append(",");
            sb.Append(color.A.ToString());

            return sb.ToString();
        }
    }//end class
}//end namespace
