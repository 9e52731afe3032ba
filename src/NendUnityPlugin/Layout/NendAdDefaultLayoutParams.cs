/*
 * Holds an ad's gravity and four edge offsets, and turns them into one delimited string in a fixed
 * order.
 */
using System.Text;

namespace NendUnityPlugin.Layout
{
    internal class NendAdDefaultLayoutParams
    {
        internal int gravity;
        internal float left;
        internal float top;
        internal float right;
        internal float bottom;

        /// <summary>
        /// Output order is gravity, left, top, right, bottom; e.g. gravity 1 with offsets 0, 10, 0,
        /// 0 and delimiter "," gives "1,0,10,0,0". Virtual so subclasses can replace it.
        /// </summary>
        internal virtual string Join(string delimiter)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(gravity);
            stringBuilder.Append(delimiter);
            stringBuilder.Append(left);
            stringBuilder.Append(delimiter);
            stringBuilder.Append(top);
            stringBuilder.Append(delimiter);
            stringBuilder.Append(right);
            stringBuilder.Append(delimiter);
            stringBuilder.Append(bottom);

            return stringBuilder.ToString();
        }
    }
}
