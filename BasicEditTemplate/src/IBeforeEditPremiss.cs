using System.Drawing;

namespace BasicEditTemplate
{
    /// <summary>
    /// 对通配符替代的“源图片”进行改造前的前提操作
    /// </summary>
    public interface IBeforeEditPremiss
    {
        /// <summary>
        /// 编写对图片进行预先改造的操作
        /// </summary>
        /// <param name="size">源图片的尺寸</param>
        /// <param name="after">申请用以锁节改造之后操作的对象，如果为 null 则认为不需要做任何操作</param>
        void Premiss(Size size, IBeforeEditAftermath after);
    }
}
