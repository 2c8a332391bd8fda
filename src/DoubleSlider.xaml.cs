/*
 * Implements a horizontal range slider with two draggable thumbs, border1 and border2, on a
 * canvas, a rangeBorder strip between them and a valueGrid tooltip that shows ViewValue. Values
 * flow two ways: a change to MinValue, MaxValue, Minimum or Maximum runs MinMaxValueChanged and
 * RenderRangeByValue to place the thumbs from the values, while dragging a thumb runs
 * CaculateMaxMinValue to turn thumb positions back into values. The draging flag is set by a thumb
 * press and cleared on mouse up or on leaving the control, and it keeps these two paths from
 * fighting during a drag. The keyDown flag is set by the arrow keys, which step MaxValue, and it
 * blocks hover and drag handling until the next thumb press. A size change reruns the vertical
 * layout in RenderSlider and then the horizontal placement.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SuperControls.Style
{
    /// <summary>
    /// DoubleSlider.xaml 的交互逻辑
    /// </summary>
    public partial class DoubleSlider : UserControl
    {
        #region # 依赖属性名称静态字段...
        /// <summary>
        /// 占位提示符的依赖属性
        /// </summary>
        public static readonly DependencyProperty PlaceHolderProperty =
             DependencyProperty.Register("PlaceHolder", typeof(string), typeof(DoubleSlider), new PropertyMetadata("请输入"));

        /// <summary>
        /// Brush properties only repaint (AffectsRender); the size properties below also request an
        /// arrange and a parent measure and arrange.
        /// </summary>
        public static readonly DependencyProperty BarBrushProperty =
            DependencyProperty.Register("BarBrush", typeof(SolidColorBrush), typeof(DoubleSlider), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty BarHeightProperty =
            DependencyProperty.Register("BarHeight", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(4.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Private; RenderSlider writes it from SliderDiameter on every size change, so any other
        /// value is overwritten then.
        /// </summary>
        private static readonly DependencyProperty BarMarginProperty =
            DependencyProperty.Register("BarMargin", typeof(Thickness), typeof(DoubleSlider), new FrameworkPropertyMetadata(new Thickness(7,0,7,0), FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty BarCornerRadiusProperty =
            DependencyProperty.Register("BarCornerRadius", typeof(CornerRadius), typeof(DoubleSlider), new FrameworkPropertyMetadata(new CornerRadius(2), FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty SliderBackgroundProperty =
            DependencyProperty.Register("SliderBackground", typeof(SolidColorBrush), typeof(DoubleSlider), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty SliderBorderBrushProperty =
            DependencyProperty.Register("SliderBorderBrush", typeof(SolidColorBrush), typeof(DoubleSlider), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255,64,158,255)), FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty SliderBorderThicknessProperty =
          DependencyProperty.Register("SliderBorderThickness", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// SliderDiameter is also the thumb width in the horizontal math: a thumb's Canvas.Left
        /// ranges over 0 to ActualWidth - SliderDiameter.
        /// </summary>
        public static readonly DependencyProperty SliderDiameterProperty =
            DependencyProperty.Register("SliderDiameter", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(4.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty RangeBrushProperty =
            DependencyProperty.Register("RangeBrush", typeof(SolidColorBrush), typeof(DoubleSlider), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255,64,158,255)), FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// MinValue, MaxValue, Minimum and Maximum share MinMaxValueChanged, so changing any of
        /// them repositions the thumbs unless a drag is in progress.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender,new PropertyChangedCallback(MinMaxValueChanged)));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(20d, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(MinMaxValueChanged)));
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(MinMaxValueChanged)));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(MinMaxValueChanged)));

        /// <summary>
        /// SliderTop and RangeTop are private vertical offsets computed in RenderSlider from the
        /// current height.
        /// </summary>
        private static readonly DependencyProperty SliderTopProperty =
          DependencyProperty.Register("SliderTop", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// ViewValue is the number the tooltip displays; it is set from a thumb's Tag on hover or
        /// drag, or from MaxValue on an arrow key.
        /// </summary>
        private static readonly DependencyProperty ViewValueProperty =
          DependencyProperty.Register("ViewValue", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(0.0));

        private static readonly DependencyProperty RangeTopProperty =
          DependencyProperty.Register("RangeTop", typeof(double), typeof(DoubleSlider), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// When true, values derived from dragging are truncated to whole numbers; values set
        /// directly or by the arrow keys are not rounded.
        /// </summary>
        public static readonly DependencyProperty IntegerProperty =
          DependencyProperty.Register("Integer", typeof(bool), typeof(DoubleSlider), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender));
        #endregion

        public string PlaceHolder
        {
            get { return (string)this.GetValue(PlaceHolderProperty); }
            set { this.SetValue(PlaceHolderProperty, value); }
        }

        public SolidColorBrush BarBrush
        {
            get { return (SolidColorBrush)this.GetValue(BarBrushProperty); }
            set { this.SetValue(BarBrushProperty, value); }
        }

        public double BarHeight
        {
            get { return (double)this.GetValue(BarHeightProperty); }
            set { this.SetValue(BarHeightProperty, value); }
        }

        Thickness BarMargin
        {
            get { return (Thickness)this.GetValue(BarMarginProperty); }
            set { this.SetValue(BarMarginProperty, value); }
        }

        public CornerRadius BarCornerRadius
        {
            get { return (CornerRadius)this.GetValue(BarCornerRadiusProperty); }
            set { this.SetValue(BarCornerRadiusProperty, value); }
        }

        public SolidColorBrush SliderBackground
        {
            get { return (SolidColorBrush)this.GetValue(SliderBackgroundProperty); }
            set { this.SetValue(SliderBackgroundProperty, value); }
        }


        public SolidColorBrush SliderBorderBrush
        {
            get { return (SolidColorBrush)this.GetValue(SliderBorderBrushProperty); }
            set { this.SetValue(SliderBorderBrushProperty, value); }
        }

        public double SliderBorderThickness
        {
            get { return (double)this.GetValue(SliderBorderThicknessProperty); }
            set { this.SetValue(SliderBorderThicknessProperty, value); }
        }

        public double SliderDiameter
        {
            get { return (double)this.GetValue(SliderDiameterProperty); }
            set { this.SetValue(SliderDiameterProperty, value); }
        }

        public SolidColorBrush RangeBrush
        {
            get { return (SolidColorBrush)this.GetValue(RangeBrushProperty); }
            set { this.SetValue(RangeBrushProperty, value); }
        }

        public double MinValue
        {
            get { return (double)this.GetValue(MinValueProperty); }
            set { this.SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)this.GetValue(MaxValueProperty); }
            set { this.SetValue(MaxValueProperty, value); }
        }
        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }
        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        double SliderTop
        {
            get { return (double)this.GetValue(SliderTopProperty); }
            set { this.SetValue(SliderTopProperty, value); }
        }

        double ViewValue
        {
            get { return (double)this.GetValue(ViewValueProperty); }
            set { this.SetValue(ViewValueProperty, value); }
        }

        double RangeTop
        {
            get { return (double)this.GetValue(RangeTopProperty); }
            set { this.SetValue(RangeTopProperty, value); }
        }

        public bool Integer
        {
            get { return (bool)this.GetValue(IntegerProperty); }
            set { this.SetValue(IntegerProperty, value); }
        }

        private void RenderSlider()
        {
            // Centers the thumbs and the bar vertically: with ActualHeight 20 and SliderDiameter
            // 4, SliderTop is 8; with BarHeight 4, RangeTop is also 8.
            SliderTop = (this.ActualHeight - SliderDiameter) / 2d;
            RangeTop = (this.ActualHeight-BarHeight)/2d;
            // Insetting the bar by half a thumb at each end makes it run from the center of a
            // thumb at Canvas.Left 0 to the center of one at ActualWidth - SliderDiameter.
            BarMargin = new Thickness(SliderDiameter/2,0,SliderDiameter/2,0);
            
        }
        /// <summary>
        /// Shared change callback for the four value properties; it ignores sources that are not a
        /// DoubleSlider.
        /// </summary>
        static void MinMaxValueChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            DoubleSlider doubleSlider = source as DoubleSlider;
            if (doubleSlider!=null)
            {
                doubleSlider.RenderRangeByValue();
            }
        }

        /// <summary>
        /// True from a thumb press until mouse up or leaving the control; while set,
        /// RenderRangeByValue does nothing, so the values CaculateMaxMinValue writes do not move
        /// the thumbs under the pointer.
        /// </summary>
        bool draging = false;
        /// <summary>
        /// True after an arrow key until a thumb press or a non-arrow key; while set, hover
        /// tooltips and drag moves are skipped.
        /// </summary>
        bool keyDown = false;
        public DoubleSlider()
        {
            InitializeComponent();
            // The tooltip starts hidden; hover, drag and the arrow keys show it.
            this.valueGrid.Visibility = System.Windows.Visibility.Hidden;
        }
        private void RenderRangeByValue()
        {
            // During a drag, thumb positions are the source of truth and values follow them, not
            // the reverse.
            if (draging) return;
            // Inverted bounds are swapped; each assignment re-enters this method through
            // MinMaxValueChanged, and the nested calls see Maximum equal to or above Minimum, so
            // they do not swap again.
            if (this.Maximum < this.Minimum) {
                double tmp = this.Maximum;
                this.Maximum = this.Minimum;
                this.Minimum = tmp;
            }
            // Thumbs move only when MinValue < MaxValue and both lie inside Minimum to Maximum;
            // otherwise they keep their last positions. The check also rules out a zero Maximum -
            // Minimum, since Minimum <= MinValue < MaxValue <= Maximum needs a positive span.
            if (this.MaxValue > this.MinValue && this.MaxValue <= this.Maximum && this.MinValue >= this.Minimum)
            {
                // Values map linearly onto the travel ActualWidth - SliderDiameter: with Minimum
                // 0, Maximum 100, MinValue 0, MaxValue 20, ActualWidth 204 and SliderDiameter 4,
                // left is 0 and right is 40.
                double left = (this.MinValue - this.Minimum) / (this.Maximum-this.Minimum) * (this.ActualWidth - SliderDiameter);
                double right = (this.MaxValue - this.Minimum) / (this.Maximum - this.Minimum) * (this.ActualWidth - SliderDiameter);
                // Here border1 takes the MinValue position and border2 the MaxValue position, even
                // if a drag had crossed them.
                Canvas.SetLeft(border1,left);
                Canvas.SetLeft(border2, right);
                // The strip runs between the thumb centers, so with the numbers above it starts at
                // 2 and is 40 wide.
                Canvas.SetLeft(rangeBorder, left + SliderDiameter / 2);
                rangeBorder.Width = Math.Abs( right - left);
            }
        }

        private void slider_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Vertical layout first for the new height, then horizontal placement for the new
            // width.
            RenderSlider();
            RenderRangeByValue();
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            // Focusing on hover lets the control receive the arrow keys handled in
            // slider_PreviewKeyDown.
            this.Focus();
            // After an arrow key the hover tooltip stays off until a mouse press clears keyDown.
            if (this.keyDown) return;
            Border border = sender as Border;
            // Tag holds the thumb's value as written by CaculateMaxMinValue; while it is null no
            // tooltip appears.
            if (border.Tag ==null ) return;
            double tmpValue;
            // If the text does not parse, TryParse leaves tmpValue at 0 and 0 is shown.
            double.TryParse(border.Tag.ToString(),out tmpValue);
            this.ViewValue = tmpValue;
            this.valueGrid.Visibility = System.Windows.Visibility.Visible;
            // Centers the tooltip over the thumb: a thumb at 40 with SliderDiameter 4 and a
            // 30-wide tooltip puts the tooltip at 27, so both centers are at 42.
            Canvas.SetLeft(valueGrid , Canvas.GetLeft(border) - (valueGrid.ActualWidth - SliderDiameter)/2);
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            this.valueGrid.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Drag state captured on mouse down: the press point relative to the control, the thumb's
        /// Canvas.Left at that moment and the thumb being dragged.
        /// </summary>
        Point beforeDrag;
        double left;
        Border currentBorder;
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Border border = (Border)sender;

            this.draging = true;
            // A thumb press ends keyboard mode, so hover and drag work again.
            this.keyDown = false;
            this.beforeDrag = e.GetPosition(this);
            this.left = Canvas.GetLeft(border);
            this.currentBorder = border;
        }

        private void Border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.draging = false;
        }

        private void Border_MouseMove(object sender, MouseEventArgs e)
        {
            this.Focus();
            // Moves count only while a button is held after a thumb press and keyboard mode is
            // off.
            if (!this.draging || this.keyDown) return;
            Point nowPoint = e.GetPosition(this);
            // The offset is measured from the press point and added to the starting left rather
            // than summed per event, so repeated moves do not drift. Example: pressed at X 50 on a
            // thumb at 40, pointer now at 65, the thumb goes to 55.
            double xOffset = nowPoint.X - this.beforeDrag.X;
            double moveLeft = this.left + xOffset;
            // Clamps the thumb to the travel range 0 to ActualWidth - SliderDiameter, the same
            // range RenderRangeByValue maps values onto.
            if (moveLeft <= 0) moveLeft = 0;
            if (moveLeft > this.ActualWidth - SliderDiameter) moveLeft = this.ActualWidth - SliderDiameter;
            Canvas.SetLeft(currentBorder, (moveLeft));
            // The tooltip moves with the thumb, centered as in Border_MouseEnter.
            Canvas.SetLeft(valueGrid, moveLeft - (valueGrid.ActualWidth - SliderDiameter) / 2);
            CaculateMaxMinValue();
        }
        /// <summary>
        /// Derives MinValue and MaxValue from the two thumb positions. Its only caller is
        /// Border_MouseMove after the draging check, so the change callbacks fired by the
        /// assignments below return early in RenderRangeByValue.
        /// </summary>
        private void CaculateMaxMinValue() {
            double left1 = Canvas.GetLeft(border1);
            double left2 = Canvas.GetLeft(border2);
            double left = left1;
            double right = left2;
            // The thumbs may cross during a drag; whichever is further left gives MinValue.
            if (left1 > left2)
            {
                left = left2;
                right = left1;
            }
            // Adding half a thumb here and subtracting it in the formula cancels out, so a value
            // is Minimum + (Maximum - Minimum) * Canvas.Left / (ActualWidth - SliderDiameter); the
            // centers are kept for the strip below.
            left = left + SliderDiameter / 2;
            right = right + SliderDiameter / 2;
            if (this.Integer)
            {
                // The int cast truncates toward zero, so 19.9 becomes 19. Example: thumbs at 40
                // and 10 with Minimum 0, Maximum 100, ActualWidth 204 and SliderDiameter 4 give
                // MaxValue 20 and MinValue 5.
                this.MaxValue = (int)(this.Minimum + (this.Maximum - this.Minimum) * (right - SliderDiameter / 2) / (this.ActualWidth - SliderDiameter));
                this.MinValue = (int)(this.Minimum + (this.Maximum - this.Minimum) * (left - SliderDiameter / 2) / (this.ActualWidth - SliderDiameter));
            }
            else {
                this.MaxValue = this.Minimum + (this.Maximum - this.Minimum) * (right - SliderDiameter / 2) / (this.ActualWidth - SliderDiameter);
                this.MinValue = this.Minimum + (this.Maximum - this.Minimum) * (left - SliderDiameter / 2) / (this.ActualWidth - SliderDiameter);
            }
            // Each thumb's Tag records its own value for the hover tooltip, so after a crossing
            // border1 carries MaxValue.
            if (left1 > left2){
                border1.Tag = this.MaxValue;
                border2.Tag = this.MinValue;
            }else {
                border1.Tag = this.MinValue;
                border2.Tag = this.MaxValue;
            }
            // The strip spans the two thumb centers computed above.
            Canvas.SetLeft(rangeBorder,left);
            rangeBorder.Width = right - left;
            // The tooltip shows the value of the thumb being dragged.
            if (currentBorder != null && currentBorder.Tag != null) {
                double tmpValue;
                double.TryParse(currentBorder.Tag.ToString(), out tmpValue);
                this.ViewValue = tmpValue;
            }
            this.valueGrid.Visibility = System.Windows.Visibility.Visible;
        }

        private void slider_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the control ends a drag just as mouse up does, and hides the tooltip.
            this.draging = false;
            this.valueGrid.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// The arrow keys move only MaxValue: by 1, or by 5 with either Ctrl key. An arrow key
        /// switches to keyboard mode and suppresses hover and drag handling until the next mouse
        /// press; any other key leaves it.
        /// </summary>
        private void slider_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.keyDown = e.Key == System.Windows.Input.Key.Right || e.Key == System.Windows.Input.Key.Left;
            if (e.Key == System.Windows.Input.Key.Right)
            {
                // Setting MaxValue fires MinMaxValueChanged; a value over Maximum fails
                // RenderRangeByValue's range check, so the thumb moves only after the clamp below.
                // Example: with Maximum 100 and MaxValue 98, Ctrl+Right sets 103, then 100.
                if (Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl)) this.MaxValue = this.MaxValue + 5;
                else this.MaxValue++;
                
                if (this.MaxValue > this.Maximum) this.MaxValue = this.Maximum;
                this.ViewValue = this.MaxValue;
                this.valueGrid.Visibility = System.Windows.Visibility.Visible;
                // Reads border2's position after RenderRangeByValue has placed it for the new
                // MaxValue when the range check passed, so the tooltip centers over it.
                Canvas.SetLeft(valueGrid, Canvas.GetLeft(border2) - (valueGrid.ActualWidth - SliderDiameter) / 2);
                this.Focus();
            }
            else if (e.Key == System.Windows.Input.Key.Left)
            {
                // The step is applied to a copy, so MaxValue is assigned once, already clamped,
                // and fires one change callback.
                double tmpMax = this.MaxValue;
                if (Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl)) tmpMax -= 5;
                else tmpMax--;
                // MaxValue never falls below MinValue.
                if (tmpMax < this.MinValue) tmpMax = this.MinValue;
                this.MaxValue = tmpMax;
                this.ViewValue = this.MaxValue;
                this.valueGrid.Visibility = System.Windows.Visibility.Visible;
                Canvas.SetLeft(valueGrid, Canvas.GetLeft(border2) - (valueGrid.ActualWidth - SliderDiameter) / 2);
                this.Focus();
            }
        }
    }
}
