/*
 * Holds only an integer Id, with no other fields.
 */
namespace SISMobileAndroid.Models.Response
{
    public class JezikModel
    {
        public int Id { get; set; }
    }
}
