/*
 * Draws a page-number strip for a list: it derives the page count from Total and PageSize, shows
 * at most PageCount numbered labels, and slides that window of numbers so the current page stays
 * in view. renderPage rebuilds the labels from scratch and runs when Total changes or a page size
 * is picked. renderCurrentPage only relabels and recolours the existing labels, and it runs on
 * each CurrentPage set. The first, last, next, previous and typed-page handlers all go through the
 * CurrentPage setter, which clamps against the totalPage field that renderPage computes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SuperControls.Style
{
    /// <summary>
    /// Pagination.xaml 的交互逻辑
    /// </summary>
    public partial class Pagination : UserControl
    {
        public Pagination()
        {
            InitializeComponent();
            // Each ReRender raised through CustomEventHandler calls Refresh, so labels already
            // drawn take on the current PageBackground and PageHoverBackground values.
            CustomEventHandler.ReRender += (s, e) => Refresh();
        }

        public static readonly DependencyProperty PageBackgroundProperty =
            DependencyProperty.Register("PageBackground", typeof(SolidColorBrush), typeof(Pagination), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty PageHoverBackgroundProperty =
            DependencyProperty.Register("PageHoverBackground", typeof(SolidColorBrush), typeof(Pagination), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty CurrentPageBackgroundProperty =
            DependencyProperty.Register("CurrentPageBackground", typeof(SolidColorBrush), typeof(Pagination), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(SolidColorBrush), typeof(Pagination), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(SolidColorBrush), typeof(Pagination), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty BorderBrushProperty =
            DependencyProperty.Register("BorderBrush", typeof(SolidColorBrush), typeof(Pagination), new PropertyMetadata(Brushes.Black));
        /// <summary>
        /// Changing PageSize alone doesn't redraw, since only Total has a change callback;
        /// comboBox_SelectionChanged calls renderPage itself after setting it.
        /// </summary>
        public static readonly DependencyProperty PageSizeProperty =
            DependencyProperty.Register("PageSize", typeof(int), typeof(Pagination), new PropertyMetadata(20));
        /// <summary>
        /// Set on load to the position of PageSize in the list from getPageSizes; it is -1 when
        /// PageSize is missing from the default list, because only a parsed PageSizes list gets
        /// PageSize added.
        /// </summary>
        public static readonly DependencyProperty PageSizeIndexProperty =
            DependencyProperty.Register("PageSizeIndex", typeof(int), typeof(Pagination), new PropertyMetadata(20));
        /// <summary>
        /// 分页大小选项
        /// </summary>
        public static readonly DependencyProperty PageSizesProperty =
            DependencyProperty.Register("PageSizes", typeof(string), typeof(Pagination), new PropertyMetadata("[10,20,50]"));
        public static readonly DependencyProperty CurrentPageProperty =
            DependencyProperty.Register("CurrentPage", typeof(int), typeof(Pagination), new PropertyMetadata(1));
        /// <summary>
        /// Maximum number of page labels shown at once; with the default 5 and 10 pages, the strip
        /// shows five numbers that slide as the current page moves.
        /// </summary>
        public static readonly DependencyProperty PageCountProperty =
            DependencyProperty.Register("PageCount", typeof(int), typeof(Pagination), new PropertyMetadata(5));
        /// <summary>
        /// The callback runs only on an actual value change, so the default of 200 by itself never
        /// calls renderPage.
        /// </summary>
        public static readonly DependencyProperty TotalProperty =
            DependencyProperty.Register("Total", typeof(long), typeof(Pagination), new PropertyMetadata(200L, (d, e) => ((Pagination)d).renderPage()));
        public static readonly DependencyProperty ShowTotalProperty =
            DependencyProperty.Register("ShowTotal", typeof(bool), typeof(Pagination), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowComboboxProperty =
            DependencyProperty.Register("ShowCombobox", typeof(bool), typeof(Pagination), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowJumpPageProperty =
            DependencyProperty.Register("ShowJumpPage", typeof(bool), typeof(Pagination), new PropertyMetadata(true));
        /// <summary>
        /// When true, renderPage shows or hides the first, last, jump and prev/next controls by
        /// page count; when false, their visibility is left as it is.
        /// </summary>
        public static readonly DependencyProperty AutoAdjustProperty =
            DependencyProperty.Register("AutoAdjust", typeof(bool), typeof(Pagination), new PropertyMetadata(true));
        public event EventHandler PageSizeChange;
        public event EventHandler CurrentPageChange;
        public event EventHandler GoToFirst;//转到第一页
        public event EventHandler GoToLast;//转到最后一页
        public event EventHandler NextPageClick;
        public event EventHandler PrevPageClick;

        public SolidColorBrush PageBackground
        {
            get { return (SolidColorBrush)GetValue(PageBackgroundProperty); }
            set { SetValue(PageBackgroundProperty, value); }
        }
        public SolidColorBrush PageHoverBackground
        {
            get { return (SolidColorBrush)GetValue(PageHoverBackgroundProperty); }
            set { SetValue(PageHoverBackgroundProperty, value); }
        }
        public SolidColorBrush CurrentPageBackground
        {
            get { return (SolidColorBrush)GetValue(CurrentPageBackgroundProperty); }
            set { SetValue(CurrentPageBackgroundProperty, value); }
        }

        public SolidColorBrush Background
        {
            get { return (SolidColorBrush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        public SolidColorBrush Foreground
        {
            get { return (SolidColorBrush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public SolidColorBrush BorderBrush
        {
            get { return (SolidColorBrush)GetValue(BorderBrushProperty); }
            set { SetValue(BorderBrushProperty, value); }
        }
        public int PageSize
        {
            get { return (int)GetValue(PageSizeProperty); }
            set
            {
                SetValue(PageSizeProperty, value);
            }
        }
        public int PageSizeIndex
        {
            get { return (int)GetValue(PageSizeIndexProperty); }
            set
            {
                SetValue(PageSizeIndexProperty, value);
            }
        }
        public string PageSizes
        {
            get { return (string)GetValue(PageSizesProperty); }
            set { SetValue(PageSizesProperty, value); }
        }
        public int CurrentPage
        {
            get { return (int)GetValue(CurrentPageProperty); }
            set
            {
                // Clamps to 1..totalPage: with 10 pages, 0 becomes 1 and 15 becomes 10. The event
                // fires on every set, even when the value is unchanged. The clamp, the event and
                // the relabel run only through this CLR setter, not when a binding writes the
                // dependency property.
                if (value < 1) value = 1;
                else if (value > totalPage) value = totalPage;
                SetValue(CurrentPageProperty, value);
                CurrentPageChange?.Invoke(this, EventArgs.Empty);
                //通知渲染当前页号，不重新渲染
                renderCurrentPage();
            }
        }
        public int PageCount
        {
            get { return (int)GetValue(PageCountProperty); }
            set { SetValue(PageCountProperty, value); }
        }
        /// <summary>
        /// Any change of Total, from code, XAML or a binding, recomputes totalPage and rebuilds
        /// every page label.
        /// </summary>
        public long Total
        {
            get { return (long)GetValue(TotalProperty); }
            set
            {
                SetValue(TotalProperty, value);
                Console.WriteLine("Total=" + Total.ToString());
            }
        }
        public bool ShowTotal
        {
            get { return (bool)GetValue(ShowTotalProperty); }
            set { SetValue(ShowTotalProperty, value); }
        }
        public bool ShowCombobox
        {
            get { return (bool)GetValue(ShowComboboxProperty); }
            set { SetValue(ShowComboboxProperty, value); }
        }
        public bool ShowJumpPage
        {
            get { return (bool)GetValue(ShowJumpPageProperty); }
            set { SetValue(ShowJumpPageProperty, value); }
        }
        public bool AutoAdjust
        {
            get { return (bool)GetValue(AutoAdjustProperty); }
            set { SetValue(AutoAdjustProperty, value); }
        }

        /// <summary>
        /// getPageSizes returns this list itself, not a copy, so callers must not modify it.
        /// </summary>
        private List<int> DEFAULT_PAGE_SIZES = new List<int>() { 10, 20, 30, 50, 100 };
        private int VisibleMinPage = 1;     //当前显示的最小页
        private int VisibleMaxPage = 1;    //当前显示的最大页
        /// <summary>
        /// Page total computed by renderPage from Total and PageSize, never below 1; the
        /// CurrentPage setter and the navigation handlers clamp against it.
        /// </summary>
        private int totalPage = 1;
        private void pagination_Loaded(object sender, RoutedEventArgs e)
        {
            List<int> pageSizes = getPageSizes();
            // Clearing first keeps a repeated Loaded from adding the items twice.
            comboBox.Items.Clear();
            for (int i = 0; i < pageSizes.Count; i++)
            {
                // The " 条/页" suffix here must match the text that comboBox_SelectionChanged strips
                // to read the size back.
                comboBox.Items.Add(new ComboBoxItem()
                {
                    Content = string.Format("{0} 条/页", pageSizes[i])
                });
            }
            PageSizeIndex = pageSizes.IndexOf(PageSize);

        }

        /// <summary>
        /// 获取初始化的pagesizes
        /// </summary>
        /// <returns></returns>
        public List<int> getPageSizes()
        {
            // Accepts only text wrapped in square brackets; anything else, or a list with no
            // positive integers, falls back to DEFAULT_PAGE_SIZES.
            if (!string.IsNullOrEmpty(PageSizes) && PageSizes.StartsWith("[") && PageSizes.EndsWith("]"))
            {
                // Every bracket is removed, not only the outer ones, and empty entries between
                // commas are dropped.
                List<string> arr = PageSizes.Replace("]", "").Replace("[", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
                List<int> newarr = new List<int>();
                foreach(string s in arr)
                {
                    int si;
                    // A failed parse leaves 0, which the positive check below discards along with
                    // negatives and repeats.
                    int.TryParse(s, out si);
                    if (si > 0 && !newarr.Contains(si))
                        newarr.Add(si);
                }
                if (newarr.Count > 0)
                {
                    // Example: "[50, 10, x, 10]" with PageSize 20 yields 50 and 10, then adds 20
                    // and sorts to 10, 20, 50, so the current size is always offered.
                    if (!newarr.Contains(PageSize))
                        newarr.Add(PageSize);
                    newarr.Sort();
                    return newarr;
                }
            }
            return DEFAULT_PAGE_SIZES;
        }

        /// <summary>
        /// 选择分页大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection carries no added item, so return before indexing.
            if (e.AddedItems.Count == 0) return;
            string item = ((ComboBoxItem)e.AddedItems[0]).Content.ToString().Replace(" 条/页", "").Trim();
            int pageSize;
            // A parse failure gives 0 and keeps the old PageSize, but the strip is still rebuilt
            // and PageSizeChange is still raised.
            int.TryParse(item, out pageSize);
            if (pageSize > 0)
                PageSize = pageSize;
            // Rebuilding resets the visible window to start at page 1; renderCurrentPage then
            // slides it back to CurrentPage, or CurrentPage is clamped if the new size leaves
            // fewer pages.
            renderPage();
            PageSizeChange?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// 绘制分页组件
        /// </summary>
        private void renderPage()
        {
            // Keeps the division below from running with a zero or negative size.
            if (PageSize <= 0)
                PageSize = 1;
            // Example: Total 200 and PageSize 20 give 10 pages, and Total 201 gives 11; Total 0
            // gives 0, raised to 1 so there is always one page.
            totalPage = (int)Math.Ceiling((double)Total / PageSize);
            if (totalPage < 1)
                totalPage = 1;
            // With 10 pages and PageCount 5 the strip gets labels 1..5; with 3 pages it gets 1..3.
            int maxPageCount = Math.Min(totalPage, PageCount);
            VisibleMinPage = 1;
            VisibleMaxPage = totalPage < 1 ? 1 : maxPageCount;
            PageStackPanel.Children.Clear();
            for (int i = VisibleMinPage; i <= VisibleMaxPage; i++)
            {
                Label label = new Label();
                System.Windows.Style ls = (System.Windows.Style)Resources["PageLabel"];
                label.Background = PageBackground;
                label.Style = ls;
                label.Content = i.ToString();
                // Reads the label's current text rather than capturing i, because
                // renderCurrentPage rewrites label contents when the window slides.
                label.MouseLeftButtonDown += (s, e) =>
                {
                    Label l = s as Label;
                    CurrentPage = int.Parse(l.Content.ToString());
                };
                label.MouseLeave += (s, e) =>
                {
                    Label l = s as Label;
                    // The current page keeps its CurrentPageBackground on enter and leave; only
                    // the other labels switch brushes.
                    if (l.Content.ToString() != CurrentPage.ToString())
                        label.Background = PageBackground;
                };
                label.MouseEnter += (s, e) =>
                {
                    Label l = s as Label;
                    if (l.Content.ToString() != CurrentPage.ToString())
                        label.Background = PageHoverBackground;
                };

                PageStackPanel.Children.Add(label);
            }
            // Going through the setter clamps a CurrentPage left beyond the new range and raises
            // CurrentPageChange; otherwise only the window and highlight are updated, with no
            // event.
            if (CurrentPage > totalPage)
                CurrentPage = totalPage;
            else
                renderCurrentPage();
            if (AutoAdjust)
            {
                // The threshold is a fixed 5 pages, independent of PageCount; prev and next stay
                // visible whenever there are at least two pages.
                if (totalPage <= 5)
                {
                    firstBorder.Visibility = Visibility.Collapsed;
                    lastBorder.Visibility = Visibility.Collapsed;
                    jumpPage.Visibility = Visibility.Collapsed;
                    nextBorder.Visibility = totalPage == 1 ? Visibility.Collapsed : Visibility.Visible;
                    previousBorder.Visibility = nextBorder.Visibility;
                }
                else
                {
                    firstBorder.Visibility = Visibility.Visible;
                    lastBorder.Visibility = Visibility.Visible;
                    jumpPage.Visibility = Visibility.Visible;
                    nextBorder.Visibility = Visibility.Visible;
                    previousBorder.Visibility = Visibility.Visible;
                }
            }

        }

        /// <summary>
        /// 渲染当前页
        /// </summary>
        private void renderCurrentPage()
        {
            // The label count is the window width, fixed between renderPage calls; the window
            // moves only when CurrentPage leaves it, and only by the smallest shift.
            int showPageSize = PageStackPanel.Children.Count;
            if (CurrentPage > VisibleMaxPage)
            {
                // Puts CurrentPage in the last label: 5 labels showing 1..5 with CurrentPage 8
                // become 4..8.
                int s = 1;
                foreach (Label l in PageStackPanel.Children)
                {
                    l.Content = CurrentPage - showPageSize + s;
                    s++;
                }
                VisibleMaxPage = CurrentPage;
                VisibleMinPage = CurrentPage - showPageSize + 1;
            }
            else if (CurrentPage < VisibleMinPage)
            {
                // Puts CurrentPage in the first label: window 4..8 with CurrentPage 2 becomes
                // 2..6.
                int k = 0;
                foreach (Label l in PageStackPanel.Children)
                {
                    l.Content = CurrentPage + k;
                    k++;
                }
                VisibleMaxPage = CurrentPage + showPageSize - 1;
                VisibleMinPage = CurrentPage;
            }
            //设置样式
            foreach (Label l in PageStackPanel.Children)
            {
                // Compared as text because contents are strings after renderPage and ints after a
                // slide.
                if (l.Content.ToString() == CurrentPage.ToString())
                {
                    l.Background = CurrentPageBackground;
                }
                else
                    l.Background = PageBackground;
            }
        }
        private void GoToPage(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;
            int page;
            // Runs on each key press but acts only on Return; non-numeric text parses to 0 and
            // becomes page 1, and 25 with 10 pages becomes 10.
            int.TryParse(tb.Text, out page);
            if (page <= 0)
                page = 1;
            if (page > totalPage)
                page = totalPage;
            if (e.Key == Key.Return)
            {
                CurrentPage = page;
                // Writes the clamped page back so the box shows the page actually opened.
                tb.Text = CurrentPage.ToString();
            }
        }

        private void FirstPage(object sender, MouseButtonEventArgs e)
        {
            // Goes through the setter, so CurrentPageChange fires even when page 1 is already
            // current.
            CurrentPage = 1;
        }

        private void LastPage(object sender, MouseButtonEventArgs e)
        {
            CurrentPage = totalPage;
        }

        private void NextPage(object sender, MouseButtonEventArgs e)
        {
            // Returning early at the last page means no CurrentPageChange is raised, unlike
            // FirstPage and LastPage.
            if (CurrentPage + 1 > totalPage)
                return;
            CurrentPage = CurrentPage + 1;
        }

        private void PrevPage(object sender, MouseButtonEventArgs e)
        {
            // At page 1 nothing is set and no event is raised.
            if (CurrentPage - 1 < 1)
                return;
            CurrentPage = CurrentPage - 1;
        }

        public void Refresh()
        {
            // Raises a synthetic enter and then a leave on each label so the hover handlers
            // reapply brushes. Each non-current label ends on PageBackground, and the current one
            // is left unchanged. The same args object is reused, with its RoutedEvent swapped
            // between raises.
            MouseEventArgs mouseEventArgs = new MouseEventArgs(Mouse.PrimaryDevice, 0);
            foreach (Label l in PageStackPanel.Children.OfType<Label>())
            {
                mouseEventArgs.RoutedEvent = Mouse.MouseEnterEvent;
                l.RaiseEvent(mouseEventArgs);

                mouseEventArgs.RoutedEvent = Mouse.MouseLeaveEvent;
                l.RaiseEvent(mouseEventArgs);
            }
        }
    }
}
