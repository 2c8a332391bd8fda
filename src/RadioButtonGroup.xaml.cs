/*
 * Collects the elements given as this control's XAML content and, once the control has loaded,
 * moves each one into the root panel at a fixed 30 by 30 size. The ContentProperty attribute sends
 * content into NewControls. The constructor creates that collection with this control as both
 * visual and logical parent. BaseControl_Loaded then detaches every element from it and adds it to
 * root.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;

namespace SuperControls.Style
{
    /// <summary>
    /// RadioButtonGroup.xaml 的交互逻辑
    /// </summary>
    [ContentProperty("NewControls")]
    public partial class RadioButtonGroup : UserControl
    {

        public static readonly DependencyProperty NewControlsProperty =
                DependencyProperty.Register("NewControls", typeof(UIElementCollection), typeof(RadioButtonGroup));

        public UIElementCollection NewControls
        {
            get { return (UIElementCollection)GetValue(NewControlsProperty); }
            set { SetValue(NewControlsProperty, value); }
        }

        public static readonly DependencyProperty OrientationProperty =
                DependencyProperty.Register("Orientation",
                        typeof(Orientation), typeof(RadioButtonGroup),
                        new PropertyMetadata(Orientation.Horizontal));
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
        public RadioButtonGroup()
        {
            InitializeComponent();
            // The collection is created here because the property has no default value. The XAML
            // content is added to it only after the constructor returns.
            NewControls = new UIElementCollection(this, this);
            this.Loaded += new RoutedEventHandler(BaseControl_Loaded);
        }
        private void BaseControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The items are copied to a list first because the loop removes them from NewControls.
            // Removing from the collection being walked would shift the indexes.
            List<UIElement> lst = NewControls.Cast<UIElement>().ToList();
            for (int i = 0; i < lst.Count; i++)
            {
                FrameworkElement fe = (FrameworkElement)lst[i];
                // Each element is removed before it is added to root because an element can have
                // only one visual parent. After the first load the collection is empty, so a later
                // Loaded event moves nothing.
                NewControls.Remove(fe);

                fe.Height = 30;
                fe.Width = 30;

                root.Children.Add(fe);
            }
        }

    }
}
