// Stand-in for Unity's local social platform (UnityEngine.SocialPlatforms): nobody is signed in, so
// a reported score is printed and the report answers false.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class Local
    {
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine($"leaderboard {board}: score {score} not reported (nobody is signed in)");
            callback(false);
        }
    }
}
