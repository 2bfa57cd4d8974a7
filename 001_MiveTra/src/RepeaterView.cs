/*
 * Stacks item views without using a list control. Both bindable properties share one change
 * handler, which rewires collection notifications and refills the stack. A later change inside an
 * observable ItemsSource refills it as well.
 */
using System.Collections;
using Xamarin.Forms;

namespace MiveTra
{
	/// <summary>
	/// Stacks one child per item of ItemsSource, made from ItemTemplate (a ViewCell template gives
	/// its View) with the item as its binding context; rebuilt when either property changes.
	/// </summary>
	public class RepeaterView : StackLayout
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView), null, propertyChanged: Rebuild);
		public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView), null, propertyChanged: Rebuild);

		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		public DataTemplate ItemTemplate
		{
			get { return (DataTemplate)GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty, value); }
		}

		static void Rebuild(BindableObject bindable, object oldValue, object newValue)
		{
			var repeater = (RepeaterView)bindable;
			// Unsubscribing from the old collection stops a replaced source from refilling this
			// view later.
			if (oldValue is System.Collections.Specialized.INotifyCollectionChanged oldItems)
				oldItems.CollectionChanged -= repeater.OnItemsChanged;
			// A change of ItemTemplate also arrives here, so the test against ItemsSource makes
			// sure only the current items collection gets subscribed.
			if (newValue is System.Collections.Specialized.INotifyCollectionChanged newItems && newValue == repeater.ItemsSource)
				newItems.CollectionChanged += repeater.OnItemsChanged;
			repeater.Populate();
		}

		void OnItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			Populate();
		}

		void Populate()
		{
			// Every change, even a single added item, clears all children and builds them again
			// from the template, so the cost grows with the size of the list.
			Children.Clear();
			// While either property is still null the stack stays empty; setting the missing one
			// triggers a rebuild.
			if (ItemsSource == null || ItemTemplate == null)
				return;
			foreach (var item in ItemsSource)
			{
				var content = ItemTemplate.CreateContent();
				// A template whose content is neither a ViewCell nor a View makes this cast throw.
				var view = content is ViewCell cell ? cell.View : (View)content;
				view.BindingContext = item;
				Children.Add(view);
			}
		}
	}
}
