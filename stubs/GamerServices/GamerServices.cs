// Stand-in for Xbox Live sign-in and billing (Microsoft.Xna.Framework.GamerServices), which
// MonoGame does not have. Not rebuilt: the billing answers unpaid, so the game stays a trial,
// and nothing but a test's own Guide.SimulateTrialMode = false changes that. Each of the four
// controllers has a local profile signed in, named after the machine's user, and none is on
// Live, so the sign-in guide has nothing to show.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Guide
    {
        /// <summary>For tests only: false stands for a bought game.</summary>
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        public static bool IsVisible { get { return false; } }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        /// <summary>Nothing can be bought here.</summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
            Gamertag = Environment.UserName;
        }

        internal PlayerIndex PlayerIndex { get; private set; }

        public string Gamertag { get; private set; }

        public bool IsSignedInToLive { get { return false; } }
    }

    public class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection()
            : base(Enum.GetValues(typeof(PlayerIndex)).Cast<PlayerIndex>().Select(index => new SignedInGamer(index)).ToList())
        {
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get { return this.FirstOrDefault(gamer => gamer.PlayerIndex == index); }
        }
    }
}
