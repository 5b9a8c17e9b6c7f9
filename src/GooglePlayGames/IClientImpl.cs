using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress,
        System.Action<bool> callback);

    /// <summary>
    /// A variant of the IPlayGamesClient interface where all methods may be called from any
    /// thread. Semantic calls are translated into sequences of potentially blocking or long
    /// running actions against a PlatformConfiguration. Callbacks are also run on the invoking
    /// thread.
    /// </summary>
    internal interface IClientImpl
    {
        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Stats come through the callback with a status code; check the code before using the
        /// PlayerStats.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClientPtr,
            System.Action<CommonStatusCodes,PlayerStats> callback);

        /// <summary>
        /// Takes a raw native client pointer, which must stay valid for the whole call.
        /// </summary>
        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);
    }
}
