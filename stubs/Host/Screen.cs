// Plain stand-in for the screen and touch: prints the page on top as text and carries out the
// commands a person's taps would be.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace MiveTra.Host
{
    /// <summary>
    /// Draws the top page as text and turns typed commands into the actions that touches would
    /// cause. Rendering and element lookup both start from Top, which descends from the top modal
    /// or main page through selected tabs and navigation stacks, and both skip hidden views.
    /// Templated rows are built afresh from their templates each time they are drawn or tapped, so
    /// a tap reaches a new view bound to the same item, not the one that was printed. Unknown
    /// commands and missing targets throw InvalidOperationException for the caller to report.
    /// </summary>
    public class Screen
    {
        readonly Application app;

        public Screen(Application app) { this.app = app; }

        /// <summary>
        /// The modal stack's top, else the main page.
        /// </summary>
        public Page Root => app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;

        /// <summary>
        /// The page a person sees: through tabs to the selected one and through navigation to its top.
        /// </summary>
        public Page Top
        {
            get
            {
                var page = Root;
                while (true)
                {
                    if (page is TabbedPage tabs && tabs.CurrentPage != null) page = tabs.CurrentPage;
                    else if (page is NavigationPage nav && nav.CurrentPage != null) page = nav.CurrentPage;
                    else return page;
                }
            }
        }

        public string Render()
        {
            var sb = new StringBuilder();
            if (Root is TabbedPage tabs)
                sb.AppendLine("tabs: " + string.Join(" | ", tabs.Children.Select(c => c == tabs.CurrentPage ? "[" + c.Title + "]" : c.Title)));
            var top = Top;
            sb.AppendLine("== " + (string.IsNullOrEmpty(top.Title) ? top.GetType().Name : top.Title) + " ==");
            if (top is ContentPage content && content.Content != null)
                foreach (var line in Lines(content.Content))
                    sb.AppendLine(line);
            return sb.ToString();
        }

        static bool Shown(Element e) => !(e is VisualElement v) || v.IsVisible;

        /// <summary>
        /// One line per vertical child; the children of a horizontal layout or a grid row share a line.
        /// </summary>
        IEnumerable<string> Lines(Element e)
        {
            if (!Shown(e)) yield break;
            switch (e)
            {
                case Label label:
                    var text = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrWhiteSpace(text) && label.TextColor != Color.Transparent) yield return Bold(text, label.FontAttributes);
                    yield break;
                case Button button:
                    yield return "[" + Bold(button.Text, button.FontAttributes) + "]";
                    yield break;
                case Entry entry:
                    yield return "<" + Name(entry) + ": " + entry.Text + ">";
                    yield break;
                case Picker picker:
                    var items = picker.ItemsSource?.Cast<object>().ToList() ?? picker.Items.Cast<object>().ToList();
                    var chosen = picker.SelectedIndex >= 0 && picker.SelectedIndex < items.Count ? items[picker.SelectedIndex] : null;
                    yield return "<" + Name(picker) + ": " + chosen + " v> (" + items.Count + ")";
                    yield break;
                case Image image:
                    var source = image.Source is FileImageSource f ? f.File : image.Source is UriImageSource u ? u.Uri?.ToString() : null;
                    if (!string.IsNullOrEmpty(source)) yield return "(image " + source + ")";
                    yield break;
                case ListView list:
                    foreach (var line in ListLines(list)) yield return line;
                    yield break;
                case Xamarin.Forms.CarouselView carousel:
                    var position = carousel.Position;
                    var i = 0;
                    foreach (var item in carousel.ItemsSource ?? new object[0])
                    {
                        var view = Make(carousel.ItemTemplate, item, carousel);
                        var itemLines = view == null ? new List<string> { item.ToString() } : Lines(view).ToList();
                        if (i == position)
                            foreach (var line in itemLines) yield return "> " + line;
                        else if (itemLines.Count > 0)
                            yield return "  " + itemLines[0] + " ...";
                        i++;
                    }
                    yield break;
                case StackLayout stack when stack.Orientation == StackOrientation.Horizontal:
                    foreach (var line in SideBySide(stack.Children.Select(c => Lines(c).ToList()).Where(c => c.Count > 0).ToList())) yield return line;
                    yield break;
                case Grid grid:
                    foreach (var group in grid.Children.GroupBy(Grid.GetRow).OrderBy(g => g.Key))
                    {
                        var cells = string.Join("  ", group.OrderBy(Grid.GetColumn).SelectMany(Lines));
                        if (cells.Length > 0) yield return cells;
                    }
                    yield break;
                case Layout<View> layout:
                    foreach (var child in layout.Children)
                        foreach (var line in Lines(child)) yield return line;
                    yield break;
                case ContentView contentView when contentView.Content != null:
                    foreach (var line in Lines(contentView.Content)) yield return line;
                    yield break;
                case ScrollView scroll when scroll.Content != null:
                    foreach (var line in Lines(scroll.Content)) yield return line;
                    yield break;
            }
        }

        /// <summary>
        /// Columns of lines set beside each other: line i holds each column's line i.
        /// </summary>
        static IEnumerable<string> SideBySide(List<List<string>> columns)
        {
            // For example, columns ["a","bb"] and ["ccc"] give two rows and widths 2 and 3, so the
            // lines are "a   ccc" and "bb" once trailing padding is trimmed; a single row is not
            // padded. The caller drops empty columns first, so the per-column Max never meets an
            // empty list.
            var rows = columns.Count == 0 ? 0 : columns.Max(c => c.Count);
            var width = columns.Select(c => c.Max(l => l.Length)).ToList();
            for (var i = 0; i < rows; i++)
            {
                yield return string.Join("  ", columns.Select((c, k) => (i < c.Count ? c[i] : "").PadRight(rows > 1 ? width[k] : 0))).TrimEnd();
            }
        }

        static string Bold(string text, FontAttributes attributes) => attributes.HasFlag(FontAttributes.Bold) ? "*" + text + "*" : text;

        IEnumerable<string> ListLines(ListView list)
        {
            var row = 0;
            foreach (var (header, item) in Rows(list))
            {
                if (header != null)
                {
                    yield return "-- " + header + " --";
                    continue;
                }
                var cell = Make(list.ItemTemplate, item, list);
                var text = string.Join("  ", cell == null ? new[] { item.ToString() } : Lines(cell));
                yield return row + ": " + text;
                row++;
            }
        }

        /// <summary>
        /// The rows of a list in order, with a group's header before its items.
        /// </summary>
        static IEnumerable<(string header, object item)> Rows(ListView list)
        {
            foreach (var item in list.ItemsSource ?? new object[0])
            {
                if (list.IsGroupingEnabled && item is IEnumerable group && !(item is string))
                {
                    var headerBinding = list.GroupDisplayBinding as Binding;
                    var header = headerBinding != null ? item.GetType().GetProperty(headerBinding.Path)?.GetValue(item)?.ToString() : item.ToString();
                    yield return (header ?? "", null);
                    foreach (var child in group) yield return (null, child);
                }
                else
                    yield return (null, item);
            }
        }

        public static List<object> RowItems(ListView list) => Rows(list).Where(r => r.header == null).Select(r => r.item).ToList();

        /// <summary>
        /// A template's view for one item, parented to its list so relative bindings resolve.
        /// </summary>
        public static View Make(DataTemplate template, object item, Element parent)
        {
            if (template == null) return null;
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, parent);
            var content = template.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view == null) return null;
            if (content is Cell c) { c.Parent = parent; c.BindingContext = item; }
            else { view.Parent = parent; view.BindingContext = item; }
            return view;
        }

        static string Name(Element e) => e.StyleId ?? e.GetType().Name;

        public static IEnumerable<Element> Descendants(Element e)
        {
            yield return e;
            IEnumerable<Element> children = e switch
            {
                Page page when page is IPageContainer<Page> container && container.CurrentPage != null => new Element[] { container.CurrentPage },
                ContentPage cp => cp.Content == null ? new Element[0] : new Element[] { cp.Content },
                Layout<View> layout => layout.Children,
                ContentView cv => cv.Content == null ? new Element[0] : new Element[] { cv.Content },
                ScrollView sv => sv.Content == null ? new Element[0] : new Element[] { sv.Content },
                _ => new Element[0]
            };
            foreach (var child in children.Where(Shown))
                foreach (var d in Descendants(child))
                    yield return d;
        }

        static string TextOf(Element e) => e is Label l ? (l.FormattedText?.ToString() ?? l.Text) : e is Button b ? b.Text : null;

        /// <summary>
        /// Lookup falls through four tries: StyleId, then exact label or button text, then text
        /// starting with the argument ignoring case, then the type name of an element with no
        /// StyleId. For example, "Sav" matches a button reading Save when nothing has StyleId Sav.
        /// </summary>
        Element Find(string nameOrText)
        {
            var all = Descendants(Top).ToList();
            return all.FirstOrDefault(e => e.StyleId == nameOrText)
                ?? all.FirstOrDefault(e => TextOf(e) == nameOrText)
                ?? all.FirstOrDefault(e => TextOf(e)?.StartsWith(nameOrText, StringComparison.OrdinalIgnoreCase) == true)
                ?? all.FirstOrDefault(e => e.StyleId == null && e.GetType().Name == nameOrText);
        }

        /// <summary>
        /// Carries out one command line; returns false for quit.
        /// </summary>
        public bool Run(string line, Action<double> wait)
        {
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            var rest = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "show":
                    return true;
                case "wait":
                    wait(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
                    return true;
                case "back":
                    if (app.MainPage.Navigation.ModalStack.Count > 0) app.MainPage.Navigation.PopModalAsync();
                    else Top.Navigation.PopAsync();
                    return true;
                case "tab":
                    var tabs = Root as TabbedPage ?? throw new InvalidOperationException("no tabs on this page");
                    tabs.CurrentPage = tabs.Children.FirstOrDefault(c => string.Equals(c.Title, rest, StringComparison.OrdinalIgnoreCase))
                        ?? throw new InvalidOperationException("no tab " + rest);
                    return true;
                case "tap":
                    Tap(rest);
                    return true;
                case "pick":
                    var (pickerName, index) = NameAndNumber(rest);
                    ((Find(pickerName) as Picker) ?? throw new InvalidOperationException("no picker " + pickerName)).SelectedIndex = index;
                    return true;
                case "swipe":
                    var (carouselName, position) = NameAndNumber(rest);
                    ((Find(carouselName) as Xamarin.Forms.CarouselView) ?? throw new InvalidOperationException("no carousel " + carouselName)).Position = position;
                    return true;
                case "type":
                    var typed = rest.Split(' ', 2);
                    ((Find(typed[0]) as Entry) ?? throw new InvalidOperationException("no entry " + typed[0])).Text = typed.Length > 1 ? typed[1] : "";
                    return true;
                default:
                    throw new InvalidOperationException("unknown command " + parts[0]);
            }
        }

        static (string, int) NameAndNumber(string rest)
        {
            var at = rest.LastIndexOf(' ');
            if (at > 0 && int.TryParse(rest.Substring(at + 1), out var number)) return (rest.Substring(0, at), number);
            return (rest, -1);
        }

        /// <summary>
        /// A trailing number counts as a row only when the text before it finds an element.
        /// Otherwise the whole text is looked up again with no row.
        /// </summary>
        void Tap(string rest)
        {
            var (name, row) = NameAndNumber(rest);
            var target = row >= 0 ? Find(name) : null;
            if (target == null) { target = Find(rest); row = -1; }
            if (target == null) throw new InvalidOperationException("nothing named or showing " + rest);

            if (target is ListView list)
            {
                var items = RowItems(list);
                if (row < 0 || row >= items.Count) throw new InvalidOperationException("no row " + row + " in " + name);
                var cellView = Make(list.ItemTemplate, items[row], list);
                if (cellView != null && TapGesture(cellView)) return;
                list.NotifyRowTapped(row, null);
                return;
            }
            if (row >= 0 && target is Layout<View> repeater)
            {
                if (row >= repeater.Children.Count) throw new InvalidOperationException("no row " + row + " in " + name);
                target = repeater.Children[row];
            }
            if (target is Button button) { ((IButtonController)button).SendClicked(); return; }
            for (var e = target; e != null; e = e.Parent)
            {
                var gesture = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (gesture != null) { gesture.SendTapped((View)e); return; }
            }
            throw new InvalidOperationException(rest + " does not answer a tap");
        }

        /// <summary>
        /// Fires the first tap gesture of the view or of its first descendant that has one.
        /// </summary>
        static bool TapGesture(View view)
        {
            foreach (var v in Descendants(view).OfType<View>())
            {
                var gesture = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (gesture != null)
                {
                    gesture.SendTapped(v);
                    return true;
                }
            }
            return false;
        }
    }
}
