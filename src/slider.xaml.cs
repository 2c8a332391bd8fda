/*
 * Implements a horizontal slider user control whose thumb (dragBorder), filled range (rangeBorder)
 * and value popup (valueGrid) are placed by hand on a Canvas. Value, Maximum and Minimum share one
 * change callback, which places the thumb and range from the value and raises ValueChanged for
 * Value changes. Mouse input works the other way round: a press records the start point and
 * captures the mouse, and each move shifts the thumb inside the track and turns its left edge back
 * into Value. While a drag is under way, the draging flag stops the callback from moving the thumb
 * again. Arrow keys step Value by SmallChange, or by LargeChange with Ctrl, and the keyDown flag
 * then blocks hover and drag handling until the next press.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
/// <summary>
/// Slider
/// </summary>
namespace SuperControls.Style
{
    /// <summary>
    /// 滑动条控件
    /// </summary>
    public partial class Slider : UserControl
    {
        /// <summary>
        /// 滑动条颜色
        /// </summary>
        public static readonly DependencyProperty BarBrushProperty =
            DependencyProperty.Register(
                "BarBrush",
                typeof(SolidColorBrush),
                typeof(Slider),
                new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender)
            );


        /// <summary>
        /// 滑动条高度
        /// </summary>
        public static readonly DependencyProperty BarHeightProperty =
            DependencyProperty.Register(
                "BarHeight",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(4.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender)
            );


        /// <summary>
        /// 滑动条的边距，
        /// </summary>
        private static readonly DependencyProperty BarMarginProperty =
            DependencyProperty.Register(
                "BarMargin",
                typeof(Thickness),
                typeof(Slider),
                new FrameworkPropertyMetadata(new Thickness(7,0,7,0), FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender)
            );

        /// <summary>
        /// 滑动条的圆角
        /// </summary>
        public static readonly DependencyProperty BarCornerRadiusProperty =
            DependencyProperty.Register(
                "BarCornerRadius",
                typeof(CornerRadius),
                typeof(Slider),
                new FrameworkPropertyMetadata(new CornerRadius(2), FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender)
            );


        /// <summary>
        /// 滑块的背景色
        /// </summary>
        public static readonly DependencyProperty SliderBackgroundProperty =
            DependencyProperty.Register(
                "SliderBackground",
                typeof(SolidColorBrush),
                typeof(Slider),
                new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender)
            );


        /// <summary>
        /// 滑块的边框颜色
        /// </summary>
        public static readonly DependencyProperty SliderBorderBrushProperty =
            DependencyProperty.Register(
                "SliderBorderBrush",
                typeof(SolidColorBrush),
                typeof(Slider),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 64, 158, 255)), FrameworkPropertyMetadataOptions.AffectsRender)
            );


        /// <summary>
        /// 滑块的边框厚度
        /// </summary>
        public static readonly DependencyProperty SliderBorderThicknessProperty =
            DependencyProperty.Register(
                "SliderBorderThickness",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(1d, FrameworkPropertyMetadataOptions.AffectsRender)
            );


        /// <summary>
        /// 触点的大小
        /// </summary>
        public static readonly DependencyProperty DragSizeProperty =
            DependencyProperty.Register(
                "DragSize",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(4.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender)
            );


        /// <summary>
        /// 滑动块已经划过的区域的颜色
        /// </summary>
        public static readonly DependencyProperty RangeBrushProperty =
            DependencyProperty.Register(
                "RangeBrush",
                typeof(SolidColorBrush),
                typeof(Slider),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255,64,158,255)), FrameworkPropertyMetadataOptions.AffectsRender)
            );


        /// <summary>
        /// 滑动的值，当前的值，以最大值和最小值为界限
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                "Value",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(20.0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(MinMaxValueChanged))
            );

        /// <summary>
        /// Raised from MinMaxValueChanged with the old and new Value, so it fires for every change
        /// of the Value property: code, bindings, drags and key presses alike.
        /// </summary>
        public event EventHandler<RoutedPropertyChangedEventArgs<double>> ValueChanged;
        /// <summary>
        /// 滑动条的最大值
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(
                "Maximum",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.AffectsRender,new PropertyChangedCallback(MinMaxValueChanged))
            );


        /// <summary>
        /// 滑动条的最小值
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(
                "Minimum",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(MinMaxValueChanged))
            );

        /// <summary>
        /// 滑块的位置
        /// </summary>
        private static readonly DependencyProperty SliderTopProperty =
            DependencyProperty.Register(
                "SliderTop",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender)
            );

        /// <summary>
        /// 鼠标拖动滑块时的值
        /// </summary>
        private static readonly DependencyProperty ViewValueProperty =
            DependencyProperty.Register(
                "ViewValue",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(0.0)
            );
        /// <summary>
        /// 滑动条的位置
        /// </summary>
        private static readonly DependencyProperty RangeTopProperty =
            DependencyProperty.Register(
                "RangeTop",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender)
            );



        //get; set; 依赖属性提供
        public SolidColorBrush BarBrush
        {
            get { return (SolidColorBrush)GetValue(BarBrushProperty); }
            set { SetValue(BarBrushProperty, value); }
        }
        public double BarHeight
        {
            get { return (double)GetValue(BarHeightProperty); }
            set { SetValue(BarHeightProperty, value); }
        }
        /// <summary>
        /// Private and written only by RenderSlider, which insets the bar by half the thumb size on
        /// each side so the bar runs from the thumb's centre at one end to its centre at the other.
        /// </summary>
        private Thickness BarMargin
        {
            get { return (Thickness)GetValue(BarMarginProperty); }
            set { SetValue(BarMarginProperty, value); }
        }
        public CornerRadius BarCornerRadius
        {
            get { return (CornerRadius)GetValue(BarCornerRadiusProperty); }
            set { SetValue(BarCornerRadiusProperty, value); }
        }

        public SolidColorBrush SliderBackground
        {
            get { return (SolidColorBrush)GetValue(SliderBackgroundProperty); }
            set { SetValue(SliderBackgroundProperty, value); }
        }
        public SolidColorBrush SliderBorderBrush
        {
            get { return (SolidColorBrush)GetValue(SliderBorderBrushProperty); }
            set { SetValue(SliderBorderBrushProperty, value); }
        }
        public double SliderBorderThickness
        {
            get { return (double)GetValue(SliderBorderThicknessProperty); }
            set { SetValue(SliderBorderThicknessProperty, value); }
        }
        public double DragSize
        {
            get { return (double)GetValue(DragSizeProperty); }
            set { SetValue(DragSizeProperty, value); }
        }
        public SolidColorBrush RangeBrush
        {
            get { return (SolidColorBrush)GetValue(RangeBrushProperty); }
            set { SetValue(RangeBrushProperty, value); }
        }

        /// <summary>
        /// Every set goes through MinMaxValueChanged, which re-places the thumb (unless a drag is
        /// under way) and raises ValueChanged.
        /// </summary>
        public double Value
        {
            get
            {
                return (double)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }
        /// <summary>
        /// Written only by RenderSlider; holds the top offset that centres the thumb vertically in
        /// the control.
        /// </summary>
        private double SliderTop
        {
            get { return (double)GetValue(SliderTopProperty); }
            set { SetValue(SliderTopProperty, value); }
        }
        /// <summary>
        /// Holds the number shown while the popup is visible; it is copied from Value on hover, on
        /// drag and on key steps, and its metadata has no callback or layout flags.
        /// </summary>
        private double ViewValue
        {
            get { return (double)GetValue(ViewValueProperty); }
            set { SetValue(ViewValueProperty, value); }
        }
        /// <summary>
        /// Written only by RenderSlider; holds the top offset that centres the bar vertically.
        /// </summary>
        private double RangeTop
        {
            get { return (double)GetValue(RangeTopProperty); }
            set { SetValue(RangeTopProperty, value); }
        }

        /// <summary>
        /// 按下 Ctrl键 + 方向键（左 或 右）功能键时改变的大小
        /// </summary>
        public static readonly DependencyProperty LargeChangeProperty =
            DependencyProperty.Register(
                "LargeChange",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(5.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender)
            );
        public double LargeChange
        {
            get { return (double)GetValue(LargeChangeProperty); }
            set { SetValue(LargeChangeProperty, value); }
        }

        /// <summary>
        /// 最小正方向的移动单位（单击方向键时每次移动的单位大小）
        /// </summary>
        public static readonly DependencyProperty SmallChangeProperty =
            DependencyProperty.Register(
                "SmallChange",
                typeof(double),
                typeof(Slider),
                new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender)
            );
        public double SmallChange
        {
            get { return (double)GetValue(SmallChangeProperty); }
            set { SetValue(SmallChangeProperty, value); }
        }
        /// <summary>
        /// 滑动条的值为整数
        /// </summary>
        public static readonly DependencyProperty IntegerProperty =
            DependencyProperty.Register(
                "Integer",
                typeof(bool),
                typeof(Slider),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender)
            );
        /// <summary>
        /// Read only in CaculateMaxMinValue, where it truncates the value computed from the thumb
        /// position.
        /// </summary>
        public bool Integer
        {
            get { return (bool)GetValue(IntegerProperty); }
            set { SetValue(IntegerProperty, value); }
        }
        /// <summary>
        /// 渲染滑块或者动态改变滑块的大小
        /// </summary>
        private void RenderSlider()
        {
            // Centres the thumb vertically; for example, ActualHeight 20 and DragSize 4 give
            // SliderTop 8.
            this.SliderTop = (this.ActualHeight - DragSize) / 2;
            // Centres the bar the same way; with ActualHeight 20 and BarHeight 4, RangeTop is 8.
            this.RangeTop = (this.ActualHeight - BarHeight) / 2;
            // With DragSize 4 the margin is (2,0,2,0), so the track is exactly the span that the
            // thumb's centre can travel.
            this.BarMargin = new Thickness(DragSize / 2, 0, DragSize / 2, 0);
        }

        /// <summary>
        /// 更新滑动块移动的区间，滑动块划过的区域
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private static void MinMaxValueChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Shared by the Value, Maximum and Minimum callbacks; a source of another type is
            // ignored.
            Slider element = source as Slider;
            if (element != null)
            {
                // The thumb and range are re-placed first, so handlers of ValueChanged already see
                // the thumb at its new position (except during a drag, when RenderRangeByValue
                // returns early).
                element.RenderRangeByValue();
                // ValueChanged is raised here so that bindings and styles raise it too.
                if (e.Property == ValueProperty)
                    element.ValueChanged?.Invoke(element, new RoutedPropertyChangedEventArgs<double>((double)e.OldValue, (double)e.NewValue));
            }
        }

        /// <summary>
        /// The value popup starts hidden and is shown only on hover, drag, track click or arrow
        /// keys.
        /// </summary>
        public Slider()
        {
            InitializeComponent();
            this.valueGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 鼠标按下滑块时的位置
        /// </summary>
        private Point beforeDrag;

        /// <summary>
        /// 开始拖动时滑块的左边界
        /// </summary>
        private double left;

        /// <summary>
        /// 改变滑动块划过的区域
        /// </summary>
        private void RenderRangeByValue()
        {
            // During a drag, Value is derived from the thumb position, so re-placing the thumb
            // from that value would move it away from under the pointer; this early return keeps
            // the two from fighting.
            if (draging)
                return;
            // An inverted range is swapped. Each of the two assignments re-enters this method
            // through the property callback before this call continues.
            if (Maximum < Minimum)
            {
                var x = Maximum;
                Maximum = Minimum;
                Minimum = x;
            }
            // A value outside the range leaves the thumb and range where they are rather than
            // drawing them off the track.
            if (Value > Maximum || Value < Minimum)
                return;
            // Maps Value linearly onto the travel width ActualWidth - DragSize; for example,
            // Minimum 0, Maximum 100, Value 20 and ActualWidth 204 with DragSize 4 give 0.2 × 200
            // = 40.
            var dragLeft = (Value - Minimum) / (Maximum - Minimum) * (this.ActualWidth - DragSize);
            Canvas.SetLeft(dragBorder, dragLeft);
            Canvas.SetLeft(rangeBorder, 0);
            // The filled range always starts at the left edge and ends at the thumb's left edge.
            rangeBorder.Width = Math.Abs(dragLeft);
        }

        /// <summary>
        /// Both steps depend on the actual size. The vertical layout is recomputed first, then the
        /// thumb is re-placed for the new width.
        /// </summary>
        private void slider_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RenderSlider();
            RenderRangeByValue();
        }

        /// <summary>
        /// 是否正在拖动滑块
        /// </summary>
        private bool draging = false;
        /// <summary>
        /// Set by PreviewKeyDown when the last key was Left or Right, cleared by any other key or
        /// by a mouse press; while it is set, MouseEnter does not open the popup and MouseMove does
        /// not drag.
        /// </summary>
        private bool keyDown = false;
        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            //这里的焦点是判断鼠标最终状态拖动滑块的凭据
            this.Focus();
            // After an arrow key the popup is already placed by the key handler, so hovering does
            // not reposition or refresh it.
            if (keyDown)
                return;
            this.ViewValue = this.Value;
            this.valueGrid.Visibility = Visibility.Visible;
            // Centres the popup over the thumb. With the thumb at 40, popup width 30 and DragSize
            // 4, the popup goes to 40 - 13 = 27, so both centres sit at 42.
            Canvas.SetLeft(this.valueGrid, Canvas.GetLeft(this.dragBorder) - (this.valueGrid.ActualWidth - this.DragSize) / 2);
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            this.valueGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 鼠标按下滑块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.valueGrid.Visibility = Visibility.Visible;
            // Setting draging before anything else makes RenderRangeByValue ignore the Value
            // changes that the following moves produce.
            draging = true;
            // A mouse press takes over from keyboard mode, so MouseMove can drag again.
            keyDown = false;
            //获取当前位置
            beforeDrag = e.GetPosition(this);
            //打开鼠标状态跟踪 左边界
            left = Canvas.GetLeft(this.dragBorder);
            // Capturing the mouse keeps MouseMove and MouseUp coming to the thumb even when the
            // pointer leaves it during the drag.
            dragBorder.CaptureMouse();
        }

        private void Border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clearing the flag lets later Value changes from code, bindings or keys re-place the
            // thumb again.
            draging = false;
            this.valueGrid.Visibility = Visibility.Collapsed;
            //结束鼠标状态
            dragBorder.ReleaseMouseCapture();
        }

        /// <summary>
        /// 鼠标拖动值滑块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_MouseMove(object sender, MouseEventArgs e)
        {
            //鼠标经过控件区域，有焦点
            this.Focus();
            // Moves only drag after a press on the thumb or track and while no arrow key has taken
            // over.
            if (!draging || keyDown)
                return;
            // The offset is measured against the point saved at the press and added to the thumb's
            // left edge saved then, so the thumb keeps the same position relative to the pointer.
            var currentPoint = e.GetPosition(this);
            //移动的距离，向左为负，向右为正
            var offsetX = currentPoint.X - beforeDrag.X;
            //目标位置的左边界
            var left1 = left + offsetX;
            // Clamps the thumb to [0, ActualWidth - DragSize]. For example, a start of 40 plus a
            // move of +180 in a 204-wide control with DragSize 4 stops at 200.
            if (left1 <= 0)
                left1 = 0;
            if (left1 > this.ActualWidth - DragSize)
                left1 = this.ActualWidth - DragSize;
            // The popup is moved together with the thumb, using the same centring as on hover.
            Canvas.SetLeft(this.valueGrid, left1 - (this.valueGrid.ActualWidth - this.DragSize) / 2);
            Canvas.SetLeft(dragBorder, left1);
            //更新值
            CaculateMaxMinValue();
        }

        /// <summary>
        /// 根据最大值和最小值来确定
        /// </summary>
        private void CaculateMaxMinValue()
        {
            // 获取值在控件上的位置
            var dataLeft = Canvas.GetLeft(this.dragBorder);
            // 计算公式
            this.Value = Minimum + (Maximum - Minimum) * dataLeft / (this.ActualWidth - this.DragSize);
            // The cast truncates toward zero, so 32.5 becomes 32 and -2.5 becomes -2; with Integer
            // set, Value is assigned twice and ValueChanged can fire twice.
            if (Integer)
                this.Value = (int)(Value);
            //更新滑动块区间划过的区域
            Canvas.SetLeft(this.rangeBorder, 0);
            // Uses the thumb position directly rather than recomputing it from the possibly
            // truncated Value, so during a drag the fill follows the pointer exactly.
            rangeBorder.Width = dataLeft;
            // Keeps the popup text in step with the value just computed.
            this.ViewValue = Value;
            this.valueGrid.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// 鼠标移出滑动条或者滑块时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void slider_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the whole control ends the drag flag, so later moves are ignored until the
            // next press.
            draging = false;
            this.valueGrid.Visibility = Visibility.Collapsed;

        }


        /// <summary>
        /// 点击方向键的功能键时设置滑块的位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void slider_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Left and Right turn keyboard mode on; any other key turns it off again.
            keyDown = e.Key == Key.Right || e.Key == Key.Left;
            // 按下右方向键
            if (e.Key == Key.Right)
            {
                // Either Ctrl key selects the large step; for example, Value 98 with LargeChange 5
                // becomes 103 and is then clamped.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    this.Value += this.LargeChange;
                else
                    this.Value += this.SmallChange;
                // The stepped value is stored before it is clamped, so an overshoot such as 103 is
                // briefly the Value (the thumb stays put because RenderRangeByValue skips
                // out-of-range values), and then Maximum is stored.
                if (this.Value > this.Maximum)
                    this.Value = this.Maximum;
                this.ViewValue = this.Value;
                this.valueGrid.Visibility = Visibility.Visible;
                // By this point the Value callback has already moved the thumb, so reading its
                // left edge places the popup over the new position.
                Canvas.SetLeft(this.valueGrid, Canvas.GetLeft(this.dragBorder) - (this.valueGrid.ActualWidth - this.DragSize) / 2);
                this.Focus();
            }
            // 按下左方向键
            if (e.Key == Key.Left)
            {
                // Unlike the Right branch, the step is applied to a local copy and clamped first,
                // so Value is set only once; for example, 2 - 5 becomes 0 with Minimum 0.
                var initValue = this.Value;
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    initValue -= this.LargeChange;
                else
                    initValue -= this.SmallChange;
                // The step is clamped only against Minimum; the result is stored after this check.
                if (initValue < this.Minimum)
                    initValue = this.Minimum;
                this.Value = initValue;
                this.ViewValue = this.Value;
                this.valueGrid.Visibility = Visibility.Visible;
                Canvas.SetLeft(this.valueGrid, Canvas.GetLeft(this.dragBorder) - (this.valueGrid.ActualWidth - this.DragSize) / 2);
                this.Focus();
            }
        }


        /// <summary>
        /// 拨动区间，改变滑块的位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetBorderPoint(object sender, MouseButtonEventArgs e)
        {
            //获取鼠标的位置
            Point m = e.GetPosition(this);
            //获取移动的位置
            var x = m.X - DragSize / 2;
            // Centres the thumb on the click point; a click at x = 50 with DragSize 4 puts the
            // thumb's left edge at 48.
            Canvas.SetLeft(this.valueGrid, x - (this.valueGrid.ActualWidth - this.DragSize) / 2);
            Canvas.SetLeft(this.dragBorder, x);
            // draging is normally still false here, so setting Value lets RenderRangeByValue
            // re-place the thumb from the computed (possibly truncated) value.
            CaculateMaxMinValue();
            // Reuses the press handler so the same click that moved the thumb also starts a drag
            // from the new position with the mouse captured.
            Border_MouseDown(sender, e);
        }
    }
}
