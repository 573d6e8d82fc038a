// Stands in for the phone's screen and touch input: the visible page is printed as text, each
// element the user can tap, type into or toggle gets a number, and commands act on those numbers
// the way a renderer hands a touch on to Xamarin.Forms.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;

namespace SmartClient.Host
{
    /// <summary>
    /// The text screen: Render prints the visible page (or the open dialog), Execute runs one
    /// command on what the last Render showed. Commands: tap N, type N text, toggle N, back,
    /// wait SECONDS; N is the number shown or (part of) the element's text (one word for type).
    /// While a dialog is open: its choice by text or number ("tap N": by number), or back.
    /// </summary>
    public class TextScreen
    {
        private const string indent = "    ";

        private List<Target> targets = new List<Target>();

        /// <summary>
        /// Returns the visible page as text (on the UI thread), numbering what can be used. A
        /// following Execute refers to these numbers.
        /// </summary>
        public string Render()
        {
            return HostPlatform.Ui.Invoke(() => render());
        }

        /// <summary>
        /// Runs one command line, waits until the app is idle and returns what the user sees then:
        /// the command's message, the platform's lines (progress, notifications) and the screen.
        /// </summary>
        public string Send(string commandLine)
        {
            var sb = new StringBuilder();
            var message = Execute(commandLine);
            if (message != null)
            {
                sb.AppendLine(message);
            }
            HostPlatform.WaitIdle();
            foreach (var line in HostOutput.TakeAll())
            {
                sb.AppendLine(line);
            }
            sb.Append(Render());
            return sb.ToString();
        }

