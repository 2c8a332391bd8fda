/*
 * Holds the appearance settings for a button that shows a geometry path, and passes the inner
 * button's click on as its own Click event. Each setting is a dependency property with a default:
 * black brushes, no path, vertical orientation and square corners. The code here only stores these
 * values. Button_Click forwards the inner click to Click, which DefaultEvent marks as the event a
 * designer wires up by default.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SuperControls.Style
{
    /// <summary>
    /// RoundPathButton.xaml 的交互逻辑
    /// </summary>
    [DefaultEvent(nameof(Click))]
    public partial class RoundPathButton : UserControl
    {
        public static readonly DependencyProperty BackgroundProperty =
                     DependencyProperty.Register("Background",
                         typeof(SolidColorBrush), typeof(RoundPathButton),
                         new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// Has the same name as the inherited Control.Background, so for code typed as
        /// RoundPathButton it hides that property. It is a separate dependency property, typed as
        /// SolidColorBrush, with a black default.
        /// </summary>
        public SolidColorBrush Background
        {
            get { return (SolidColorBrush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }


        public static readonly DependencyProperty PathProperty =
                     DependencyProperty.Register("Path",
                         typeof(Geometry), typeof(RoundPathButton),
                         new PropertyMetadata(null));

        public Geometry Path
        {
            get { return (Geometry)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public static readonly DependencyProperty OrientationProperty =
                     DependencyProperty.Register("Orientation",
                         typeof(Orientation), typeof(RoundPathButton),
                         new PropertyMetadata(Orientation.Vertical));

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// A separate brush from Background. It also defaults to black.
        /// </summary>
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register(nameof(Fill),
                   typeof(SolidColorBrush), typeof(RoundPathButton),
                   new PropertyMetadata(Brushes.Black));
        public SolidColorBrush Fill
        {
            get { return (SolidColorBrush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        public static readonly DependencyProperty CornerRadiusProperty =
                     DependencyProperty.Register("CornerRadius",
                         typeof(CornerRadius), typeof(RoundPathButton),
                         new PropertyMetadata(new CornerRadius(0)));

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Raised only from Button_Click. With no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        public event RoutedEventHandler Click;

        public RoundPathButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handler for the inner Button's Click. It forwards the event without marking it handled,
        /// so the routed event also keeps bubbling.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Handlers receive this control as sender and the inner Button's event args.
            Click?.Invoke(this, e);
        }
    }
}
