// Stand-in for the GameSparks Unity SDK's entry points (namespace GameSparks.Core): GS, GSInstance, IGSPlatform,
// GameSparksTimer and GameSparksUtil. The session is the server stand-in's record of this device's sign-in.
using System;
using System.Security.Cryptography;
using System.Text;
using GameSparks.Server;

namespace GameSparks.Core
{
    /// <summary>
    /// The SDK's static access point.
    /// </summary>
    public static class GS
    {
        private static readonly GSInstance instance = new GSInstance();

        /// <summary>
        /// Whether a player is signed in on this device (GAMESPARKS_DEVICE).
        /// </summary>
        public static bool Authenticated
        {
            get { return GameSparksServer.SignedInPlayerId() != null; }
        }

        /// <summary>
        /// The SDK instance.
        /// </summary>
        public static GSInstance Instance
        {
            get { return instance; }
        }
    }

    /// <summary>
    /// An SDK instance and the platform it runs on.
    /// </summary>
    public class GSInstance
    {
        private readonly IGSPlatform platform = new SessionPlatform();

        /// <summary>
        /// The platform, which knows the signed-in player.
        /// </summary>
        public IGSPlatform GSPlatform
        {
            get { return platform; }
        }

        private class SessionPlatform : IGSPlatform
        {
            public string UserId
            {
                get { return GameSparksServer.SignedInPlayerId(); }
            }
        }
    }

    /// <summary>
    /// What the SDK knows of the device it runs on.
    /// </summary>
    public interface IGSPlatform
    {
        /// <summary>
        /// The id of the player signed in on this device, or null.
        /// </summary>
        string UserId { get; }
    }

    /// <summary>
    /// The SDK's timer; the stand-in needs none, so it keeps nothing.
    /// </summary>
    public class GameSparksTimer : IGameSparksTimer
    {
    }

    /// <summary>
    /// SDK helpers.
    /// </summary>
    public static class GameSparksUtil
    {
        /// <summary>
        /// The Base64 HMAC-SHA256 of a text under a secret.
        /// </summary>
        public static string MakeHmac(string _stringToHmac, string _secret)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(_secret)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(_stringToHmac)));
            }
        }
    }
}