        /// <summary>
        /// Runs one command line and returns a message for the user, or null. It does not wait for
        /// the app to become idle (see HostPlatform.WaitIdle). N given as a text names the first
        /// numbered element showing it (e.g. "tap Show kiln alarms").
        /// </summary>
        public string Execute(string commandLine)
        {
            var line = (commandLine ?? string.Empty).Trim();
            if (line.Length == 0)
            {
                return null;
            }

            var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts[0].ToLowerInvariant();
            if (verb == "wait")
            {
                double seconds;
                if (parts.Length < 2 || !double.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                {
                    return "Usage: wait SECONDS";
                }
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
                return null;
            }

            try
            {
                return HostPlatform.Ui.Invoke(() => execute(line, verb, parts));
            }
            catch (InvalidOperationException ex) when (ex.InnerException != null)
            {
                return "Failed: " + ex.InnerException;
            }
        }

        #region commands

        private string execute(string line, string verb, string[] parts)
        {
            var dialog = HostPlatform.Dialogs.Top;
            if (dialog != null)
            {
                return answer(dialog, line, verb, parts);
            }

            if (verb == "back")
            {
                return HostPlatform.SendBackButtonPressed() ? null : "Nothing handled the back button (a phone would leave the app).";
            }

            if (parts.Length < 2)
            {
                return "Unknown command: " + line + " (tap N, type N text, toggle N, back, wait N, quit)";
            }
            var argument = verb == "type" ? parts[1] : line.Substring(line.IndexOf(' ') + 1).Trim();
            Predicate<Target> canDo = t => verb == "type" ? t.Type != null : verb == "toggle" ? t.Toggle != null : t.Tap != null;
            var number = findTarget(argument, canDo);
            if (number < 1)
            {
                return "Nothing numbered is " + argument + ".";
            }

            var target = targets[number - 1];
            switch (verb)
            {
                case "tap":
                    if (target.Tap == null)
                    {
                        return number + " cannot be tapped.";
                    }
                    target.Tap();
                    return null;
                case "type":
                    if (target.Type == null)
                    {
                        return number + " cannot be typed into.";
                    }
                    target.Type(parts.Length > 2 ? parts[2] : string.Empty);
                    return null;
                case "toggle":
                    if (target.Toggle == null)
                    {
                        return number + " cannot be toggled.";
                    }
                    target.Toggle();
                    return null;
                default:
                    return "Unknown command: " + line;
            }
        }

        /// <summary>
        /// The number of the target, given as its number or as (part of) its text; 0 if none.
        /// </summary>
        private int findTarget(string argument, Predicate<Target> canDo)
        {
            int number;
            if (int.TryParse(argument, out number))
            {
                return number >= 1 && number <= targets.Count ? number : 0;
            }
            var index = targets.FindIndex(t => canDo(t) && string.Equals(t.Text, argument, StringComparison.CurrentCultureIgnoreCase));
            if (index < 0)
            {
                index = targets.FindIndex(t => canDo(t) && t.Text != null && t.Text.IndexOf(argument, StringComparison.CurrentCultureIgnoreCase) >= 0);
            }
            return index + 1;
        }

        /// <summary>
        /// "tap N" picks the N-th choice; a choice typed as it is shown picks that one (so "15"
        /// picks the choice "15"), else a number picks by position, else the first choice that
        /// starts with the text.
        /// </summary>
        private static string answer(HostDialog dialog, string line, string verb, string[] parts)
        {
            if (verb == "back")
            {
                dialog.Answer(dialog.CancelIndex);
                return null;
            }

            var byPosition = verb == "tap" && parts.Length > 1;
            var choiceText = byPosition ? line.Substring(line.IndexOf(' ') + 1).Trim() : line;
            var index = byPosition ? -1 : dialog.Choices.FindIndex(c => string.Equals(c, choiceText, StringComparison.CurrentCultureIgnoreCase));
            int number;
            if (index < 0 && int.TryParse(choiceText, out number) && number >= 1 && number <= dialog.Choices.Count)
            {
                index = number - 1;
            }
            if (index < 0)
            {
                index = dialog.Choices.FindIndex(c => c != null && c.StartsWith(choiceText, StringComparison.CurrentCultureIgnoreCase));
            }
            if (index < 0)
            {
                return "No such choice: " + choiceText;
            }
            dialog.Answer(index);
            return null;
        }

        #endregion

        #region rendering

        private string render()
        {
            targets = new List<Target>();
            var sb = new StringBuilder();
            var page = HostPlatform.GetVisiblePage();
            if (page == null)
            {
                sb.AppendLine("(no page)");
                return sb.ToString();
            }

            sb.AppendLine("== " + page.Title + " ==");
            var dialog = HostPlatform.Dialogs.Top;
            if (dialog != null)
            {
                renderDialog(sb, dialog);
                return sb.ToString();
            }

            var toolbar = new List<string>();
            foreach (var item in page.ToolbarItems)
            {
                var controller = (IMenuItemController)item;
                toolbar.Add(number(controller.IsEnabled ? new Target { Tap = controller.Activate } : null, item.Text) + item.Text);
            }
            if (toolbar.Count > 0)
            {
                sb.AppendLine("Toolbar: " + string.Join("  ", toolbar));
            }

            var lines = new List<string>();
            foreach (var child in page.LogicalChildren)
            {
                lines.AddRange(renderElement(child));
            }
            foreach (var l in lines)
            {
                sb.AppendLine(l);
            }
            return sb.ToString();
        }

        private void renderDialog(StringBuilder sb, HostDialog dialog)
        {
            sb.AppendLine("+-- " + (dialog.IsActionSheet ? "Choose: " : "Alert: ") + dialog.Title);
            if (!string.IsNullOrEmpty(dialog.Message))
            {
                foreach (var l in dialog.Message.TrimEnd().Split('\n'))
                {
                    sb.AppendLine("|   " + l.TrimEnd('\r'));
                }
            }
            for (var i = 0; i < dialog.Choices.Count; i++)
            {
                sb.AppendLine("| [" + (i + 1) + "] " + dialog.Choices[i] + (i == dialog.CancelIndex ? "  (back)" : string.Empty));
            }
            sb.AppendLine("+--");
        }

        private List<string> renderElement(Element element)
        {
            var visualElement = element as VisualElement;
            if (visualElement != null && !visualElement.IsVisible)
            {
                return new List<string>();
            }

            var view = element as View;
            var tapGestures = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            var tapTarget = (Target)null;
            if (tapGestures.Count > 0)
            {
                tapTarget = view.IsEnabled ? new Target { Tap = () => tapGestures.ForEach(g => g.SendTapped(view)) } : null;
                // The number comes before the numbers inside the tappable element.
                var prefix = number(tapTarget);
                var text = string.Join(" ", renderContent(element).Select(l => l.Trim()));
                if (tapTarget != null)
                {
                    tapTarget.Text = withoutNumbers(text);
                }
                return new List<string> { prefix + text };
            }
            return renderContent(element);
        }

        private List<string> renderContent(Element element)
        {
            var lines = new List<string>();
            if (element is Label label)
            {
                var text = getLabelText(label);
                if (!string.IsNullOrWhiteSpace(text))
                {
                    lines.AddRange(text.TrimEnd().Split('\n').Select(l => l.TrimEnd('\r')));
                }
            }
            else if (element is Entry entry)
            {
                var shown = entry.IsPassword ? new string('*', (entry.Text ?? string.Empty).Length) : entry.Text;
                var enabled = entry.IsEnabled && !entry.IsReadOnly;
                lines.Add(number(enabled ? new Target { Type = text => { entry.Text = text; entry.SendCompleted(); } } : null, entry.Placeholder)
                          + "[entry: " + (string.IsNullOrEmpty(shown) ? "<" + entry.Placeholder + ">" : shown) + "]" + disabled(enabled));
            }
            else if (element is Editor editor)
            {
                var enabled = editor.IsEnabled && !editor.IsReadOnly;
                lines.Add(number(enabled ? new Target { Type = text => { editor.Text = text; editor.SendCompleted(); } } : null, editor.Placeholder)
                          + "[editor: " + (string.IsNullOrEmpty(editor.Text) ? "<" + editor.Placeholder + ">" : editor.Text.Replace("\r", string.Empty).Replace("\n", "\\n")) + "]" + disabled(enabled));
            }
            else if (element is Button button)
            {
                lines.Add(number(button.IsEnabled ? new Target { Tap = ((IButtonController)button).SendClicked } : null, button.Text)
                          + "[button: " + button.Text + "]" + disabled(button.IsEnabled));
            }
            else if (element is Switch switchControl)
            {
                Action toggle = () => switchControl.IsToggled = !switchControl.IsToggled;
                lines.Add(number(switchControl.IsEnabled ? new Target { Toggle = toggle, Tap = toggle } : null)
                          + "[switch: " + (switchControl.IsToggled ? "on" : "off") + "]" + disabled(switchControl.IsEnabled));
            }
            else if (element is Image image)
            {
                var description = describeImage(image.Source);
                if (description != null)
                {
                    lines.Add("[image: " + description + "]");
                }
            }
            else if (element is ListView listView)
            {
                lines.AddRange(renderListView(listView));
            }
            else if (element is TableView tableView)
            {
                lines.AddRange(renderTableView(tableView));
            }
            else if (element is Grid grid)
            {
                var rows = grid.Children.GroupBy(Grid.GetRow).OrderBy(g => g.Key);
                foreach (var row in rows)
                {
                    lines.AddRange(renderRow(row.OrderBy(Grid.GetColumn), " | "));
                }
            }
            else if (element is StackLayout stackLayout && stackLayout.Orientation == StackOrientation.Horizontal)
            {
                lines.AddRange(renderRow(stackLayout.Children, "  "));
            }
            else if (element is Layout || element is ContentView)
            {
                lines.AddRange(renderChildren(element.LogicalChildren).SelectMany(part => part));
            }
            else if (element is ActivityIndicator || element is BoxView)
            {
            }
            else if (element is OxyPlot.Xamarin.Forms.PlotView plotView && plotView.Model != null)
            {
                lines.AddRange(renderPlot(plotView.Model));
            }
            else
            {
                lines.Add("[" + element.GetType().Name + "]");
            }
            return lines;
        }

        private List<string> renderListView(ListView listView)
        {
            var lines = new List<string>();
            if (listView.HeaderElement != null)
            {
                lines.AddRange(renderElement(listView.HeaderElement));
            }

            var items = (ITemplatedItemsList<Cell>)listView.TemplatedItems;
            if (listView.IsGroupingEnabled)
            {
                for (var g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    if (group.HeaderContent != null)
                    {
                        lines.Add("-- " + string.Join(" ", renderCell(group.HeaderContent, null).Select(l => l.Trim())) + " --");
                    }
                    for (var i = 0; i < group.Count; i++)
                    {
                        var groupIndex = g;
                        var index = i;
                        lines.AddRange(renderCell(group[i], () => tapRow(listView, groupIndex, index)));
                    }
                }
            }
            else
            {
                for (var i = 0; i < items.Count; i++)
                {
                    var index = i;
                    lines.AddRange(renderCell(items[i], () => tapRow(listView, 0, index)));
                }
            }

            if (listView.FooterElement != null)
            {
                lines.AddRange(renderElement(listView.FooterElement));
            }
            return lines;
        }

        /// <summary>
        /// Taps the row at the place it was printed, looked up in the list as it is now: a refresh
        /// (the cyclic one, an alarm poll) may have replaced the rows since the print.
        /// </summary>
        private static void tapRow(ListView listView, int groupIndex, int index)
        {
            var items = (ITemplatedItemsList<Cell>)listView.TemplatedItems;
            var rows = !listView.IsGroupingEnabled ? items : groupIndex < items.Count ? items.GetGroup(groupIndex) : null;
            if (rows == null || index >= rows.Count)
            {
                HostOutput.Write("That row is no longer in the list.");
                return;
            }
            listView.NotifyRowTapped(groupIndex, index, rows[index]);
        }

        private List<string> renderTableView(TableView tableView)
        {
            var lines = new List<string>();
            var model = ((ITableViewController)tableView).Model;
            for (var s = 0; s < tableView.Root.Count; s++)
            {
                var section = tableView.Root[s];
                if (!string.IsNullOrEmpty(section.Title))
                {
                    lines.Add("-- " + section.Title + " --");
                }
                for (var r = 0; r < section.Count; r++)
                {
                    var sectionIndex = s;
                    var rowIndex = r;
                    lines.AddRange(renderCell(section[r], () => model.RowSelected(sectionIndex, rowIndex)));
                }
            }
            return lines;
        }

        /// <summary>
        /// A row of a list or table: its number (when it is enabled) on its first line, then the
        /// cell's content.
        /// </summary>
        private List<string> renderCell(Cell cell, Action tap)
        {
            var rowTarget = tap != null && cell.IsEnabled ? new Target { Tap = tap } : null;
            var prefix = number(rowTarget);
            var content = new List<string>();
            if (cell is TextCell textCell)
            {
                content.Add(textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? string.Empty : "  " + textCell.Detail));
            }
            else if (cell is SwitchCell switchCell)
            {
                Action toggle = () => switchCell.On = !switchCell.On;
                content.Add(switchCell.Text + "  " + number(cell.IsEnabled ? new Target { Toggle = toggle } : null, switchCell.Text) + "[switch: " + (switchCell.On ? "on" : "off") + "]");
            }
            else if (cell is EntryCell entryCell)
            {
                content.Add(entryCell.Label + "  " + number(cell.IsEnabled ? new Target { Type = text => { entryCell.Text = text; entryCell.SendCompleted(); } } : null, entryCell.Label)
                            + "[entry: " + (string.IsNullOrEmpty(entryCell.Text) ? "<" + entryCell.Placeholder + ">" : entryCell.Text) + "]");
            }
            else if (cell is ViewCell viewCell && viewCell.View != null)
            {
                content.AddRange(renderElement(viewCell.View));
            }

            if (content.Count == 0)
            {
                return rowTarget == null ? content : new List<string> { prefix.TrimEnd() };
            }
            if (rowTarget != null)
            {
                rowTarget.Text = withoutNumbers(string.Join(" ", content.Select(l => l.Trim())));
            }
            var lines = new List<string> { prefix + content[0].Trim() };
            lines.AddRange(content.Skip(1).Select(l => indent + l.Trim()));
            return lines;
        }

