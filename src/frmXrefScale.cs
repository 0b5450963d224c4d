namespace SelbeNo.VDraw
{
    /// <summary>
    /// 参照比例调整：与比例标定相同，Scale为参照的缩放比例
    /// </summary>
    public class frmXrefScale : frmAdjust
    {
        public frmXrefScale()
        {
            Text = "参照比例调整";
        }
    }
}
