// Stand-in for the Steam client (Steamworks, and the SteamManager script of a Unity scene), which
// cannot run here: only the members that src/ calls. Achievements are held in memory for the run.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public static class SteamFriends
	{
		// The account's name: the OS user here.
		public static string GetPersonaName() => Environment.UserName;
	}

	public static class SteamUserStats
	{
		static readonly HashSet<string> achieved = new HashSet<string>();

		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = achieved.Contains(pchName);
			return true;
		}

		public static bool SetAchievement(string pchName)
		{
			achieved.Add(pchName);
			return true;
		}

		public static bool StoreStats()
		{
			Debug.Log("Stored achievements: " + string.Join(", ", achieved));
			return true;
		}
	}
}

// Steam is initialized once a SteamManager has woken in the scene, for as long as it stays there.
public class SteamManager : MonoBehaviour
{
	static SteamManager instance;

	public static bool Initialized => instance != null && Host.Objects.Contains(instance.gameObject);

	void Awake()
	{
		instance = this;
	}
}
