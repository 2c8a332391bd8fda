// Stand-in for the SuperUtils package's ThemeSelector: a plain control with no members,
// since the library calls none. No registry here serves SuperUtils.
using System.Windows.Controls;

namespace SuperUtils.Themes
{
    /// <summary>
    /// 主题选择器（替身）
    /// </summary>
    public class ThemeSelector : UserControl
    {
    }
}
