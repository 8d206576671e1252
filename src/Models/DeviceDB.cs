using SQLite;

namespace Doaa.Models
{
    /// <summary>
    /// The device GUID kept in the local database.
    /// </summary>
    public class DeviceDB
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string DeviceGUID { get; set; }
    }
}
