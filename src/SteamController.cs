/*
 * Unlocks Steam achievements when certain scenes load, chosen by build index. Update checks the
 * active scene each frame, and an ach flag makes each award fire once per lifetime of this object.
 * CheckAchive sets and stores an achievement only when Steam reports it as not yet earned.
 */
using UnityEngine;
using Steamworks;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SteamController : MonoBehaviour
{

    /// <summary>
    /// Needs at least five entries, one for each scene tested in Update and in the same order.
    /// </summary>
    public bool[] ach;
    void Awake()
    {

        // Without an initialized SteamManager nothing more in Awake runs. CheckAchive makes its
        // own check.
        if (!SteamManager.Initialized) { return; }

        Debug.Log(SteamFriends.GetPersonaName());


    }

    void Update()
    {
        Scene activeScene = SceneManager.GetActiveScene();

        // The flag is set even when Steam is not initialized, so this scene will not try the award
        // again while this object lives.
        if (activeScene.buildIndex == 3 && ach[0] == false)
        {



            CheckAchive("First");
            ach[0] = true;

        }

        if (activeScene.buildIndex == 5 && ach[1] == false)
        {


            CheckAchive("Friend");
            ach[1] = true;

        }

        if (activeScene.buildIndex == 15 && ach[2] == false)
        {

            CheckAchive("Dead");
            ach[2] = true;


        }

        if (activeScene.buildIndex == 20 && ach[3] == false)
        {

            CheckAchive("Good");
            ach[3] = true;

        }

        if (activeScene.buildIndex == 25 && ach[4] == false)
        {

            CheckAchive("Play");
            ach[4] = true;

        }

    }
    public void CheckAchive(string achievementName)
    {
        bool achieved = false;
        if (SteamManager.Initialized)
        {
            SteamUserStats.GetAchievement(achievementName, out achieved);

            if (achieved == true)
            {
                Debug.Log("True");
            }

            // Only an unearned achievement is set, and StoreStats then sends the change to Steam.
            if (achieved == false)
            {
                SteamUserStats.SetAchievement(achievementName);
                SteamUserStats.StoreStats();
                Debug.Log(achievementName);

            }
        }

    }


}
