// Stand-in for the Unity engine's Social API. The platform's achievement and leaderboard service is a sign-in service and is not rebuilt: this records what it is told.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		// stand-in: the achievement progress and the scores reported, in order, for the host to read.
		public static readonly List<KeyValuePair<string, double>> reportedProgress = new List<KeyValuePair<string, double>>();
		public static readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reportedProgress.Add(new KeyValuePair<string, double>(achievementID, progress));
			callback?.Invoke(true);
		}
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reportedScores.Add(new KeyValuePair<string, long>(board, score));
			callback?.Invoke(true);
		}
	}
}
