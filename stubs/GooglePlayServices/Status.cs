// Stand-in for Google Play services' Status (Com.Google.Android.Gms.Common.Api), the type that src/AudienceNetwork/IDs.cs names.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
