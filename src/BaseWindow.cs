/*
 * A borderless WPF window base class that draws its own title bar from the application's
 * "BaseWindowStyle" style and "BaseWindowControlTemplate" template, and handles maximize, restore,
 * minimize, close and title-bar dragging itself. The constructor applies the style. On Loaded,
 * InitEvent looks up named template parts, wires the buttons, title-bar mouse events and
 * context-menu items, and copies the current dependency-property values onto those parts; later
 * property setters update the parts once they exist. Maximizing saves position and size in
 * WindowPoint and WindowSize, fills the working area of the window's screen, and leaves
 * WindowState at Normal, so baseWindowState is what records the maximized state. PathData holds
 * the geometry strings used for the maximize button icon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Shell;
using static SuperControls.Style.Properties.Resources;
using SuperControls.Style.Utils;
using SuperUtils.Themes;
using MA = System.Windows.Media.Animation;
using SD = System.Drawing;
using SWF = System.Windows.Forms;

namespace SuperControls.Style
{
    public class BaseWindow : Window
    {
        /// <summary>
        /// Of these values, shown code assigns only Normal and Maximized; the baseWindowState
        /// setter treats FullScreen like Maximized when it picks the button icon.
        /// </summary>
        public enum BaseWindowState
        {
             Normal=0,
            Minimized=1,
            Maximized=2,
            FullScreen=3,
            None=4
        }
        /// <summary>
        /// Starts at Normal, so the first MaxWindow call always takes the maximize branch.
        /// </summary>
        private BaseWindowState _baseWindowState = BaseWindowState.Normal;// 窗口状态

        //记录正常、最大化下的窗体位置及大小

        ControlTemplate? baseWindowTemplate;// 基础窗口模板
        public BaseWindowState baseWindowState
        {
            get { return _baseWindowState; }
            set
            {
                _baseWindowState = value;
                // 初始化之前执行之后，先放一边，init后执行下面的
                if (baseWindowTemplate == null) return;
                // Looks up the template's MaxPath element for this window on every change, and
                // relies on the template having a Path with that name.
                var maxPath = (Path)this.baseWindowTemplate.FindName("MaxPath", this);
                //最大化与正常状态下不同按钮设置
                if (value == BaseWindowState.Maximized || value == BaseWindowState.FullScreen)
                {
                    // The MaxButtonText setter also copies the text into the context-menu header,
                    // so the button icon and the menu stay in step.
                    maxPath.Data = Geometry.Parse(PathData.MaxToNormalPath);
                    MaxButtonText = LangManager.GetValueByKey("Windowization");
                }
                else
                {
                    maxPath.Data = Geometry.Parse(PathData.MaxPath);
                    MaxButtonText = LangManager.GetValueByKey("Maximize");
                }
            }
        }

        /// <summary>
        /// The restore position and size. MaxWindow saves them just before maximizing. Dragging a
        /// work-area-sized window that was never maximized falls back to these defaults, 1000 by
        /// 600.
        /// </summary>
        public Point WindowPoint = new Point(100d, 100d);
        public Size WindowSize = new Size(1000d, 600d);

        
        /// <summary>
        /// NormalToMaximum fires after MaxWindow has resized to the working area. MaximumToNormal
        /// fires after a restore through MaxWindow or a drag from the maximized state.
        /// SizedChangedCompleted fires at the end of every MaxWindow call that passes the CanResize
        /// check.
        /// </summary>
        public event EventHandler? MaximumToNormal;//最大化到非最大化之事件
        public event EventHandler? NormalToMaximum;//非最大化到最大化之事件
        public event EventHandler? SizedChangedCompleted;//窗体动态大小变化完成之事件 

        /// <summary>
        /// 标题栏起始位置
        /// </summary>
        public HorizontalAlignment TitleAlign
        {
            get { return (HorizontalAlignment)GetValue(TitleAlignProperty); }
            set { SetValue(TitleAlignProperty, value); }
        }
        public static readonly DependencyProperty TitleAlignProperty =
            DependencyProperty.Register("TitleAlign", typeof(HorizontalAlignment), typeof(BaseWindow), new PropertyMetadata(HorizontalAlignment.Center));

        /// <summary>
        /// 标题栏高度
        /// </summary>
        public double TitleHeight
        {
            get { return (double)GetValue(TitleHeightProperty); }
            set
            {
                SetValue(TitleHeightProperty, value);
                // Bindings, styles and XAML attribute values call SetValue directly and skip this
                // setter, so these lines run only when code assigns the property. InitEvent copies
                // the value onto the parts once on Loaded.
                if (TitleStackPanel is not null) TitleStackPanel.Height = TitleHeight;
                if (DefaultTitleBorder is not null) DefaultTitleBorder.Height = TitleHeight;
            }
        }
        public static readonly DependencyProperty TitleHeightProperty =
            DependencyProperty.Register("TitleHeight", typeof(double), typeof(BaseWindow), new PropertyMetadata((double)30));


        /// <summary>
        /// Assigned in InitEvent, so it stays null until the window has loaded.
        /// </summary>
        public Border DefaultTitleBorder;// 默认标题边框

        public ThemeSelector DefaultThemeSelector;// 默认主题选择器

        /// <summary>
        /// Template parts cached by InitEvent. They are null before Loaded, which is why every
        /// setter checks them before use.
        /// </summary>
        Grid? TitleGrid;// 标题栏
        TextBlock? TitleText;// 标题文字
        StackPanel? TitleStackPanel;// 标题堆栈面板
        MenuItem? MaxMenuItem;// 最大化菜单
        MenuItem? MinMenuItem;// 最小化菜单

        /// <summary>
        /// 标题栏边距
        /// </summary>
        public Thickness TitleMargin
        {
            get { return (Thickness)GetValue(TitleMarginProperty); }
            set { SetValue(TitleMarginProperty, value); }
        }
        public static readonly DependencyProperty TitleMarginProperty =
            DependencyProperty.Register("TitleMargin", typeof(Thickness), typeof(BaseWindow), new PropertyMetadata(new Thickness(20, 0, 0, 0)));

        /// <summary>
        /// 可否动态改变窗体大小
        /// </summary>
        public bool CanResize
        {
            get { return (bool)GetValue(CanResizeProperty); }
            set
            {
                SetValue(CanResizeProperty, value);
                // Reapplies ResizeMode and the WindowChrome resize border, so turning CanResize
                // off also removes the edge resize grip.
                HadleResize();
                if (MaxMenuItem is not null) MaxMenuItem.IsEnabled = value;
                if (maxBtn is not null) maxBtn.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public static readonly DependencyProperty CanResizeProperty =
            DependencyProperty.Register("CanResize", typeof(bool), typeof(BaseWindow), new PropertyMetadata(true));

        /// <summary>
        /// 可否最小化
        /// </summary>
        public bool CanMinimized
        {
            get { return (bool)GetValue(CanMinimizedProperty); }
            set
            {
                SetValue(CanMinimizedProperty, value);
                if (MinMenuItem is not null) MinMenuItem.IsEnabled = value;
                if (minBtn is not null) minBtn.Visibility = CanMinimized ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public static readonly DependencyProperty CanMinimizedProperty =
            DependencyProperty.Register("CanMinimized", typeof(bool), typeof(BaseWindow), new PropertyMetadata(true));

        /// <summary>
        /// 可否改变主题
        /// </summary>
        public bool ShowThemeSelector
        {
            get { return (bool)GetValue(ShowThemeSelectorProperty); }
            set
            {
                SetValue(ShowThemeSelectorProperty, value);
            }
        }
        public static readonly DependencyProperty ShowThemeSelectorProperty =
            DependencyProperty.Register("ShowThemeSelector", typeof(bool), typeof(BaseWindow), new PropertyMetadata(false));

        /// <summary>
        /// 最大化按钮文本
        /// </summary>
        public string MaxButtonText
        {
            get { return (string)GetValue(MaxButtonTextProperty); }
            set
            {
                SetValue(MaxButtonTextProperty, value);
                if (MaxMenuItem is not null) MaxMenuItem.Header = value;
            }
        }
        public static readonly DependencyProperty MaxButtonTextProperty =
            DependencyProperty.Register("MaxButtonText", typeof(string), typeof(BaseWindow), new PropertyMetadata("最大化"));

        /// <summary>
        /// Armed by a single left click on the title grid and disarmed by MouseUp or MouseLeave.
        /// MoveWindow starts a drag only while it is set.
        /// </summary>
        bool canDragWindow = false;// 是否可拖动窗口

        public Image DefaultBgImage;// 默认背景图片
        public string? BackgroundImage
        {
            get { return (string)GetValue(BackgroundImageProperty); }
            set { 
                // This setter and BackgroundBitmapImage's both write DefaultBgImage.Source, so
                // whichever is assigned last wins. On Loaded, InitEvent applies only
                // BackgroundImage.
                SetValue(BackgroundImageProperty, value); 
                // The string is taken as a relative URI; null or empty clears the image.
                if (DefaultBgImage is not null) DefaultBgImage.Source = string.IsNullOrEmpty(value) ? null : new BitmapImage(new Uri(value, UriKind.Relative)); 
            }
        }
        public static readonly DependencyProperty BackgroundImageProperty =
            DependencyProperty.Register("BackgroundImage", typeof(string), typeof(BaseWindow), new PropertyMetadata(""));

        /// <summary>
        /// Takes an already built bitmap, for images that cannot be given as a relative URI string.
        /// </summary>
        public BitmapImage BackgroundBitmapImage
        {
            get
            {
                return (BitmapImage)GetValue(BackgroundBitmapImageProperty);
            }
            set
            {
                SetValue(BackgroundBitmapImageProperty, value);
                if (DefaultBgImage is not null) DefaultBgImage.Source = value;
            }
        }
        public static readonly DependencyProperty BackgroundBitmapImageProperty =
            DependencyProperty.Register("BackgroundBitmapImage", typeof(BitmapImage), typeof(BaseWindow), new PropertyMetadata(null));



        /// <summary>
        /// Filled at construction. MaxWindow and MoveWindow both refresh it before use, so screens
        /// added or removed later are picked up.
        /// </summary>
        private System.Windows.Forms.Screen[] AllScreens = System.Windows.Forms.Screen.AllScreens;//获取屏幕集合
        public BaseWindow()
        {
            // The style is set here, but the named elements only exist once the template has been
            // applied. For that reason the lookup of template parts waits for Loaded.
            InitStyle();
            Loaded += (s, e) => InitEvent();
            SizeChanged += (b, c) => {
            };
            // HadleResize runs again after the first render. This puts the chrome and shadow on
            // the window after it is shown.
            ContentRendered += (s, e) =>
            {
                changeTheme();
                HadleResize();
            };
        }

        public void changeTheme()
        {
            if(BackgroundImage!=null&&BackgroundImage.Length > 0)
            {

            }
            else
            {

            }
        }
        /// <summary>
        /// 处理窗体缩放
        /// </summary>
        void HadleResize()
        {
            // ResizeMode follows CanResize here, but onSizeChanged later switches it between
            // NoResize and CanResize depending on how close the size is to the work area.
            ResizeMode = CanResize ? ResizeMode.CanResize : ResizeMode.NoResize;
            // 添加阴影
            DwmDropShadow.DropShadowToWindow(this);

            // A resize border of 0 leaves no draggable edge, and 5 gives a 5-unit grip around the
            // window.
            if (!CanResize)
                SetWindowChrome(0);
            else
                SetWindowChrome(5);
        }

        void SetWindowChrome(int ResizeBorderThickness)
        {
            // CaptionHeight 0 means the chrome supplies no caption area for moving the window.
            // Moving is done by the title grid handlers, and GlassFrameThickness 0 removes the
            // system frame.
            WindowChrome.SetWindowChrome(this, new WindowChrome
            {
                CaptionHeight = 0,
                GlassFrameThickness = new Thickness(0),
                ResizeBorderThickness = new Thickness(ResizeBorderThickness),
                CornerRadius = new CornerRadius(0)
            });
        }

        /// <summary>
        /// 初始化样式
        /// </summary>
        void InitStyle()
        {
            Style = (System.Windows.Style)Application.Current.Resources["BaseWindowStyle"];
        }

        Button minBtn, maxBtn;
        void InitEvent()
        {
            // FindName resolves names inside this template as applied to this window. This only
            // works if BaseWindowStyle gives the window this same template.
            baseWindowTemplate = (ControlTemplate)Application.Current.Resources["BaseWindowControlTemplate"];

            // 加载内部组件
            // 按钮
            DefaultThemeSelector = (ThemeSelector)this.baseWindowTemplate.FindName("DefaultThemeSelector", this);
            minBtn = (Button)this.baseWindowTemplate.FindName("ButtonMin", this);
            minBtn.Click += MinWindow;
            // Values set in XAML before Loaded never reached the buttons through the setters, so
            // visibility is copied from the properties here.
            if (minBtn is not null) minBtn.Visibility = CanMinimized ? Visibility.Visible : Visibility.Collapsed;

            maxBtn = (Button)this.baseWindowTemplate.FindName("ButtonMax", this);
            maxBtn.Click += MaxWindow;
            if (maxBtn is not null) maxBtn.Visibility = CanResize ? Visibility.Visible : Visibility.Collapsed;

            var closeBtn = (Button)this.baseWindowTemplate.FindName("ButtonClose", this);
            closeBtn.Click += CloseWindow;

            // 背景图片
            DefaultBgImage = (Image)this.baseWindowTemplate.FindName("BgImage", this);

            if (DefaultBgImage is not null && !string.IsNullOrEmpty(this.BackgroundImage))
                DefaultBgImage.Source = new BitmapImage(new Uri(this.BackgroundImage, UriKind.Relative));

            TitleGrid = (Grid)this.baseWindowTemplate.FindName("TitleGrid", this);
            // Leaving the title bar or releasing a button disarms dragging. A later move with the
            // button still held will then not call DragMove.
            TitleGrid.MouseLeave += (s, e) => canDragWindow = false;
            TitleGrid.MouseUp += (s, e) => canDragWindow = false;
            TitleGrid.MouseMove += MoveWindow;
            // Arms dragging on a single click. A double click goes to MaxWindow instead.
            TitleGrid.MouseLeftButtonDown += (s, e) => DragMoveWindow(s, e);

            // 标题文字
            TitleText = (TextBlock)this.baseWindowTemplate.FindName("TitleText", this);
            // TitleAlign and TitleMargin are copied only here. Their setters update nothing else,
            // so changes after Loaded do not reach the title text.
            TitleText.HorizontalAlignment = TitleAlign;
            TitleText.Margin = TitleMargin;

            // 标题栏堆栈布局
            TitleStackPanel = (StackPanel)this.baseWindowTemplate.FindName("TitleStackPanel", this);
            TitleStackPanel.Height = TitleHeight;

            // 标题边框
            DefaultTitleBorder = (Border)this.baseWindowTemplate.FindName("TitleBorder", this);
            DefaultTitleBorder.Height = TitleHeight;

            // Kept in fields so the CanResize, CanMinimized and MaxButtonText setters can update
            // the menu later.
            MaxMenuItem = TitleGrid.ContextMenu.Items.findMenuByName("MaxMenuItem");
            MinMenuItem = TitleGrid.ContextMenu.Items.findMenuByName("MinMenuItem");
            if (MaxMenuItem is not null)
            {
                MaxMenuItem.Header = this.MaxButtonText;
                MaxMenuItem.IsEnabled = this.CanResize;
            }
            if (MinMenuItem is not null) MinMenuItem.IsEnabled = this.CanMinimized;

            // Handlers are attached by position: item 0 minimizes, 1 maximizes or restores, and 2
            // closes. The context menu in the template must keep that order.
            var items = TitleGrid.ContextMenu.Items;
            ((MenuItem)items[0]).Click += MinWindow;
            ((MenuItem)items[1]).Click += MaxWindow;
            ((MenuItem)items[2]).Click += CloseWindow;
            
            // Attached only after Loaded, so size changes during startup skip this handler.
            SizeChanged += onSizeChanged;
        }

        private void onSizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // With CanResize false the event is marked handled and nothing below runs.
            if (!CanResize)
            {
                e.Handled = true;
                return;
            }

            // If either dimension is within 2 units of the work area, system resizing is switched
            // off. With a 1920x1040 work area, a 1920x800 window matches on width and becomes
            // NoResize.
            if (EqualWorkAreaSize())
            {
                ResizeMode = ResizeMode.NoResize;
            }
            else // 窗口大小变化正常来说为达到极限大小，应该更新状态为正常，有可能系统缩放就没触发状态改变
            {
                // If the system itself has maximized the window, that is undone and the window is
                // sent through MaxWindow with baseWindowState at Normal. MaxWindow then saves the
                // current bounds and fills the working area its own way.
                if (WindowState == System.Windows.WindowState.Maximized)
                {
                    WindowState = System.Windows.WindowState.Normal;
                    baseWindowState = BaseWindowState.Normal;
                    // MaxWindow receives null event args here, and these reach NormalToMaximum
                    // handlers unchanged.
                    MaxWindow(this, null!);
                }
                else
                {
                    ResizeMode = ResizeMode.CanResize;
                }
            }
        }

        /// <summary>
        /// 判断窗体和工作区宽（高）度是否相等
        /// </summary>
        /// <returns></returns>
        bool EqualWorkAreaSize(bool both = false)
        {
            // With both true, width and height must each be within 2 units. Without it, one
            // dimension is enough: against a 1920-wide work area, a width of 1918 matches and 1917
            // does not.
            if (both && Math.Abs(Width - System.Windows.SystemParameters.WorkArea.Width) <= 2 &&
                Math.Abs(Height - System.Windows.SystemParameters.WorkArea.Height) <= 2)
                return true;
            if (!both && (Math.Abs(Width - System.Windows.SystemParameters.WorkArea.Width) <= 2 ||
                Math.Abs(Height - System.Windows.SystemParameters.WorkArea.Height) <= 2))
                return true;
            return false;
        }

        //最小化窗体动作
        public void MinWindow(object sender, RoutedEventArgs e)
        {
            // The menu item is disabled when CanMinimized is false, but this check also covers
            // direct calls.
            if (!CanMinimized) return;
            WindowState = System.Windows.WindowState.Minimized;
        }
        //关闭窗体动作
        public virtual void CloseWindow(object sender, RoutedEventArgs e)
        {
            // Virtual, so an override changes what the close button, the context menu's close item
            // and any direct call do.
            this.Close();
        }
        /// <summary>
        /// 获取窗口所在的屏幕
        /// </summary>
        /// <param name="AllScreens"></param>
        /// <param name="scaleRatio"></param>
        /// <returns></returns>
        int getCurrentScreen(SWF.Screen[] AllScreens, double scaleRatio)
        {
            // Only the first two screens are ever compared, and a single screen always gives 0. x
            // becomes the screen with the larger Bounds.X. The window's left edge is taken in
            // screen pixels, like Bounds: with screens at X 0 and 1920, a left of 2000 returns the
            // index of the screen at 1920.
            if (AllScreens.Length == 1)
                return 0;
            // The index of the screen whose Bounds.X is larger, as the existing comment describes.
            var x = 0;
            if (AllScreens[0].Bounds.X > AllScreens[1].Bounds.X)
                x = 0;
            else
                x = 1;
            // PointToScreen gives device pixels, the same units as Screen.Bounds, so the two can
            // be compared directly.
            var left = this.PointToScreen(new Point(0, 0)).X;
            //窗口在基准主屏幕上
            if (left >= AllScreens[x].Bounds.X)
                return x;
            else//窗口不在基准主屏幕上
                return x == 1 ? 0 : 1;
        }
        
        //最大化窗体动作
        public void MaxWindow(object sender, RoutedEventArgs e)
        {
            // Toggles on baseWindowState, not WindowState, which this method always leaves at
            // Normal.
            if (!CanResize) return;
            if (baseWindowState == BaseWindowState.Normal)
            {
                //非最大化状态
                baseWindowState = BaseWindowState.Maximized;
                //记录当前窗口位置及大小
                this.WindowPoint = new Point(this.Left, this.Top);
                // Bounds are saved before any resizing so a later restore or drag can return to
                // them.
                this.WindowSize = new Size(this.Width, this.Height);

                // Rereads the screens so the index below matches the current monitor layout.
                AllScreens = System.Windows.Forms.Screen.AllScreens;
                //当前屏幕分辨率/获取系统宽高度 求出缩放比例	
                var scaleRatio = Math.Max(SWF.Screen.PrimaryScreen.WorkingArea.Width / System.Windows.SystemParameters.PrimaryScreenWidth, SWF.Screen.PrimaryScreen.WorkingArea.Height / System.Windows.SystemParameters.PrimaryScreenHeight);
                //全屏显示最大化窗口
                var screenIndex = getCurrentScreen(AllScreens, scaleRatio);
                // Working-area values are divided by scaleRatio. With a primary working area of
                // 2880x1620 and system metrics of 1920x1080, the ratio is 1.5, so a 2880-wide area
                // gives Width 1920.
                Left = SWF.Screen.AllScreens[screenIndex].WorkingArea.Left / scaleRatio;
                Top = SWF.Screen.AllScreens[screenIndex].WorkingArea.Top / scaleRatio;
                Width = SWF.Screen.AllScreens[screenIndex].WorkingArea.Width / scaleRatio;
                Height = SWF.Screen.AllScreens[screenIndex].WorkingArea.Height / scaleRatio;
                NormalToMaximum?.Invoke(this, e);
            }
            else
            {
                baseWindowState = BaseWindowState.Normal;

                // If the saved size was itself about the size of the work area, restoring to it
                // would change nothing visible, so a 75% size is used. A 1920x1040 work area gives
                // 1440x780 at Left 180 and Top 97.5.
                if (Math.Abs(WindowSize.Width - System.Windows.SystemParameters.WorkArea.Width) <= 2 &&
                    Math.Abs(WindowSize.Height - System.Windows.SystemParameters.WorkArea.Height) <= 2)
                {
                    var width = System.Windows.SystemParameters.WorkArea.Width * 0.75;
                    var height = System.Windows.SystemParameters.WorkArea.Height * 0.75;
                    Width = width;
                    Height = height;
                    Top = height * 0.125;
                    Left = width * 0.125;
                }

                else
                {
                    // Otherwise the exact bounds saved at maximize time are restored.
                    Left = this.WindowPoint.X;
                    Width = this.WindowSize.Width;
                    Top = this.WindowPoint.Y;
                    Height = this.WindowSize.Height;
                }

                MaximumToNormal?.Invoke(this, e);
            }
            //记录状态
            WindowState = System.Windows.WindowState.Normal;
            // LocationChanged is raised by hand so listeners see the new bounds, and then
            // SizedChangedCompleted reports that the toggle has finished.
            OnLocationChanged(EventArgs.Empty);
            SizedChangedCompleted?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// 可否拖拽窗口
        /// </summary>
        void DragMoveWindow(object sender, MouseButtonEventArgs e)
        {
            // A double-click toggles maximize with null event args, which are passed on to
            // NormalToMaximum or MaximumToNormal. Dragging is armed on a single click only and
            // disarmed on MouseUp or MouseLeave.
            if (e.ClickCount > 1)
            {
                // Here sender is the title grid, and MaxWindow ignores sender.
                MaxWindow(sender, null);

            }
            else
                canDragWindow = true;
        }

        /// <summary>
        /// 窗体拖事件动作
        /// </summary>
        void MoveWindow(object sender, MouseEventArgs e)
        {
            // DragMove needs the left button held down, and it is checked here along with the
            // armed flag.
            if (e.LeftButton == MouseButtonState.Pressed && canDragWindow)
            {
                //当时最大化或者缩放后窗体大小与工作区相同时
                if (this.baseWindowState == BaseWindowState.Maximized || this.EqualWorkAreaSize(true))
                {
                    // Assumes the sender is the title Grid and that its parent is also a Grid,
                    // whose width and height are used for the cursor offsets below.
                    Grid titleGrid = sender as Grid;
                    Grid titleStackPanel = titleGrid.Parent as Grid;

                    //非最大化状态
                    baseWindowState = BaseWindowState.Normal;

                    AllScreens = System.Windows.Forms.Screen.AllScreens;
                    //当前屏幕分辨率/获取系统宽高度 求出缩放比例	
                    var scaleRatio = Math.Max(SWF.Screen.PrimaryScreen.WorkingArea.Width / System.Windows.SystemParameters.PrimaryScreenWidth, SWF.Screen.PrimaryScreen.WorkingArea.Height / System.Windows.SystemParameters.PrimaryScreenHeight);
                    //全屏显示窗口
                    var screenIndex = getCurrentScreen(AllScreens, scaleRatio);
                    var currentScreenLeft = SWF.Screen.AllScreens[screenIndex].WorkingArea.Left / scaleRatio;
                    // The cursor's position as a fraction of the parent's width, taken before the
                    // size changes. A cursor at 960 in a 1920-wide parent gives 0.5.
                    var offSetX = e.GetPosition(titleStackPanel).X / titleStackPanel.ActualWidth;
                    // Returns to the size saved at the last maximize, or the 1000x600 default.
                    Width = WindowSize.Width;
                    Height = WindowSize.Height;
                    //记录状态
                    WindowState = System.Windows.WindowState.Normal;

                    //在计算多屏情况下
                    if (AllScreens.Length==1)
                    {
                        //1、偏移量：当前窗体所在屏幕坐标 + 窗体所在屏幕X轴上的位置 - 窗体的实际X位置
                        Left = Left + e.GetPosition(titleStackPanel).X - titleStackPanel.ActualWidth * offSetX;
                    }
                    else
                    {
                        //2、解决在多屏下的拖拽偏移量，该值的取值可以由任务栏的位置确认，目前只是一个试验参数
                        if (Math.Abs(e.GetPosition(titleStackPanel).X - titleStackPanel.ActualWidth * offSetX) >= 300d)
                            Left = currentScreenLeft + titleStackPanel.ActualWidth / 2;
                    }

                    // Places the top edge half the parent's current height above the cursor's Y
                    // within it.
                    Top = e.GetPosition(titleStackPanel).Y - titleStackPanel.ActualHeight / 2;

                    //激活Window Move事件
                    OnLocationChanged(EventArgs.Empty);
                    // The mouse event args are passed to MaximumToNormal handlers.
                    MaximumToNormal?.Invoke(this, e);
                }

                // Runs for every armed move with the button held, whether or not the window was
                // restored first.
                this.DragMove();
            }
        }


    }
   
    /// <summary>
    /// Path markup strings for Geometry.Parse. The baseWindowState setter switches the maximize
    /// button between MaxPath and MaxToNormalPath.
    /// </summary>
    public static class PathData
    {
        //正常状态下的最大化图标数据
        public static readonly string MaxPath =
             "M834.688 1024H189.312A189.568 189.568 0 0 1 0 834.688V189.312A189.568 189.568 0 0 1 189.312 0h645.376A189.568 189.568 0 0 1 1024 189.312v645.376A189.482667 189.482667 0 0 1 834.688 1024zM189.312 99.712a89.6 89.6 0 0 0-89.6 89.6v645.376a89.6 89.6 0 0 0 89.6 89.6h645.376a89.6 89.6 0 0 0 89.6-89.6V189.312a89.6 89.6 0 0 0-89.6-89.6z";

        //最大化状态下变正常状态图标数据
        public static readonly string MaxToNormalPath =
            "M905.053045 668.165029h-125.233792v-0.251473l0.002012-362.540762c0.332951-2.514735 0.500935-5.060652 0.500935-7.628197 0-31.804857-25.78257-57.587426-57.587426-57.587426H359.355599v-124.730845h545.697446v552.738703z m-125.233792 290.33468V783.339882H963.143418c31.804857 0 57.587426-25.78257 57.587427-57.587426 0-2.567544-0.167984-5.113965-0.502947-7.661391l0.002012-652.623969c0.332951-2.514735 0.500935-5.060652 0.500935-7.628196C1020.730845 26.034043 994.948275 0.251473 963.143418 0.251473H301.265226C269.460369 0.251473 243.6778 26.034043 243.6778 57.8389c0 2.567544 0.167984 5.113965 0.502947 7.661391V240.157171H60.856582C29.051725 240.157171 3.269155 265.939741 3.269155 297.744597c0 2.567544 0.167984 5.113965 0.502947 7.661391l-0.002012 653.126916c-0.332951 2.514735-0.500935 5.060652-0.500935 7.628196 0 31.804857 25.78257 57.587426 57.587427 57.587427h661.878192c31.804857 0 57.587426-25.78257 57.587426-57.587427 0-2.567544-0.167984-5.113965-0.502947-7.661391z m-660.872298-49.926035v-553.24165h545.697446v553.24165h-545.697446z";
        //共有路径数据
        public static readonly string Success =
           "M512 85.333333c235.637333 0 426.666667 191.029333 426.666667 426.666667S747.637333 938.666667 512 938.666667 85.333333 747.637333 85.333333 512 276.362667 85.333333 512 85.333333z m182.613333 297.354667a32 32 0 0 0-45.258666 0.032L458.922667 573.44l-84.341334-83.989333a32 32 0 0 0-45.162666 45.344l106.986666 106.549333a32 32 0 0 0 45.226667-0.064l213.013333-213.333333a32 32 0 0 0-0.032-45.258667z";
        public static readonly string Error =
            "M827.392 195.584q65.536 65.536 97.792 147.456t32.256 167.936-32.256 167.936-97.792 147.456-147.456 98.304-167.936 32.768-168.448-32.768-147.968-98.304-98.304-147.456-32.768-167.936 32.768-167.936 98.304-147.456 147.968-97.792 168.448-32.256 167.936 32.256 147.456 97.792zM720.896 715.776q21.504-21.504 18.944-49.152t-24.064-49.152l-107.52-107.52 107.52-107.52q21.504-21.504 24.064-49.152t-18.944-49.152-51.712-21.504-51.712 21.504l-107.52 106.496-104.448-104.448q-21.504-20.48-49.152-23.04t-49.152 17.92q-21.504 21.504-21.504 52.224t21.504 52.224l104.448 104.448-104.448 104.448q-21.504 21.504-21.504 51.712t21.504 51.712 49.152 18.944 49.152-24.064l104.448-104.448 107.52 107.52q21.504 21.504 51.712 21.504t51.712-21.504z";
        public static readonly string Info =
           "M512 64C264.8 64 64 264.8 64 512s200.8 448 448 448 448-200.8 448-448S759.2 64 512 64z m-32 192h64v64h-64v-64z m160 512H384v-64h96V458.4L400.8 480 384 418.4 511.2 384H544v320h96v64z";
    }
}
