/*
 * Draws a row of RateCount clickable icons and turns pointer input into a numeric Value, with
 * optional half steps. GenerateGrid builds each icon as a Grid holding two stacked Borders, and
 * every handler reads and repaints only the upper one, Children[1]. Init clears the row, builds it
 * again and paints it from Value through Grid_MouseLeave. The shared change callback runs Init
 * whenever Value, StarHeight, StarMargin, RateCount or either brush changes. Hovering previews a
 * score by repainting icons without touching Value. Clicking sets Value, which rebuilds the row,
 * and then raises ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SuperControls.Style
{
    /// <summary>
    /// Rating.xaml 的交互逻辑
    /// </summary>
    public partial class Rating : UserControl
    {

        /// <summary>
        /// 默认路径
        /// </summary>
        public const string DataPath = "M508.3392 883.712C200.7296 1100.2112 101.2224 1023.6928 209.792 654.1056c-292.9408-237.4912-253.7472-359.6544 117.5808-366.3872 126.5152-363.3408 250.2912-362.2656 371.2 3.0976 371.0976 12.9792 408.448 135.8336 111.8976 368.384C913.2032 1030.5024 812.4928 1105.408 508.3392 883.712L508.3392 883.712zM508.3392 883.712";


        /// <summary>
        /// 默认颜色为前景
        /// </summary>
        public static Color DEFAULT_FOREGROUND = Color.FromRgb(255, 123, 59);


        /// <summary>
        /// 默认颜色为背景
        /// </summary>
        public static Color DEFAULT_BACKGROUND = Colors.Gray;

        /// <summary>
        /// 默认点亮的数量
        /// </summary>
        public const int DEFAULT_RATE_COUNT = 5;


        /// <summary>
        /// 定义路径
        /// </summary>
        public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register("PathData", typeof(Geometry), typeof(Rating), new PropertyMetadata(Geometry.Parse(DataPath)));
        /// <summary>
        /// Defaults to the geometry parsed once from DataPath when the property is registered.
        /// </summary>
        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set { SetValue(PathDataProperty, value); }
        }

        /// <summary>
        /// 评分类型
        /// </summary>
        public RateType RatingType
        {
            // Defaults to RateType.STAR. It has no change callback, so setting it does not rebuild
            // the icons.
            get { return (RateType)GetValue(RatingTypeProperty); }
            set { SetValue(RatingTypeProperty, value); }
        }

        /// <summary>
        /// 默认数值
        /// </summary>
        public static readonly DependencyProperty RatingTypeProperty = DependencyProperty.Register(nameof(RatingType), typeof(RateType), typeof(Rating), new PropertyMetadata(RateType.STAR));

        /// <summary>
        /// 一个枚举类，用于评分按钮的类型
        /// </summary>
        public enum RateType
        {
            /// <summary>
            /// 星星
            /// </summary>
            STAR,

            /// <summary>
            /// 爱心
            /// </summary>
            LOVE
        }


        /// <summary>
        /// 评分返回
        /// </summary>
        public double Value
        {
            // Score in icon units: a whole number lights that many icons, and with Half set a .5
            // fraction lights half of the next one. For example, 2.5 lights two icons and half of
            // the third. Setting a different value rebuilds the row through the change callback.
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Value属性变化时首先触发此函数改变界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnPropertyChangedCallBack(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Every property that uses this callback is registered on Rating, so sender is a
            // Rating here. Any change throws away all icon Grids and builds new ones.
            Rating rating = sender as Rating;
            rating.Init();
        }

        /// <summary>
        /// 评分值属性
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(Rating), new PropertyMetadata(0.0, OnPropertyChangedCallBack));

        /// <summary>
        /// 评分触发时触发
        /// </summary>
        public event EventHandler ValueChanged;


        /// <summary>
        /// 每一个评分图标的高度，宽度相同，也即为星星或者爱心图标的大小
        /// </summary>
        public double StarHeight
        {
            // Used as both the width and the height of each icon's Viewbox, so icons stay square.
            // The default is 20.
            get { return (double)GetValue(StarHeightProperty); }
            set { SetValue(StarHeightProperty, value); }
        }


        /// <summary>
        /// 属性定义
        /// </summary>
        public static readonly DependencyProperty StarHeightProperty = DependencyProperty.Register(nameof(StarHeight), typeof(double), typeof(Rating), new PropertyMetadata(20.0, OnPropertyChangedCallBack));


        /// <summary>
        /// 图标的外边界
        /// </summary>
        public Thickness StarMargin
        {
            // Applied as Padding to both Borders of every icon, adding space around each drawn
            // shape.
            get { return (Thickness)GetValue(StarMarginProperty); }
            set { SetValue(StarMarginProperty, value); }
        }


        /// <summary>
        /// 属性定义
        /// </summary>
        public static readonly DependencyProperty StarMarginProperty = DependencyProperty.Register(nameof(StarMargin), typeof(Thickness), typeof(Rating), new PropertyMetadata(new Thickness(0, 0, 0, 0), OnPropertyChangedCallBack));


        /// <summary>
        /// 图标的数量，默认为5
        /// </summary>
        public int RateCount
        {
            // Values of zero or below are replaced with DEFAULT_RATE_COUNT inside Init.
            get { return (int)GetValue(RateCountProperty); }
            set { SetValue(RateCountProperty, value); }
        }


        /// <summary>
        /// 属性定义
        /// </summary>
        public static readonly DependencyProperty RateCountProperty = DependencyProperty.Register(nameof(RateCount), typeof(int), typeof(Rating), new PropertyMetadata(DEFAULT_RATE_COUNT, OnPropertyChangedCallBack));

        /// <summary>
        /// 是否支持半颗◐
        /// </summary>
        public bool Half
        {
            // Has no change callback, so a new setting takes effect at the next mouse move, click
            // or repaint from Init rather than at once.
            get { return (bool)GetValue(HalfProperty); }
            set { SetValue(HalfProperty, value); }
        }


        /// <summary>
        /// 属性定义
        /// </summary>
        public static readonly DependencyProperty HalfProperty = DependencyProperty.Register(nameof(Half), typeof(bool), typeof(Rating), new PropertyMetadata(false));


        /// <summary>
        /// 评分图标的前景色
        /// </summary>
        public SolidColorBrush RateForeground
        {
            // Fill of lit icons and of the icon under the pointer. A change rebuilds the row.
            get { return (SolidColorBrush)GetValue(RateForegroundProperty); }
            set { SetValue(RateForegroundProperty, value); }
        }


        /// <summary>
        /// 定义属性
        /// </summary>
        public static readonly DependencyProperty RateForegroundProperty = DependencyProperty.Register(nameof(RateForeground), typeof(SolidColorBrush), typeof(Rating), new PropertyMetadata(new SolidColorBrush(DEFAULT_FOREGROUND), OnPropertyChangedCallBack));

        /// <summary>
        /// 评分图标的背景色
        /// </summary>
        public SolidColorBrush RateBackground
        {
            // Fill of unlit icons and of the lower Border in every icon.
            get { return (SolidColorBrush)GetValue(RateBackgroundProperty); }
            set { SetValue(RateBackgroundProperty, value); }
        }


        /// <summary>
        /// 定义属性
        /// </summary>
        public static readonly DependencyProperty RateBackgroundProperty = DependencyProperty.Register(nameof(RateBackground), typeof(SolidColorBrush), typeof(Rating), new PropertyMetadata(new SolidColorBrush(DEFAULT_BACKGROUND), OnPropertyChangedCallBack));

        public Rating()
        {
            // InitializeComponent must run before Init, because Init uses baseStackPanel and the
            // Resources entries that it sets up.
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// 生成基本的图标Grid
        /// </summary>
        /// <returns></returns>
        public Grid GenerateGrid()
        {
            // A Grid with no rows or columns puts both Borders in the same cell, so the second is
            // drawn over the first. The handlers reach the upper layer through Children[1], so the
            // order in which the Borders are added must stay.
            Grid grid = new Grid();

            //背景
            Border border1 = new Border();
            // Both Borders get the StarBorderStyle resource and StarMargin padding, so the two
            // layers stay aligned.
            border1.Style = (System.Windows.Style)Resources["StarBorderStyle"];
            border1.Padding = StarMargin;

            Viewbox viewbox1 = new Viewbox();
            viewbox1.HorizontalAlignment = HorizontalAlignment.Left;
            // The Viewbox scales the path into a StarHeight square, so geometry of any size fills
            // the same box.
            viewbox1.Height = StarHeight;
            viewbox1.Width = StarHeight;

            Path path1 = new Path();
            path1.Data = (Geometry)Resources["GeometryGroupFull"];
            // This lower layer always keeps RateBackground; the handlers repaint only the upper
            // layer.
            path1.Fill = RateBackground;

            viewbox1.Child = path1;
            border1.Child = viewbox1;

            grid.Children.Add(border1);


            //前景
            Border border2 = new Border();
            // Only the upper layer takes mouse events. The handlers find the hovered or clicked
            // icon by comparing each icon against this Border.
            border2.MouseDown += StarMouseDown;
            border2.MouseMove += StarMouseMove;
            border2.Style = (System.Windows.Style)Resources["StarBorderStyle"];
            border2.Padding = StarMargin;

            Viewbox viewbox2 = new Viewbox();
            viewbox2.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox2.Height = StarHeight;
            viewbox2.Width = StarHeight;

            Path path2 = new Path();
            path2.Data = (Geometry)Resources["GeometryGroupFull"];
            // Starts unlit. Init's call to Grid_MouseLeave paints it from Value once the whole row
            // is built.
            path2.Fill = RateBackground;

            viewbox2.Child = path2;
            border2.Child = viewbox2;


            grid.Children.Add(border2);
            return grid;
        }

        /// <summary>
        /// 重置页面初始状态
        /// </summary>
        public void Init()
        {
            // Clearing first drops every old icon, so repeated calls never stack extra icons in
            // the row.
            baseStackPanel.Children.Clear();
            // A count of zero or below becomes DEFAULT_RATE_COUNT (5). Setting RateCount here
            // raises the change callback, whose Init builds the icons, so this one stops.
            if(RateCount <= 0)
            {
                RateCount = DEFAULT_RATE_COUNT;
                return;
            }
            // Icons are added in order, so the icon at list index i stands for the scores i + 0.5
            // and i + 1.
            for (int i = 0; i < RateCount; i++)
            {
                baseStackPanel.Children.Add(GenerateGrid());
            }

            // Passing nulls works because Grid_MouseLeave reads neither argument. The call paints
            // the new icons from the current Value.
            Grid_MouseLeave(null, null);
        }

        /// <summary>
        /// 基本的鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StarMouseMove(object sender, MouseEventArgs e)
        {
            // Walks up from the Border to its icon Grid, and then to the StackPanel that holds the
            // row.
            Border border = sender as Border;
            Grid grid = border.Parent as Grid;
            StackPanel stackPanel = grid.Parent as StackPanel;


            //获取grid在stackPanel中的哪一个
            int index = 0;
            // The hovered icon's position is found by comparing each Grid's upper Border with
            // sender. If none matches, index stays 0.
            List<Grid> lstGrid = stackPanel.Children.OfType<Grid>().ToList();
            for (int i = 0; i < lstGrid.Count; i++)
            {
                Grid tmpGrid = lstGrid[i];
                Border border1 = tmpGrid.Children[1] as Border;
                if (border1.Equals(border))
                {
                    index = i;
                    break;
                }
            }

            //取消背景色
            for (int i = lstGrid.Count - 1; i > index; i--)
            {
                // Icons after the hovered one are shown full and unlit.
                Border border1 = lstGrid[i].Children[1] as Border;
                Viewbox viewbox1 = border1.Child as Viewbox;
                Path path1 = viewbox1.Child as Path;
                path1.Fill = RateBackground;
                path1.Data = (CombinedGeometry)Resources["GeometryGroupFull"];
            }

            //点亮前景色
            for (int i = 0; i < index; i++)
            {
                // Icons before the hovered one are shown full and lit, so the preview reads as a
                // score up to the pointer.
                Border border1 = lstGrid[i].Children[1] as Border;
                Viewbox viewbox1 = border1.Child as Viewbox;
                Path path1 = viewbox1.Child as Path;
                path1.Fill = RateForeground;
                path1.Data = (CombinedGeometry)Resources["GeometryGroupFull"];
            }


            // The pointer's X position relative to the hovered Border decides the half case. With
            // an ActualWidth of 30, an X of 15 or less counts as the left half.
            Point p = e.GetPosition(border);
            double borWidth = border.ActualWidth;


            //点亮指定数量的星星图标
            Border border2 = lstGrid[index].Children[1] as Border;
            // The hovered icon is always lit. Only its shape depends on Half and on which side the
            // pointer is.
            Viewbox viewbox2 = border2.Child as Viewbox;
            Path path2 = viewbox2.Child as Path;
            path2.Fill = RateForeground;


            //假设支持半颗，且移动坐标在中间左侧，那么覆盖一个半颗◐
            if (Half && (p.X <= borWidth / 2))
            {
                path2.Data = (CombinedGeometry)Resources["GeometryGroupHalf"];
            }
            else
            {
                path2.Data = (CombinedGeometry)Resources["GeometryGroupFull"];
            }

        }

        /// <summary>
        /// 鼠标点击时的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StarMouseDown(object sender, MouseButtonEventArgs e)
        {
            Border border = sender as Border;
            Grid grid = border.Parent as Grid;
            StackPanel stackPanel = grid.Parent as StackPanel;

            int index = 0;
            Point p = e.GetPosition(border);
            double borWidth = border.ActualWidth;
            // Starts as a full icon, and a left-half click with Half set makes it 0.5. For
            // example, clicking the left half of the third icon gives 2 + 0.5 = 2.5.
            double value = 1;
            if (Half && (p.X <= borWidth / 2))
            {
                value = 0.5;
            }

            //获取grid在stackPanel中的哪一个
            List<Grid> lstGrid = stackPanel.Children.OfType<Grid>().ToList();
            // Finds the clicked icon the same way StarMouseMove finds the hovered one.
            for (int i = 0; i < lstGrid.Count; i++)
            {
                Grid tmpGrid = lstGrid[i];
                Border border1 = tmpGrid.Children[1] as Border;
                if (border1.Equals(border))
                {
                    //再次点击取消评分，此时为0
                    if (i + value == Value)
                        Value = 0;
                    else
                        Value = i + value;
                    // Value always changes here, because a match resets it to 0 and any clicked
                    // score is at least 0.5. So the change callback always rebuilds the row, and
                    // the loop stops once the icon is found.
                    break;
                }
            }

            // Raised after the search on every click that reaches this handler, including the
            // reset to 0 and clicks where no icon matched. The arguments carry no data.
            ValueChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// 鼠标离开Grid的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            // Paints the row to match Value and undoes any hover preview. It is also the last step
            // of Init.
            List<Grid> lstGrid = baseStackPanel.Children.OfType<Grid>().ToList();
            // A Value above RateCount lights every icon. With Value 2.5 and 5 icons, indices 3
            // and 4 are unlit here, and indices 0 to 2 are lit below.
            for (int i = lstGrid.Count - 1; i >= Value; i--)
            {
                Border border1 = lstGrid[i].Children[1] as Border;
                Viewbox viewbox1 = border1.Child as Viewbox;
                Path path1 = viewbox1.Child as Path;
                path1.Data = (CombinedGeometry)Resources["GeometryGroupFull"];
                path1.Fill = RateBackground;
            }
            for (int i = 0; i < Value && i < lstGrid.Count; i++)
            {
                // The number of lit icons is Value rounded up, capped at the icon count. A
                // fractional Value therefore first lights its partial icon in full.
                Border border1 = lstGrid[i].Children[1] as Border;
                Viewbox viewbox1 = border1.Child as Viewbox;
                Path path1 = viewbox1.Child as Path;
                path1.Data = (CombinedGeometry)Resources["GeometryGroupFull"];
                path1.Fill = RateForeground;
            }

            //说明是半颗，则点亮最后一个
            if (Half && !((int)Value == Value) && (int)Value < lstGrid.Count)
            {
                // Value 2.5 gives index 2, which already has the lit fill from the loop above and
                // only switches to the half shape. The bound check stops a Value such as 5.5 with
                // five icons from indexing past the end. Without Half, a fraction leaves that icon
                // full.
                Border border1 = lstGrid[(int)Value].Children[1] as Border;
                Viewbox viewbox1 = border1.Child as Viewbox;
                Path path1 = viewbox1.Child as Path;
                path1.Data = (CombinedGeometry)Resources["GeometryGroupHalf"];
            }

        }
    }
}
