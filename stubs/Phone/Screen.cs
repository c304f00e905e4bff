// Stand-in for the phone's screen and keys: after each step of the main loop it prints the page the
// phone would show, as text, and it takes a line of input at a time (see the README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class Screen
    {
        readonly Platform platform;
        readonly TextWriter output;
        readonly List<AlertArguments> alerts = new List<AlertArguments>();
        readonly List<Button> buttons = new List<Button>();
        readonly List<Entry> entries = new List<Entry>();
        List<Page> shown = new List<Page>();

        /// <summary>What the screen shows now.</summary>
        public string Text { get; private set; } = "";

        public Platform Platform => platform;

        public Screen(Platform platform, TextWriter output)
        {
            this.platform = platform;
            this.output = output;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => alerts.Add(alert));
            platform.Idle += Show;
        }

        /// <summary>Passes one line of input to the main loop.</summary>
        public void Send(string line) => platform.Post(() => Input(line.Trim()));

        void Input(string line)
        {
            var words = line.Split(new[] { ' ' }, 2);
            if (alerts.Count > 0)
            {
                var choices = Choices(alerts[0]);
                if (int.TryParse(line, out var pick) && pick >= 1 && pick <= choices.Count)
                {
                    var alert = alerts[0];
                    alerts.RemoveAt(0);
                    alert.SetResult(choices[pick - 1].Value);
                }
            }
            else if (int.TryParse(line, out var number) && number >= 1 && number <= buttons.Count)
                buttons[number - 1].SendClicked();
            else if (words[0].StartsWith("e") && int.TryParse(words[0].Substring(1), out var handle) && handle >= 1 && handle <= entries.Count)
            {
                entries[handle - 1].Text = words.Length > 1 ? words[1] : "";
                entries[handle - 1].SendCompleted();
            }
            else if (line == "menu" && shown.OfType<MasterDetailPage>().FirstOrDefault() is MasterDetailPage menu)
                menu.IsPresented = true;
            else if (line == "back" && !(Application.Current.MainPage?.SendBackButtonPressed() ?? false))
                platform.Quit();
        }

        static List<KeyValuePair<string, bool>> Choices(AlertArguments alert)
        {
            var choices = new List<KeyValuePair<string, bool>>();
            if (alert.Accept != null)
                choices.Add(new KeyValuePair<string, bool>(alert.Accept, true));
            if (alert.Cancel != null)
                choices.Add(new KeyValuePair<string, bool>(alert.Cancel, false));
            return choices;
        }

        void Show()
        {
            var pages = new List<Page>();
            Collect(Application.Current?.MainPage, pages);
            foreach (var page in shown.Except(pages))
                page.SendDisappearing();
            foreach (var page in pages)
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            shown = pages;

            var text = new StringBuilder();
            buttons.Clear();
            entries.Clear();
            foreach (var page in pages.OfType<ContentPage>())
            {
                text.AppendLine($"==== {page.Title} ====");
                Write(page.Content, text);
            }
            if (alerts.Count > 0)
            {
                text.AppendLine($"!!!! {alerts[0].Title} {alerts[0].Message}");
                var choices = Choices(alerts[0]);
                text.AppendLine(string.Join("  ", choices.Select((choice, i) => $"[{i + 1}] {choice.Key}")));
            }
            if (text.ToString() != Text)
            {
                Text = text.ToString();
                output.Write(Environment.NewLine + Text + "> ");
                output.Flush();
            }
        }

        static void Collect(Page page, List<Page> pages)
        {
            if (page == null)
                return;
            pages.Add(page);
            if (page is NavigationPage navigation)
                Collect(navigation.CurrentPage, pages);
            if (page is MasterDetailPage masterDetail)
            {
                if (masterDetail.IsPresented)
                    Collect(masterDetail.Master, pages);
                Collect(masterDetail.Detail, pages);
            }
        }

        void Write(Element element, StringBuilder text)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text) && !Covered(label):
                    text.AppendLine(label.Text);
                    break;
                case Entry entry:
                    entries.Add(entry);
                    var typed = entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text;
                    text.AppendLine($"<e{entries.Count}> {(string.IsNullOrEmpty(typed) ? $"({entry.Placeholder})" : typed)}");
                    break;
                case Button button:
                    buttons.Add(button);
                    // A button with no text is shown by the file name of the first Image in its
                    // parent Grid, not as a picture; with no such image, the line ends after its
                    // number.
                    text.AppendLine($"[{buttons.Count}] {(string.IsNullOrEmpty(button.Text) ? ImageBeside(button) : button.Text)}");
                    break;
                case WebView web:
                    // A WebView loads nothing here: only its Url is printed, and a source that is
                    // not a UrlWebViewSource prints an empty address.
                    text.AppendLine($"WebView {(web.Source as UrlWebViewSource)?.Url}");
                    break;
            }
            var children = element is TableView table
                ? table.Root.SelectMany(section => section).OfType<ViewCell>().Select(cell => (Element)cell.View)
                : ((IElementController)element).LogicalChildren;
            foreach (var child in children.ToList())
                Write(child, text);
        }

        /// <summary>Labels in one Grid cell lie on top of each other: the same text twice is seen once.</summary>
        static bool Covered(Label label) =>
            label.Parent is Grid grid && grid.Children.TakeWhile(view => view != label).OfType<Label>().Any(other =>
                other.Text == label.Text && Grid.GetRow(other) == Grid.GetRow(label) && Grid.GetColumn(other) == Grid.GetColumn(label));

        static string ImageBeside(Button button) =>
            ((button.Parent as Grid)?.Children.OfType<Image>().FirstOrDefault()?.Source as FileImageSource)?.File;
    }
}
