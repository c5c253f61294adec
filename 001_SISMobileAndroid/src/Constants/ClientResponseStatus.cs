using System.Net;

namespace SISMobileAndroid.Constants
{
    /// <summary>
    /// The outcome of a ClientRequest: an HTTP status from the server, or FromOfflineDatabase for
    /// an answer read from the local cache. The default value is none of the named ones.
    /// </summary>
    public readonly record struct ClientResponseStatus(int Kod)
    {
        public static readonly ClientResponseStatus Ok = HttpStatusCode.OK;
        public static readonly ClientResponseStatus NoContent = HttpStatusCode.NoContent;
        public static readonly ClientResponseStatus BadRequest = HttpStatusCode.BadRequest;
        public static readonly ClientResponseStatus FromOfflineDatabase = new ClientResponseStatus(-1);

        public static implicit operator ClientResponseStatus(HttpStatusCode status)
        {
            return new ClientResponseStatus((int)status);
        }
    }
}
