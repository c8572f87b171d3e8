/*
 * Input for a zone: short and long descriptions and the owning company, without an id.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.ZoneModels
{
    public class ZoneModel : BaseModel
    {
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public int CompanyId { get; set; }
    }
}