        private static List<string> renderPlot(OxyPlot.PlotModel plotModel)
        {
            var lines = new List<string> { "[chart: " + plotModel.Title + "]" };
            foreach (var series in plotModel.Series)
            {
                var points = (series as OxyPlot.Series.DataPointSeries)?.Points;
                var last = points != null && points.Count > 0 ? ", last " + points[points.Count - 1].Y : string.Empty;
                lines.Add(indent + series.Title + " (" + (points?.Count ?? 0) + " points" + last + ")");
            }
            return lines;
        }

        /// <summary>
        /// Renders elements side by side.
        /// </summary>
        private List<string> renderRow(IEnumerable<Element> elements, string separator)
        {
            return join(renderChildren(elements), separator);
        }

        /// <summary>
        /// Renders elements one by one. A numbered element without a text of its own (e.g. a
        /// switch or an entry) is named by the last plain text before it (e.g. its caption).
        /// </summary>
        private List<List<string>> renderChildren(IEnumerable<Element> elements)
        {
            var parts = new List<List<string>>();
            var previousText = (string)null;
            foreach (var element in elements)
            {
                var first = targets.Count;
                var part = renderElement(element);
                for (var i = first; i < targets.Count; i++)
                {
                    targets[i].Text = targets[i].Text ?? previousText;
                }
                if (part.Count > 0 && targets.Count == first)
                {
                    previousText = string.Join(" ", part.Select(l => l.Trim()));
                }
                parts.Add(part);
            }
            return parts;
        }

