/*
 * Holds a static Windows Forms tree view helper. It takes a parent node together with a child's
 * key, display text, image key and tag object, and returns the child with that key, adding it
 * first when the parent has none.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Common
{
    public class TreeViewHelper
    {
        /// <summary>
        /// 获取或创建子节点
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="name">节点关键字</param>
        /// <param name="text">节点文本</param>
        /// <param name="imageKey">节点图标关键字</param>
        /// <param name="tag">节点值</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TreeNode GetOrCreateChildrenNode(TreeNode parentNode,string name,string text,string imageKey,object tag)
        {
            if (parentNode.Nodes.ContainsKey(name))
            {
                return parentNode.Nodes[name];
            }
            TreeNode node = parentNode.Nodes.Add(name, text, imageKey);
            node.Tag = tag;
            return node;
        }
    }
}
