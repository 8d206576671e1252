namespace Doaa.Models
{
    /// <summary>
    /// A recorded supplication, or a reference book (Title and Author only).
    /// </summary>
    public class AudioDoaa
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string FileName { get; set; }
        public string Author { get; set; }
        public string CoverImage { get; set; }
    }
}
