/*
 * Holds one shared VDrawCommonControl, created on the first read of VDrawViewer and returned on
 * later reads.
 */
namespace SelbeNo.VDraw
{
    public class Instantce
    {
        private static VDrawCommonControl vDrawViewer;
        /// <summary>
        /// 全局VDrawControl唯一实例
        /// </summary>
        public static VDrawCommonControl VDrawViewer
        {
            get
            {
                if (vDrawViewer == null)
                {
                    vDrawViewer = new VDrawCommonControl();
                }
                return vDrawViewer;
            }
        }
    }
}
