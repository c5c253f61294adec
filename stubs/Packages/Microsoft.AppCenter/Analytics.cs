// Stand-in for Microsoft.AppCenter.Analytics: the service type passed to AppCenter.Start.
namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}
