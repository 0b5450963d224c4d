using System.Collections.Generic;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 全文搜索：在宿主给出的文字范围中查找，没有给出时查找图中的文字
    /// </summary>
    public class frmSearchTextUpgrade : frmSearchText
    {
        /// <summary>
        /// 宿主给出的文字及范围
        /// </summary>
        public List<TextExtents> entities;

        public frmSearchTextUpgrade()
        {
            Name = "frmSearchTextUpgrade";
            Text = "全文搜索";
        }

        protected override IEnumerable<TextExtents> GetTexts()
        {
            return entities != null && entities.Count > 0 ? entities : base.GetTexts();
        }
    }
}
