// Stand-in for the map control (Microsoft.Maui.Controls.Maps), which is not to be had here.
// It keeps pins and the region asked for and raises MapClicked when told to; it draws no map.
using System.Collections.ObjectModel;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui/maps", "Microsoft.Maui.Controls.Maps")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui/maps", "Microsoft.Maui.Maps")]

namespace Microsoft.Maui.Maps
{
    public enum MapType { Street, Satellite, Hybrid }

    public readonly struct Distance
    {
        public Distance(double meters) => Meters = meters;
        public double Meters { get; }
        public static Distance FromKilometers(double kilometers) => new(kilometers * 1000);
    }

    public class MapSpan
    {
        /// <summary>
        /// This constructor takes a radius, unlike MAUI's MapSpan constructor, which takes the
        /// center and latitude and longitude degrees.
        /// </summary>
        public MapSpan(Location center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Location Center { get; }
        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Location center, Distance radius) => new(center, radius);
    }
}

namespace Microsoft.Maui.Controls.Maps
{
    public enum PinType { Generic, Place, SavedPin, SearchResult }

    public class MapClickedEventArgs : EventArgs
    {
        public MapClickedEventArgs(Location location) => Location = location;
        public Location Location { get; }
    }

    public class Pin : Element
    {
        public static readonly BindableProperty LocationProperty = BindableProperty.Create(nameof(Location), typeof(Location), typeof(Pin));
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(Pin));
        public static readonly BindableProperty AddressProperty = BindableProperty.Create(nameof(Address), typeof(string), typeof(Pin));
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(PinType), typeof(Pin), PinType.Generic);

        public Location Location { get => (Location)GetValue(LocationProperty); set => SetValue(LocationProperty, value); }
        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
        public string Address { get => (string)GetValue(AddressProperty); set => SetValue(AddressProperty, value); }
        public PinType Type { get => (PinType)GetValue(TypeProperty); set => SetValue(TypeProperty, value); }
    }

    public class Map : View
    {
        /// <summary>
        /// These are plain properties here, where MAUI's Map declares bindable properties for them,
        /// so they can only be set directly, not bound.
        /// </summary>
        public bool IsShowingUser { get; set; }
        public bool IsScrollEnabled { get; set; }
        public bool IsZoomEnabled { get; set; }
        public MapType MapType { get; set; }
        public DataTemplate ItemTemplate { get; set; }

        public ObservableCollection<Pin> Pins { get; } = new();

        /// <summary>
        /// The region last asked for with MoveToRegion.
        /// </summary>
        public MapSpan VisibleRegion { get; private set; }

        public event EventHandler<MapClickedEventArgs> MapClicked;

        /// <summary>
        /// Only records the span; on MAUI the platform reports VisibleRegion after the map has
        /// moved.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan) => VisibleRegion = mapSpan;

        /// <summary>
        /// A tap on the map at this point, as the phone would report it.
        /// </summary>
        public void SendMapClicked(Location location) => MapClicked?.Invoke(this, new MapClickedEventArgs(location));
    }
}