        private static string withoutNumbers(string text)
        {
            return Regex.Replace(text, @"\[\d+\] ", string.Empty);
        }

        /// <summary>
        /// Puts parts side by side on one line when each is at most one line; else one under the
        /// other.
        /// </summary>
        private static List<string> join(IEnumerable<List<string>> parts, string separator)
        {
            var nonEmpty = parts.Where(p => p.Count > 0).ToList();
            if (nonEmpty.All(p => p.Count == 1))
            {
                return nonEmpty.Count == 0 ? new List<string>() : new List<string> { string.Join(separator, nonEmpty.Select(p => p[0].Trim())) };
            }
            return nonEmpty.SelectMany(p => p).ToList();
        }

        /// <summary>
        /// What an image shows, as far as text can tell: the file name of an embedded image
        /// resource, else the size of its content (the app's images are all streams).
        /// </summary>
        private static string describeImage(ImageSource source)
        {
            if (source == null || source.IsEmpty)
            {
                return null;
            }

            var description = (string)null;
            if (source is StreamImageSource streamSource)
            {
                var resourceName = getResourceName(streamSource.Stream, 0);
                if (resourceName != null)
                {
                    var parts = resourceName.Split('.');
                    description = parts[parts.Length - 2];
                }
                else
                {
                    using (var stream = streamSource.Stream(CancellationToken.None).Result)
                    using (var memoryStream = new MemoryStream())
                    {
                        stream?.CopyTo(memoryStream);
                        description = memoryStream.Length == 0 ? null : memoryStream.Length + " bytes";
                    }
                }
            }
            return description;
        }

