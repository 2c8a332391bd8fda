using System.Windows;

namespace Example
{
    /// <summary>
    /// 示例程序
    /// </summary>
    public partial class App : Application
    {
    }
}
