// Stand-in for the remote score service that both versions of the UpdateScore client call (part 010:
// UpdateScore.net.elvalin.www, part 011: UpdateScore.net.elvalin.www1): SOAP document/literal, binding
// UpdateScoreSoap, namespace http://elvalin.net/, SOAPActions http://elvalin.net/UpdateGoals and
// http://elvalin.net/UpdateScore. It keeps each fixture's goals in memory; a goal without a fixture id, a player
// id or a minute of play (0–150) is refused with a SOAP fault.
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Stubs.Services
{
    [WebService(Namespace = "http://elvalin.net/")]
    public class UpdateScore : WebService
    {
        sealed class Goal
        {
            public bool For;
            public int Player, Minute;
        }

        static readonly Dictionary<int, List<Goal>> Fixtures = new Dictionary<int, List<Goal>>();

        static void Add(int fixtureId, bool goalFor, int playerId, int goalTime)
        {
            if (fixtureId <= 0 || playerId <= 0 || goalTime < 0 || goalTime > 150)
                throw new SoapException("A goal needs a fixture, a player and a minute of play: fixture " + fixtureId
                    + ", player " + playerId + ", minute " + goalTime, SoapException.ClientFaultCode);
            lock (Fixtures)
            {
                List<Goal> goals;
                if (!Fixtures.TryGetValue(fixtureId, out goals)) Fixtures[fixtureId] = goals = new List<Goal>();
                goals.Add(new Goal { For = goalFor, Player = playerId, Minute = goalTime });
            }
        }

        [WebMethod]
        public void UpdateGoals(int FixtureID, bool GoalFor, int PlayerID, int GoalTime)
        {
            Add(FixtureID, GoalFor, PlayerID, GoalTime);
        }

        // The older version's call: the same goal, under the action UpdateScore.
        [WebMethod(MessageName = "UpdateScore")]
        public void AddGoal(int FixtureID, bool GoalFor, int PlayerID, int GoalTime)
        {
            Add(FixtureID, GoalFor, PlayerID, GoalTime);
        }
    }
}
