/*
 * Builds a SignalR hub connection to the obavjestenjaHub path under the configured API URL,
 * sending the given token in an X-Auth-Token header. The constructor only builds the connection,
 * and Connect must be called to start it. If the start fails, Connect writes the message to the
 * console instead of throwing. After a close that carries an error, the Closed handler waits
 * briefly and starts the connection again.
 */
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SISMobileAndroid.SignalR
{
    public class SignalRConnection
    {
        public HubConnection connection;

        public SignalRConnection(string token)
        {
            connection = new HubConnectionBuilder()
                .WithUrl(SISMobileAndroid.Auth.Configuration.ApiUrl + "/obavjestenjaHub",
                options =>
                {
                    options.Headers = new Dictionary<string, string>()
                    {
                        {"X-Auth-Token", token }
                    };
                })
                .Build();

            connection.Closed += async (error) =>
            {
                // A deliberate StopAsync closes without an error, and the connection stays stopped.
                if (error == null)
                    return;
                // Next(0, 5) excludes 5, so the wait is 0 to 4 whole seconds; for example, 3 gives
                // a 3000 ms delay.
                await Task.Delay(new Random().Next(0, 5) * 1000);
                await connection.StartAsync();
            };

        }

        public async Task Connect()
        {
            try
            {
                await connection.StartAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
