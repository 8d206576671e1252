// Stand-in for Syncfusion's SfListView (a paid package, not served here): one view from
// ItemTemplate for each item that its DataSource shows; a tap on an item runs TapCommand with an
// ItemTappedEventArgs.
using Syncfusion.Licensing;
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    /// <summary>
    /// Lays out one view per shown item in a plain StackLayout that neither scrolls nor
    /// virtualizes, unlike Syncfusion's list. AutoFitMode, IsScrollBarVisible, ItemSpacing and
    /// SelectionBackgroundColor are only stored here and change nothing on screen, while Syncfusion
    /// applies them.
    /// </summary>
    public enum AutoFitMode
    {
        None,
        Height,
        DynamicHeight
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData)
        {
            ItemData = itemData;
        }

        public object ItemData { get; }
    }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(SfListView));

        private readonly StackLayout items = new StackLayout();
        private IEnumerable itemsSource;

        public SfListView()
        {
            SyncfusionLicenseProvider.ReportUnlicensed();
            Content = items;
            DataSource.Refreshed += (s, e) => ShowItems();
        }

        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public DataTemplate ItemTemplate { get; set; }

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set { itemsSource = value; DataSource.Source = value; }
        }

        public object SelectedItem { get; set; }

        public Syncfusion.DataSource.DataSource DataSource { get; } = new Syncfusion.DataSource.DataSource();

        public AutoFitMode AutoFitMode { get; set; }

        public bool IsScrollBarVisible { get; set; }

        public Thickness ItemSpacing { get; set; }

        public Color SelectionBackgroundColor { get; set; }

        private void ShowItems()
        {
            items.Children.Clear();
            foreach (var item in DataSource.DisplayItems)
            {
                var content = ItemTemplate?.CreateContent();
                var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) =>
                {
                    SelectedItem = item;
                    var args = new ItemTappedEventArgs(item);
                    if (TapCommand != null && TapCommand.CanExecute(args))
                        TapCommand.Execute(args);
                };
                view.GestureRecognizers.Add(tap);
                items.Children.Add(view);
            }
        }
    }
}
