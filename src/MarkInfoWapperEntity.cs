/*
 * Pairs an origin point with attached data of any type; Data starts as null.
 */
using System.Drawing;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 与批注相关的类
    /// </summary>
    public class MarkInfoWapperEntity
    {
        public Point OriginPoint { get; set; }
        public object Data { get; set; } = null;
    }
}
