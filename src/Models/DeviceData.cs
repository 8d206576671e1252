namespace Doaa.Models
{
    /// <summary>
    /// What a log entry sends about the device: its ID from Application.Current.Properties["DeviceID"]
    /// and a description of the device.
    /// </summary>
    public class DeviceData
    {
        public string DeviceID { get; set; }
        public string DeviceModel { get; set; }
    }
}
