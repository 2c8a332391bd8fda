/*
 * Icon-and-caption button: dependency properties hold the caption, its margin, the icon geometry,
 * the orientation, the icon height and the fill, and the inner button's click is re-raised as this
 * control's Click. DefaultEvent marks Click as the event that designers attach by default.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SuperControls.Style
{
    /// <summary>
    /// PathButton.xaml 的交互逻辑
    /// </summary>
    [DefaultEvent("Click")]
    public partial class PathButton : UserControl
    {
        public PathButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A plain CLR event rather than a routed one, so it doesn't bubble to parent elements;
        /// handlers must attach to this control directly.
        /// </summary>
        public event RoutedEventHandler Click;

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(PathButton), new PropertyMetadata(""));
        /// <summary>
        /// The default gives the caption a 20-unit top margin and no other spacing.
        /// </summary>
        public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin", typeof(Thickness), typeof(PathButton), new PropertyMetadata(new Thickness(0, 20, 0, 0)));
        /// <summary>
        /// No default is given, so Path is null until it is set.
        /// </summary>
        public static readonly DependencyProperty PathProperty =
            DependencyProperty.Register("Path", typeof(Geometry), typeof(PathButton), new PropertyMetadata());
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(PathButton), new PropertyMetadata(Orientation.Vertical));
        /// <summary>
        /// The default icon height is 32.
        /// </summary>
        public static readonly DependencyProperty PathHeightProperty =
            DependencyProperty.Register("PathHeight", typeof(double), typeof(PathButton), new PropertyMetadata(32d));
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(SolidColorBrush), typeof(PathButton), new PropertyMetadata(Brushes.Black));



        /// <summary>
        /// 标题
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// 标题外边距
        /// </summary>
        public Thickness TextMargin
        {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }

        /// <summary>
        /// 路径
        /// </summary>
        public Geometry Path
        {
            get { return (Geometry)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        /// <summary>
        /// 方向
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// 路径高度
        /// </summary>
        public double PathHeight
        {
            get { return (double)GetValue(PathHeightProperty); }
            set { SetValue(PathHeightProperty, value); }
        }

        /// <summary>
        /// 路径颜色
        /// </summary>
        public SolidColorBrush Fill
        {
            get { return (SolidColorBrush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }
        /// <summary>
        /// Does nothing when no handler is attached. Because e is passed through unchanged, a
        /// handler that sets Handled marks the inner button's routed event as handled too.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Handlers receive this control as sender and the inner Button's event args.
            Click?.Invoke(this, e);
        }
    }
}
