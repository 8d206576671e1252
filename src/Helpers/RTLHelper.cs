using Xamarin.Forms;

namespace Doaa.Helpers
{
    /// <summary>
    /// Attached Margin, set from XAML on views of the right-to-left menu.
    /// </summary>
    public static class RTLHelper
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.CreateAttached(
            "Margin", typeof(Thickness), typeof(RTLHelper), default(Thickness),
            propertyChanged: (bindable, oldValue, newValue) => ((View)bindable).Margin = (Thickness)newValue);

        public static Thickness GetMargin(BindableObject view) => (Thickness)view.GetValue(MarginProperty);

        public static void SetMargin(BindableObject view, Thickness value) => view.SetValue(MarginProperty, value);
    }
}
