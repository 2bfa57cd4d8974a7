/*
 * Base view model that pages, like ScheduleViewModel, bind to for their busy flags, title, score
 * and clock text, and the flags that show or hide schedule filters. Every property raises a change
 * notification when set. PageTapped finds the index of the tapped page button, stores it in
 * PagePosition and then marks only that button as Current. LoadDataCommand can run only while
 * IsLoadDataCommandExecuted is false, and LoadDataCommandBehaviour sets that flag. Subclasses
 * override the behaviour and reset the flag when they need to load again.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using System.Windows.Input;
using MiveTra.Core.Helpers;
using System.Linq;

namespace MiveTra
{
	public class BaseViewModel : ObservableObject
	{
		/// <summary>
		/// IsBusy and IsNotBusy have separate backing fields and are not derived from each other,
		/// so callers must set both together to keep them opposite.
		/// </summary>
		private bool isBusy = false;
		private bool isNotBusy = true;
		private string title = string.Empty;

		private bool sameComp = true;

		public BaseViewModel()
		{
			PageButtons = new ObservableRangeCollection<PageButton>();
			// The command hands its bound parameter to PageTapped, which casts it to PageButton.
			pageCommand = new Command<Object>(PageTapped);

			UpdatePagePosition = new Command(ExecuteUpdatePagePosition);

			PageButtons.Clear();
			// The can-execute predicate keeps the command enabled only until
			// LoadDataCommandBehaviour sets IsLoadDataCommandExecuted.
			LoadDataCommand = new Command(LoadDataCommandBehaviour, (obj) => !IsLoadDataCommandExecuted);
		}

	    #region Command
	    public ICommand LoadDataCommand { get; set; }
	    /// <summary>
	    /// Setting this back to false, as ScheduleViewModel does on a competition change, allows
	    /// another load.
	    /// </summary>
	    public bool IsLoadDataCommandExecuted { get; set; }
	    #endregion

		public bool IsBusy
		{
			get { return isBusy; }
			set { SetProperty(ref isBusy, value); }
		}
		public bool IsNotBusy
		{
			get { return isNotBusy; }
			set { SetProperty(ref isNotBusy, value); }
		}
		public string Title
		{
			get { return title; }
			set { SetProperty(ref title, value); }
		}
			
		#region Configuration
		/// <summary>
		/// These flags start false; isFootball and isBasketball are exposed below as isFOOTBALL and
		/// isBASKETBALL.
		/// </summary>
		private bool hasRounds, hasDates, hasPhases, hasPools,hasMatchTypes, hasHeadToHead, showNextRound, showPreviousRound, isFootball, isBasketball;

		public bool HasRounds
		{
			get { return hasRounds; }
			set { SetProperty(ref hasRounds, value); }
		}
		public bool HasDates
		{
			get { return hasDates; }
			set { SetProperty(ref hasDates, value); }
		}
		public bool HasPhases
		{
			get { return hasPhases; }
			set { SetProperty(ref hasPhases, value); }
		}
		public bool HasPools
		{
			get { return hasPools; }
			set { SetProperty(ref hasPools, value); }
		}
		public bool HasMatchTypes
		{
			get { return hasMatchTypes; }
			set { SetProperty(ref hasMatchTypes, value); }
		}	
		public bool HasHeadToHead
		{
			get { return hasHeadToHead; }
			set { SetProperty(ref hasHeadToHead, value); }
		}
			
		public bool ShowNextRound
		{
			get { return showNextRound; }
			set { SetProperty(ref showNextRound, value); }
		}

		public bool ShowPreviousRound
		{
			get { return showPreviousRound; }
			set { SetProperty(ref showPreviousRound, value); }
		}

		public bool SameComp
		{
			get { return sameComp; }
			set { SetProperty(ref sameComp, value); }
		}

		private string period = "", clock = "", homeScoreString = "", awayScoreString = "", homeScoreSecondaryString = "", awayScoreSecondaryString = "";
		public string Period { get { return period; } set { SetProperty(ref period, value); } }
		public string Clock { get { return clock; } set { SetProperty(ref clock, value); } }
		public string HomeScoreString { get { return homeScoreString; } set { SetProperty(ref homeScoreString, value); } }
		public string AwayScoreString { get { return awayScoreString; } set { SetProperty(ref awayScoreString, value); } }
		public string HomeScoreSecondaryString { get { return homeScoreSecondaryString; } set { SetProperty(ref homeScoreSecondaryString, value); } }
		public string AwayScoreSecondaryString { get { return awayScoreSecondaryString; } set { SetProperty(ref awayScoreSecondaryString, value); } }

		/// <summary>
		/// Unlike the other flags, this one starts true.
		/// </summary>
		private bool inOt = true;
		public bool inOT { get { return inOt; } set { SetProperty(ref inOt, value); } }
		public bool isFOOTBALL { get { return isFootball; } set { SetProperty(ref isFootball, value); } }
		public bool isBASKETBALL { get { return isBasketball; } set { SetProperty(ref isBasketball, value); } }

		private int _position;
		/// <summary>
		/// The setter raises PropertyChanged by name, so the string must match the property name.
		/// </summary>
		public int Position { 
			get {
				return _position;
			} 
			set {
				_position = value;
				OnPropertyChanged("Position");
			}
		}

		private int _pageposition;
		public int PagePosition { 
			get {
				return _pageposition;
			} 
			set {
				_pageposition = value;
				OnPropertyChanged("PagePosition");
			}
		}
		/// <summary>
		/// Waits the given number of milliseconds, then returns the carousel to its first item.
		/// </summary>
		public async System.Threading.Tasks.Task DelayCarousel(int delay){
			await System.Threading.Tasks.Task.Delay(delay);
			Position = 0;
		}

		public ObservableRangeCollection<PageButton> PageButtons { get; set; }
		public Command UpdatePagePosition { get; set; }
		/// <summary>
		/// With zero or one button nothing changes. Otherwise every button is cleared and the one
		/// at PagePosition is marked, so PagePosition must be between 0 and Count - 1.
		/// </summary>
		public void ExecuteUpdatePagePosition(){
			if(PageButtons.Count > 1){
				for(int i = 0; i< PageButtons.Count; i++){
					PageButtons[i].Current = false;					
				}
				PageButtons[PagePosition].Current = true;
			}
		}
		public ICommand pageCommand;
		public ICommand PageCommand
		{
			get { return pageCommand; }
		}

		public void PageTapped(object s)
		{
			var tappedButton = ((PageButton)s);
			// Buttons are matched by ButtonText, not by reference, so when two buttons share a
			// text the first one wins.
			var index = PageButtons.IndexOf(PageButtons.Where(p => p.ButtonText == tappedButton.ButtonText).FirstOrDefault());

			// Have to set this second (and not in the command) as clicker doesn't update position automatically
			PagePosition = index;
			// This must follow the PagePosition assignment, because the method reads PagePosition.
			ExecuteUpdatePagePosition();
		}
			
		#endregion Configuration

		#region LoadData
		protected virtual void LoadDataCommandBehaviour(object obj)
		{
			IsLoadDataCommandExecuted = true;
		}
		#endregion
	}
}
