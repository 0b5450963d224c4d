using DevComponents.AdvTree;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 宿主提供的模型树
    /// </summary>
    public interface IModelTree
    {
        AdvTree GetModelTree();
    }
}
