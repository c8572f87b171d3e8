/*
 * Holds the ids of cameras to add, plus the inherited user code.
 */
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.Models.ZoneModels
{
    public class AddCamerasToZoneModel : BaseModel
    {
        public List<int> CameraIdsToAdd { get; set; }
    }
}
