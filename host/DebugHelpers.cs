using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The debug start (`dotnet run --project host -- debug HELPER...`): the game as usual, with the named debug helpers
    /// (FpsShow, ConsoleDebug, EffectTest, ProvaAudio) on a "Debug" object of the persistent managers, as a developer
    /// drops them into the AspectRatio scene; `testingData=SIGNATURE` sets ManagerPlayerData's testingData (with its
    /// debug log on).
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// The debug helpers named on the command line; none for a plain start.
        /// </summary>
        public static string[] debugHelpers = new string[0];

        /// <summary>
        /// Adds the named debug helpers under the persistent object, and sets the testingData asked for.
        /// </summary>
        static void DebugHelpers(GameObject _persistent)
        {
            if (debugHelpers.Length == 0)
            {
                return;
            }
            GameObject helpers = Obj("Debug", _persistent);
            foreach (string helper in debugHelpers)
            {
                switch (helper)
                {
                    case nameof(FpsShow):
                        helpers.AddComponent<FpsShow>();
                        break;
                    case nameof(ConsoleDebug):
                        Add<Text>("Console", helpers).gameObject.AddComponent<ConsoleDebug>();
                        break;
                    case nameof(ProvaAudio):
                        helpers.AddComponent<ProvaAudio>();
                        break;
                    case nameof(EffectTest):
                        helpers.AddComponent<EffectTest>().effectTest = new[] { new GenerateEffect(PathName.SingleStraight, EffectBaseType.Defense, HotSpots.PlayerDeck, HotSpots.PlayerShield, EffectGeneralEnding.Bonus, 0.3f) };
                        break;
                    default:
                        if (helper.StartsWith("testingData=") && Enum.TryParse(helper.Substring("testingData=".Length), out DataToLoad signature))
                        {
                            ManagerPlayerData playerData = _persistent.GetComponentInChildren<ManagerPlayerData>();
                            playerData.testingData = signature;
                            playerData.debugMode = true;
                            break;
                        }
                        Console.WriteLine("no such debug helper: " + helper);
                        break;
                }
            }
        }
    }
}
