/*
 * Wraps a single nullable SlikaId, so a response can carry no id.
 */
namespace SISMobileAndroid.Models.Response
{
    public class SlikaIdModel
    {
        public int? SlikaId { get; set; }
    }
}
