/*
 * Main window of the example app, built on BaseWindow from SuperControls.Style.
 */
using SuperControls.Style;

namespace Example
{
    /// <summary>
    /// 示例主窗口
    /// </summary>
    public partial class MainWindow : BaseWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
