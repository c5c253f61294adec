/*
 * Shares one HubConnection reference across the process through a static property.
 */
using Microsoft.AspNetCore.SignalR.Client;

namespace SISMobileAndroid.Models.Response.SignalR
{
    public static class SignalRConnectionModel
    {
        public static HubConnection Connection { get; set; }
    }
}
