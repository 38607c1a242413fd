// Stand-in for Prime31's Play Game Services plugin, a sign-in service: each call is logged,
// authenticate always signs in and reports it through authenticationSucceededEvent, and saved games
// are kept in memory.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public enum GPGSnapshotConflictPolicy { LastKnownGood }

	public static class PlayGameServices
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		/// <summary>The signed-in state; a test resets it.</summary>
		public static bool signedIn;
		static readonly Dictionary<string, byte[]> snapshots = new Dictionary<string, byte[]>();

		public static bool isSignedIn() { return signedIn; }

		public static void authenticate()
		{
			Debug.Log("Play Games: signed in");
			signedIn = true;
			authenticationSucceededEvent?.Invoke("player");
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { Debug.Log("Play Games: achievement " + achievementId + " unlocked"); }
		public static void showAchievements() { Debug.Log("Play Games: achievements shown"); }
		public static void showLeaderboard(string leaderboardId) { Debug.Log("Play Games: leaderboard " + leaderboardId + " shown"); }
		public static void showSnapshotList(int maxSavedGamesToShow, string title, bool allowAddButton, bool allowDelete) { Debug.Log("Play Games: saved games shown: " + title); }

		public static void saveSnapshot(string snapshotName, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy conflictPolicy)
		{
			snapshots[snapshotName] = data;
			Debug.Log("Play Games: saved " + snapshotName + " (" + description + ")");
		}

		public static void loadSnapshot(string snapshotName)
		{
			Debug.Log("Play Games: loaded " + snapshotName + ": " + (snapshots.TryGetValue(snapshotName, out byte[] data) ? Encoding.UTF8.GetString(data) : "nothing saved"));
		}
	}
}
