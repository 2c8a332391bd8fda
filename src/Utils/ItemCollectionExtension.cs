/*
 * Adds a lookup for the first MenuItem with a given Name among an ItemCollection's direct items.
 */
using System.Linq;
using System.Windows.Controls;

namespace SuperControls.Style.Utils
{
    /// <summary>
    /// 菜单项集合的扩展方法
    /// </summary>
    public static class ItemCollectionExtension
    {
        /// <summary>
        /// 按名称查找菜单项，找不到返回 null
        /// </summary>
        public static MenuItem? findMenuByName(this ItemCollection items, string name)
        {
            // Entries that are not MenuItem are skipped, and nested submenus are not searched.
            return items.OfType<MenuItem>().FirstOrDefault(item => item.Name == name);
        }
    }
}
