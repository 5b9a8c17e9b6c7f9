 
/*
 * Result contract whose only member reports the call's Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result 
    {
        Status getStatus();
    }
}
