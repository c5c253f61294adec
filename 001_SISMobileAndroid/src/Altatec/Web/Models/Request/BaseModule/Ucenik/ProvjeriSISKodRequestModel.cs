/*
 * Plain request data holding a SisKod string and an EID string, with no checks.
 */
namespace Altatec.Web.Models.Request.BaseModule.Ucenik
{
    public class ProvjeriSISKodRequestModel
    {
        public string SisKod { get; set; }
        public string EID { get; set; }

    }
}