        /// <summary>
        /// The name of the image resource that ImageSource.FromResource captured in the stream's
        /// delegate (a renderer would open that resource), or null.
        /// </summary>
        private static string getResourceName(Delegate getStream, int depth)
        {
            if (getStream?.Target == null || depth > 2)
            {
                return null;
            }
            foreach (var field in getStream.Target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var value = field.GetValue(getStream.Target);
                var name = value as string;
                if (name != null && (name.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase)))
                {
                    return name;
                }
                name = getResourceName(value as Delegate, depth + 1);
                if (name != null)
                {
                    return name;
                }
            }
            return null;
        }

        private static string getLabelText(Label label)
        {
            if (label.FormattedText != null)
            {
                return string.Concat(label.FormattedText.Spans.Select(s => s.Text));
            }
            return label.Text;
        }

        private static string disabled(bool isEnabled)
        {
            return isEnabled ? string.Empty : " (disabled)";
        }

        /// <summary>
        /// Numbers the target and returns "[N] " (or nothing when there is no target). The text
        /// lets a command name the target instead of its number.
        /// </summary>
        private string number(Target target, string text = null)
        {
            if (target == null)
            {
                return string.Empty;
            }
            target.Text = target.Text ?? (string.IsNullOrEmpty(text) ? null : text);
            targets.Add(target);
            return "[" + targets.Count + "] ";
        }

        #endregion

        private class Target
        {
            public Action Tap;
            public Action<string> Type;
            public Action Toggle;
            public string Text;
        }
    }
}
