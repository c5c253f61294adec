/*
 * Holds a DatumRequesta string plus SkolaId and OsobaId for a Dashboard lesson-list request.
 */
namespace SISMobileAndroid.Models.Request.Dashboard
{
    public class ListaCasovaDashboardRequestModel
    {
        public string DatumRequesta { get; set; }
        public int SkolaId { get; set; }
        public int OsobaId { get; set; }
    }
}
