/*
 * Builds a match boxscore table whose columns follow a field order fetched for the current match.
 * The constructor starts LoadView without awaiting it. LoadView fetches the boxscore, stores its
 * field order in the shared App.boxscoreFieldsOrder, puts a CustomStandingsHeader into ListHeader,
 * and gives both repeaters a CustomStandingsCell template. The header and the cells read that
 * shared order when they are constructed, so it must be set before either is created. Both skip
 * the same two fields and use 45-wide labels with spacing 10, so each header label lines up over
 * its column.
 */
using System;
using Xamarin.Forms;
using MiveTra.Core.Helpers;
using System.Linq;
using MiveTra.Core.Views;
using System.Threading.Tasks;
using MiveTra.Core.Models;
using MiveTra.Core.Services;

namespace MiveTra
{
	public class MatchBoxscoreLayout : MiveTra.Core.Views.BaseStackLayout
	{
		
		public MatchBoxscoreLayout () 
		{
			
			// Not awaited, so the constructor returns before the boxscore arrives and the table
			// fills in later.
			LoadView();
		}
        
        public async Task LoadView(){
            var hs = new HostedDataService();
			
			// This must run before the header and templates below, because both read
			// App.boxscoreFieldsOrder when they are constructed.
			App.boxscoreFieldsOrder = (await hs.GetMatchBoxscore (App.currentMatch.matchId.ToString (),true)).fieldOrder.ToArray();
			
		    
			var header = new CustomStandingsHeader ();
            
			StackLayout listHeader = this.FindByName<StackLayout>("ListHeader");
			// Clearing first means that a second run of LoadView still leaves only one header.
			listHeader.Children.Clear();
			listHeader.Children.Add (header);
            

            // Each repeater item gets a fresh CustomStandingsCell, which reads the field order at
            // the moment it is created.
            this.FindByName<MiveTra.RepeaterView>("BoxscoreRepeater2").ItemTemplate = new DataTemplate(typeof(CustomStandingsCell));
            
            this.FindByName<MiveTra.RepeaterView>("BoxscoreRepeater3").ItemTemplate = new DataTemplate(typeof(CustomStandingsCell));
            
            
            
                       }
		public class CustomStandingsCell : ViewCell
		{
			public CustomStandingsCell (){
            // Indexed by field position v, skipped fields included, so at most 50 fields fit. A
            // 51st field would throw IndexOutOfRangeException.
            Label[] labels = new Label[50];
            var row = new StackLayout {
					BackgroundColor = Color.White,
					Padding = 0,
					Spacing = 10,
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 50
				};

		
		// Once bound, each item's RowColor replaces the white background set above.
		row.SetBinding (StackLayout.BackgroundColorProperty, "RowColor");
                
				// A null field order throws at Count().
				var fieldOrder = App.boxscoreFieldsOrder;
                var skipFields = new string[2] { "playerName", "shirtNumber" };


				// An empty field order leaves the row with no labels.
				if(fieldOrder.Count()>0)
				{
					int v=0;
					foreach (string field in fieldOrder) {
						if(!(skipFields.Contains(field))) //if it's not the static one that is handled elsewhere
						{
						
						labels[v] = new Label 
                        {
                        WidthRequest = 45,
                        HeightRequest = 50,
						FontSize = 15,
						Margin = 0,
						VerticalTextAlignment = TextAlignment.Center,
						HorizontalTextAlignment = TextAlignment.Center,
						LineBreakMode = LineBreakMode.WordWrap,
						VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Start
						};
                            
							
						switch (Device.RuntimePlatform)
						{
							case Device.iOS:
								labels[v].FontFamily = "AvenirNext-Regular ";
								break;
							case Device.Android:
								break;
						}                       
						// An empty field name still gets a blank, unbound label, so its column
						// keeps its width.
						if (!string.IsNullOrEmpty(field))
						{
                                
                            // Fields whose name contains Percent use the P1 format. For example,
                            // 0.456 shows as 45.6 followed by a percent sign.
                            if (field.Contains("Percent"))
							{
									labels[v].SetBinding(Label.TextProperty, field,stringFormat: "{0:P1}");
									
								}else{
                                labels[v].SetBinding(Label.TextProperty, field);
									
								}
								
						}
							row.Children.Add(labels[v]);
							
						}
                    // v advances for skipped fields too, leaving their slots in the array null.
                    v++;
					}
                }
                this.View = row;
			}
			
			
		}
        public class CustomStandingsHeader : ContentView
		{
			public CustomStandingsHeader ()
			{
				Label[] labels = new Label[50];
                                    
				var headerRow = new StackLayout {
					BackgroundColor = Color.Transparent,
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.Fill,
					Spacing = 10,
					Padding = 0
				};

				var fieldOrder = App.boxscoreFieldsOrder;
                // This is the same skip list the cells use, so header columns match cell columns
                // one for one.
                var skipFields = new string[2] { "playerName", "shirtNumber" };

				if(fieldOrder.Count()>0)
				{
				int v=0;
				foreach (string field in fieldOrder) {
					if(!(skipFields.Contains(field))) //if it's not the static one that is handled elsewhere
					{
							
                        // The header text is a key built from the configured sport and the field
                        // name, then passed to Translate. For example, sport S and field points
                        // give STAT_PERSONMATCH_S_points_ABBREV.
                        labels[v] = new Label 
                        {
                            Text = ("STAT_PERSONMATCH_" + DependencyService.Get<IAppConfigService>().Config.DataFeedSettings.Sport + "_" + field + "_ABBREV").Translate(),
                            WidthRequest = 45,
							FontSize = 12,
							VerticalTextAlignment = TextAlignment.Center,
							HorizontalTextAlignment = TextAlignment.Center,
							LineBreakMode = LineBreakMode.WordWrap,
							BackgroundColor = (Color)Application.Current.Resources["TableHeaderBackground"],
							TextColor = (Color)Application.Current.Resources["TableHeaderText"],
							Style = (Style)Application.Current.Resources["HeadingText"]
						};
                        switch (Device.RuntimePlatform)
						{
							case Device.iOS:
								break;
							case Device.Android:
								break;
						}
						                        
						
							headerRow.Children.Add(labels[v]);
							
						}
					v++;
                    }
                }
                this.Content = headerRow;
			}
		}
	}
}
