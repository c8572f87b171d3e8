namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    /// <summary>
    /// Zone sent without its cameras.
    /// </summary>
    public class ZoneWihtoutCameraDetailsDTO
    {
        public int Id { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
    }
}
