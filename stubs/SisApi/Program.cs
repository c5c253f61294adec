// Stand-in for the school's API server (skeleton; filled in by the SisApi work).
SisApi.SisServer.Main(args);
namespace SisApi
{
    public static class SisServer
    {
        public static void Main(string[] args)
        {
        }
    }
}
