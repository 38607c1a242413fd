/*
 * Holds static Google Play Games state and helpers, plus a saved array of collected-object counts.
 * Awake stores the instance and subscribes to the authentication events, which keep isSignG
 * current. Start loads the count array from PlayerPrefsX, or saves the default array if nothing is
 * stored. The static show methods open the requested screen when the player is signed in.
 * Otherwise they set the matching GameConfigs2015 flag and start authentication.
 */
using UnityEngine;
using System;
using Prime31;

/// <summary>
/// Static facade for Play Game Services; Awake stores the instance.
/// </summary>
public class GSConfig : MonoBehaviour
{

    public static string           LeaderBoardID     = "LEADERBOARD_ID_PLACEHOLDER";
    public static string           ACH_1             = "ACHIEVEMENT_ID_1_PLACEHOLDER";
    public static string           ACH_2             = "ACHIEVEMENT_ID_2_PLACEHOLDER";
    public static string           ACH_3             = "ACHIEVEMENT_ID_3_PLACEHOLDER";
    public static string           ACH_4             = "ACHIEVEMENT_ID_4_PLACEHOLDER";
    public static string           ACH_5             = "ACHIEVEMENT_ID_5_PLACEHOLDER";
    public static string[]         Ach_all           = new string[] { };
    public static bool             isSignG           = false;
    /// <summary>
    /// Eighteen zeros by default. Start replaces this with the stored array, whose length may
    /// differ from 18.
    /// </summary>
    public static int[]            objCollectList    = new int[18];
    public static int[]            UnlockAchievementLevel = new int[10] { 5, 10, 20, 40, 50, 75, 90, 101, 125, 150 };
    public static int[]            UnlockAchievementPowerups = new int[5] { 50, 75, 50, 5, 75 };
    public static int[]            UnlockAchievementUseBoosters = new int[5] { 01, 03, 04, 01, 04 };
    
    static GSConfig instance;


    void Awake()
    {
        instance = this;
        PlayGameServices.authenticationSucceededEvent += authenticationSucceededEvent;
        PlayGameServices.authenticationFailedEvent += HandleAuthenticationFailedEvent;

    }

    


    void Start()
    {
        Debug.Log("------- GSCOnfig start::"+objCollectList.Length);
        print("------- GSCOnfig start 11::" + objCollectList.Length);
        // A non-empty stored array wins. When it is empty, the zero-filled defaults are written,
        // so the next launch takes the first branch.
        if (PlayerPrefsX.GetIntArray("objCollectedCount").Length > 0)
        {
            Debug.Log("--GSConfig already have data");
            
            objCollectList = PlayerPrefsX.GetIntArray("objCollectedCount");
        }
        else
        {
            Debug.Log("--GSConfig don't have data");
            PlayerPrefsX.SetIntArray("objCollectedCount", objCollectList);
            
        }
        print("------- GSCOnfig start 22::" + objCollectList.Length);
    }



    void Update()
    {
    }
    void OnDisable()
    {
        
    }


    /// <summary>
    /// Events For Playgame 
    /// </summary>
    void  authenticationSucceededEvent(string param)
    {
        // Set here and cleared by the failure handler, so it reflects the latest authentication
        // result.
        isSignG = true;
    }


    void HandleAuthenticationFailedEvent(string param)
    {
        Debug.Log("Sign in failed GPG");
        isSignG = false;
    }
    #region -- Google Play Games
    public static void CheckAchievments()
    {
        // Achievements are only requested when gameConfigs.ForMobile is true.
        if (gameConfigs.ForMobile == true)
        {
            // Each threshold is checked on its own, so reaching a higher one also unlocks every
            // lower one. For example, unlockedLevels = 7 unlocks ACH_1, ACH_2 and ACH_3. A missing
            // key reads as 0 and unlocks nothing.
            if (PlayerPrefs.GetInt("unlockedLevels") >= 2)
            {
                PlayGameServices.unlockAchievement(ACH_1, true);
            }
            if (PlayerPrefs.GetInt("unlockedLevels") >= 4)
            {
                PlayGameServices.unlockAchievement(ACH_2, true);
            }
            if (PlayerPrefs.GetInt("unlockedLevels") >= 6)
            {
                PlayGameServices.unlockAchievement(ACH_3, true);
            }
            if (PlayerPrefs.GetInt("unlockedLevels") >= 8)
            {
                PlayGameServices.unlockAchievement(ACH_4, true);
            }
                if (PlayerPrefs.GetInt("unlockedLevels") >= 10)
            {
                PlayGameServices.unlockAchievement(ACH_5, true);
            }
        }
    }
    public static void ShowAchievements()
    {
        // The flag is cleared before showing so a pending request is not repeated. It is set
        // before authenticate() so the request is recorded while sign-in runs.
        if (PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowAchievementsOnSignIn = false;
            PlayGameServices.showAchievements();
        }
        else
        {
            GameConfigs2015.ShowAchievementsOnSignIn = true;
            PlayGameServices.authenticate();
        }
    }
    public static void ShowLeaderBoard()
    {
        if (PlayGameServices.isSignedIn())
        {

            GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
            PlayGameServices.showLeaderboard(LeaderBoardID);
        }
        else
        {
            GameConfigs2015.ShowLeaderBoardsOnSignIn = true;
            PlayGameServices.authenticate();
        }
    }



    /// <summary>
    /// Achievements
    /// </summary>
    public static void checkResqueAndBlockersAchievements()
    {

    }

    /// <summary>
    /// SavedGames
    /// </summary>
    public static void ShowSavedGames()
    {
        if (PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowSavedGamessOnSignIn = false;
            // Opens the snapshot list (the 5 is passed as the first argument), then loads the
            // fixed "trainsimSavedKey" snapshot.
            PlayGameServices.showSnapshotList(5, "Saved Game Progress..", false, false);
            PlayGameServices.loadSnapshot("trainsimSavedKey");
        }
        else
        {
            GameConfigs2015.ShowSavedGamessOnSignIn = true;
            PlayGameServices.authenticate();
        }
    }

    public static void SaveMyDataSavedGames()
    {
        // Builds an underscore-joined string of three values. For example, bestDistance 1200,
        // totalCoins 350 and totalGems 12 give "1200_350_12". A missing key contributes 1.
        string progress = PlayerPrefs.GetInt("bestDistance", 1) + "_" + PlayerPrefs.GetInt("totalCoins", 1) + "_" + PlayerPrefs.GetInt("totalGems", 1);

        var bytes = System.Text.Encoding.UTF8.GetBytes(progress);

        // Saves under the same key that ShowSavedGames loads. The description string repeats the
        // three values in readable form, and conflicts use the LastKnownGood policy.
        PlayGameServices.saveSnapshot("trainsimSavedKey",
            true,
            bytes,
            PlayerPrefs.GetInt("bestDistance", 1) + " Best Distance, " + PlayerPrefs.GetInt("totalCoins", 1) + " Coins, " + PlayerPrefs.GetInt("totalGems", 1) + " Total Gems",
            GPGSnapshotConflictPolicy.LastKnownGood
            );

    }

    #endregion
}
