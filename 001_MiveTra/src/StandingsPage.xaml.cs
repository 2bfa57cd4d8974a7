/*
 * Code-behind for the standings table, whose extra columns come from the server's fieldOrder
 * rather than from XAML. LoadColumns fetches the standings and rebuilds the header labels in
 * ColumnsStack after its first two children. It then installs a ListView row template: fixed
 * index, logo and name cells, followed by one bound label per field. SizeForField gives a field's
 * header and row labels the same width, so the columns line up. Columns are built after LoadView
 * and again each time CompChangedMessage is received.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Xamarin.Forms.Xaml;
using System.Linq;
using Plugin.Connectivity;
using MiveTra.Core.Views;
using MiveTra.Core.Helpers;
using MiveTra.Core.Messages;

namespace MiveTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class StandingsPage : BasePage
    {
        StandingsViewModel viewModel;
        
        /// <summary>
        /// Width used for any field that has no entry in _sizeForStandingFields.
        /// </summary>
        const int DEFAULT_SIZE_FOR_STANDING_FIELD = 20;
        /// <summary>
        /// Wider widths for the last-five form fields, shared by header and row labels through
        /// SizeForField.
        /// </summary>
        static Dictionary<string, int> _sizeForStandingFields = new Dictionary<string, int>() {
            { "last5", 60 }, { "last5Home", 60 }, { "last5Away", 60 },
        };
        
        public StandingsPage() : base(true)
        {
            BindingContext = viewModel = new StandingsViewModel(Navigation);
            

            // The subscription accepts any BaseViewModel sender, so a competition change sent from
            // either the standings or the teams view model rebuilds the columns.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingCenterMessages.CompChangedMessage, (obj) =>
          {
              LoadColumns();
          });
        }
        protected override void LoadView()
        {
            base.LoadView();

            var listView = this.FindByName<ListView>("ListView");

            // Tapping a row opens that team through the view model. Clearing SelectedItem
            // afterwards drops the highlight so the same row can be tapped again.
            listView.ItemTapped += (sender, e) =>
            {
                var standing = e.Item as Standing;
                (BindingContext as StandingsViewModel).OpenTeamCommand.Execute(standing);
                listView.SelectedItem = null;
            };

            // Columns are first built here, once base.LoadView has run and the named views can be
            // found.
            LoadColumns();

        }

        /// <summary>
        /// Fetches the standings separately, only to read fieldOrder. It does nothing if there is
        /// no ColumnsStack, as before the lazy layout has loaded.
        /// </summary>
        private async void LoadColumns()
        {
            
            // Content is checked first so FindByName is not run against a page whose layout has
            // not loaded.
            var columnsStack = Content == null ? null : this.FindByName<StackLayout>("ColumnsStack");
            if (columnsStack == null) return;
            var ds = new HostedDataService();

            var sdata = await ds.GetStandings(true);

            var columns = sdata.fieldOrder.ToArray();
            // remove all columns
            while (columnsStack.Children.Count > 2)
            {
                columnsStack.Children.RemoveAt(2);
            }

            // With no fields, the old headers are still removed, but the existing ItemTemplate is
            // left as it was.
            if (columns?.Length > 0)
            {
                foreach (var f in columns)
                {
                    // Header text is a translation key built from the field name; for example,
                    // field last5 looks up STANDINGS_last5_ABBREV.
                    var columnLabel = new Label() {  Text= $"STANDINGS_{f}_ABBREV".Translate() };
                    columnLabel.WidthRequest = SizeForField(f);
                    columnLabel.FontSize = 12;
                    columnLabel.VerticalTextAlignment = TextAlignment.Center;
                    columnLabel.HorizontalTextAlignment = TextAlignment.Center;
                    columnLabel.LineBreakMode = LineBreakMode.TailTruncation;
                    // These resource lookups throw if TableHeaderText or HeadingText is missing
                    // from the application resources.
                    columnLabel.TextColor = (Color)Application.Current.Resources["TableHeaderText"];
                    columnLabel.Style = (Style)Application.Current.Resources["HeadingText"];

                    columnsStack.Children.Add(columnLabel);
                }

                var listView = this.FindByName<ListView>("ListView");
                // The template closure captures this call's columns array, so every row it builds
                // has the same fields, in the same order, as the headers added above.
                var template = new DataTemplate(() =>
                {
                    // Each row is a fixed 30-unit-high horizontal stack whose first three cells
                    // (index, logo, name) do not depend on fieldOrder.
                    var ListViewCell = new StackLayout { Spacing = 4, Padding = new Thickness(5, 0, 5, 0),};
                    ListViewCell.Orientation = StackOrientation.Horizontal;
                    ListViewCell.HeightRequest = 30;

                    // index
                    var indexLabel = new Label()
                    {
                        WidthRequest = 19,
                        FontSize = 12,
                        StyleClass = new List<string>
                        {
                            (Device.RuntimePlatform == Device.Android ? "teamTextDroid" : "teamTextiOS")
                        }
                    };
                    // index is the 1-based position that the view model assigns before filling the
                    // list.
                    indexLabel.SetBinding(Label.TextProperty, new Binding("index"));
                    indexLabel.HorizontalOptions = LayoutOptions.Start;
                    indexLabel.VerticalTextAlignment = TextAlignment.Center;
                    indexLabel.HorizontalTextAlignment = TextAlignment.Center;

                    // logo
                    var logo = new FFImageLoading.Forms.CachedImage();
                    logo.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, new Binding("images.logo.T1.url"));
                    logo.WidthRequest = 25;
                    logo.HeightRequest = 25;
                    logo.DownsampleToViewSize = true;
                    logo.HorizontalOptions = LayoutOptions.Start;

                    var nameLabel = new Label()
                    {
                        FontSize = 12,
                        StyleClass = new List<string>
                        {
                            (Device.RuntimePlatform == Device.Android ? "teamTextDroid" : "teamTextiOS")
                        }
                    };
                    nameLabel.SetBinding(Label.TextProperty, new Binding("teamNameInternational"));
                    nameLabel.VerticalTextAlignment = TextAlignment.Center;
                    nameLabel.WidthRequest = 132;
                    nameLabel.LineBreakMode = LineBreakMode.TailTruncation;

                    ListViewCell.Children.Add(indexLabel);
                    ListViewCell.Children.Add(logo);
                    ListViewCell.Children.Add(nameLabel);

                    // One label per field, in fieldOrder and at its header's width, so each cell
                    // sits under its column.
                    foreach (var f in columns)
                    {
                        var columnLabel = new Label();
                        columnLabel.WidthRequest = SizeForField(f);
                        columnLabel.FontSize = 12;
                        columnLabel.VerticalTextAlignment = TextAlignment.Center;
                        columnLabel.HorizontalTextAlignment = TextAlignment.Center;
                        if (Device.RuntimePlatform == Device.iOS) {
                            columnLabel.FontFamily = "AvenirNext-Regular";
                        }

                        columnLabel.StyleClass = new List<string>
                        {
                            (Device.RuntimePlatform == Device.Android ? "teamTextDroid" : "teamTextiOS")
                        };

                        // The binding path is the raw field name, so each fieldOrder entry must
                        // name a property of the row item; an unknown name leaves the cell blank.
                        columnLabel.SetBinding(Label.TextProperty, new Binding(f));
                        ListViewCell.Children.Add(columnLabel);
                    }

                    return new ViewCell
                    {
                        View = ListViewCell
                    };
                    
                });
                // Assigning a new template makes the ListView build its cells with the new column
                // set.
                listView.ItemTemplate = template;

            }

        }

        /// <summary>
        /// Returns the mapped width or the default. For example, "last5Home" gives 60 and "points"
        /// gives 20; a null name makes TryGetValue throw.
        /// </summary>
        static int SizeForField(string fieldName)
        {
            if (_sizeForStandingFields.TryGetValue(fieldName, out var size))
            {
                return size;
            }
            return DEFAULT_SIZE_FOR_STANDING_FIELD;

        }

    }
}
