using SQLite;

namespace Doaa.Models
{
    /// <summary>
    /// One supplication, stored in the local "Doaa" table.
    /// </summary>
    public class Doaa
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public int NO { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public bool Isfav { get; set; }
        public string Explanation { get; set; }
        public int CatID { get; set; }
    }
}
