// Stand-in for the Rewired input plug-in, which no registry serves: one Player per number, whose
// buttons the host's part (the start program or a test) presses, with only the members that the game,
// its start and its tests call.
using System.Collections.Generic;

namespace Rewired {
    public static class ReInput {
        public static readonly PlayerHelper players = new PlayerHelper();

        public class PlayerHelper {
            readonly Dictionary<int, Player> byNumber = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId) {
                if (!byNumber.ContainsKey(playerId)) byNumber[playerId] = new Player();
                return byNumber[playerId];
            }
        }
    }

    public class Player {
        readonly List<string> presses = new List<string>();

        public void Press(string actionName) {
            presses.Add(actionName);
        }

        /// <summary>
        /// True once for each press of the action; reading it uses the press up.
        /// </summary>
        public bool GetButtonDown(string actionName) {
            return presses.Remove(actionName);
        }
    }
}
