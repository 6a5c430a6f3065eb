/*
 * Keeps persistent player state in static fields mirrored to PlayerPrefs. Boolean flags are stored
 * as 0/1 ints, while the profile, device record, track results and achievements are stored as
 * Base64 text of BinaryFormatter output. LoadFromPlayerPrefs must run first: it creates the
 * trackResults and achievements dictionaries that SaveResult, UpdateResults and SaveAchievements
 * use, and it initialises WebServices and AchievementManager. SaveResult merges a finished race
 * into the per-track record, drives achievement progress, sends new best times to the server and
 * rewrites the saved results. The ranking methods turn server score lists into entries in
 * LANROREX_StaticData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using RestKitData;
using RestKitAPI;



/// <summary>
/// Save data in PlayerPrefs and online for logged in users (WebServices)
/// </summary>
public class SaveDataManager
{

    /// <summary>
    /// Best lap and best time for one track, plus a finishing position per difficulty; -1 means no
    /// race recorded at that difficulty, and 0 counts as a win.
    /// </summary>
    [System.Serializable]
    public class TrackResult
    {
        public string trackId;
        public float bestTime;
        public float bestLap;
        public int podiumBeginer = -1;
        public int podiumPro = -1;
        public int podiumExpert = -1;
    }
    /// <summary>
    /// Scratch record for one leaderboard row; the ranking methods fill it and then copy its fields
    /// into LANROREX_StaticData without keeping it.
    /// </summary>
    [System.Serializable]
    public class GeneralRanking
    {
        public string trackId;
        public float bestTime;
        public int rank;
        public string fbid;
        public string name;
    }

    /// <summary>
    /// Stays null until LoadFromPlayerPrefs creates it; keyed by achievementId.
    /// </summary>
    private static Dictionary<string, Achievement> achievements = null;
    public static TrackResult ResultToShare = null;

    /// <summary>
    /// Stays null until LoadFromPlayerPrefs creates it; keyed by trackId, holding at most one
    /// merged record per track.
    /// </summary>
    private static Dictionary<string, TrackResult> trackResults=null;

    /// <summary>
    /// Backing fields for the properties below; they keep these defaults unless LoadFromPlayerPrefs
    /// finds a stored value.
    /// </summary>
    private static bool notificationStatus = false;
    private static ProfileFacebook profileFacebook = null;
    private static DeviceInfos deviceInfos=null;
    private static bool helpShown = false;
    private static bool gameCenterShown = false;
    private static bool expertDebloque = false;
    /// <summary>
    /// Each of the four flag setters writes 1 or 0 under its own key and calls PlayerPrefs.Save
    /// immediately; the getters only read the field.
    /// </summary>
    public static bool NotificationStatus
    {        
         get
         {          
             return notificationStatus;
         }
         set
         {
             notificationStatus = value;
             int notificationStatusInt = 0;
             if (notificationStatus)
             {
                 notificationStatusInt = 1;
             }
             PlayerPrefs.SetInt("notificationStatus", notificationStatusInt);
             PlayerPrefs.Save();            
         }
    }
    public static bool HelpShown
    {
        get
        {
            return helpShown;
        }
        set
        {
            helpShown = value;
            int helpShownInt = 0;
            if (helpShown)
            {
                helpShownInt = 1;
            }
            PlayerPrefs.SetInt("helpShown", helpShownInt);
            PlayerPrefs.Save();
        }
    }
    public static bool GameCenterShown
    {
        get
        {
            return gameCenterShown;
        }
        set
        {
            gameCenterShown = value;
            int gameCenterShownInt = 0;
            if (gameCenterShown)
            {
                gameCenterShownInt = 1;
            }
            PlayerPrefs.SetInt("gameCenterShown", gameCenterShownInt);
            PlayerPrefs.Save();
        }
    }
    public static bool ExpertDebloque
    {
        get
        {
            return expertDebloque;
        }
        set
        {
            expertDebloque = value;
            int expertDebloqueInt = 0;
            if (expertDebloque)
            {
                expertDebloqueInt = 1;
            }
            PlayerPrefs.SetInt("expertDebloque", expertDebloqueInt);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Returns the live dictionary rather than a copy; edits made through it reach PlayerPrefs only
    /// when SaveResult next serializes the whole dictionary.
    /// </summary>
    public static Dictionary<string, TrackResult> TrackResults
    {
        get
        {
            return trackResults;
        }
    }
    public static Dictionary<string, Achievement> Achievements
    {
        get
        {
            return achievements;
        }
    }

    /// <summary>
    /// Loads all values from PlayerPrefs
    /// </summary>
    public static void LoadFromPlayerPrefs()
    {
        // Runs before any key is read, so WebServices is initialised even when nothing has been
        // saved yet.
        WebServices.Instance.InitWebServices();
        // An absent key leaves the field at its current value; any stored int other than 1 reads
        // as false.
        if (PlayerPrefs.HasKey("notificationStatus"))
        {
            int notificationStatusInt = PlayerPrefs.GetInt("notificationStatus");
            notificationStatus = (notificationStatusInt == 1);
        }
        if (PlayerPrefs.HasKey("helpShown"))
        {
            int helpShownInt = PlayerPrefs.GetInt("helpShown");
            helpShown = (helpShownInt == 1);
        }
        if (PlayerPrefs.HasKey("gameCenterShown"))
        {
            int gameCenterShownInt = PlayerPrefs.GetInt("gameCenterShown");
            Debug.Log("loadplayerpref:gameCenterShown:" + gameCenterShownInt);
            gameCenterShown = (gameCenterShownInt == 1);
        }
        if (PlayerPrefs.HasKey("expertDebloque"))
        {
            int expertDebloqueInt = PlayerPrefs.GetInt("expertDebloque");
            expertDebloque= (expertDebloqueInt == 1);
        }
        // Objects are restored through an as cast, so a stored value of another type yields null
        // instead of throwing.
        if (PlayerPrefs.HasKey("profileFacebook"))
        {
            profileFacebook = _DeserializeFromPlayerPrefs("profileFacebook") as ProfileFacebook;
        }
        if (PlayerPrefs.HasKey("deviceInfos"))
        {
            deviceInfos = _DeserializeFromPlayerPrefs("deviceInfos") as DeviceInfos;
            
        }
        // Recreated on every load, which drops any results held in memory from an earlier load.
        trackResults = new Dictionary<string, TrackResult>();
        if (PlayerPrefs.HasKey("trackResults"))
        {
            // Saved entries go into the dictionary by trackId; Add throws if two saved entries
            // share a trackId.
            TrackResult[] results = _DeserializeFromPlayerPrefs("trackResults") as TrackResult[];
            for (int i = 0; i < results.Length; i++)
            {
                trackResults.Add(results[i].trackId, results[i]);                
            }
            // Pushes the loaded results into LANROREX_StaticData. This runs only when saved results
            // exist.
            UpdateResults();
        }
        // Rebuilt the same way, keyed by achievementId, before AchievementManager.Init runs.
        achievements = new Dictionary<string, Achievement>();
        if (PlayerPrefs.HasKey("achievements"))
        {
            Achievement[] savedAchievements = _DeserializeFromPlayerPrefs("achievements") as Achievement[];
            for (int i = 0; i < savedAchievements.Length; i++)
            {
                achievements.Add(savedAchievements[i].achievementId, savedAchievements[i]);
            }
        }
        AchievementManager.Init();

    }
    /// <summary>
    /// Deserialization from player prefs binary object data.
    /// </summary>
    private static object _DeserializeFromPlayerPrefs(string key)
    {
        // Reverses the save format used by the setters and SaveResult: the key's Base64 text is
        // decoded to bytes and handed to BinaryFormatter.
        string dataAsString = PlayerPrefs.GetString(key);
        BinaryFormatter deserializer = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream(System.Convert.FromBase64String(dataAsString));
        return deserializer.Deserialize(memoryStream);
    }


    public static ProfileFacebook ProfileFacebook
    {
        get
        {
            return profileFacebook;
        }
        // Assigns the field and writes its serialized Base64 form, but leaves PlayerPrefs.Save to
        // later calls, unlike the flag setters.
        set
        {
            profileFacebook = value;
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream memory = new MemoryStream();
            bf.Serialize(memory, profileFacebook);
            PlayerPrefs.SetString("profileFacebook", System.Convert.ToBase64String(memory.GetBuffer()));
        }
    }

    public static DeviceInfos DeviceInfos
    {
        get
        {
            return deviceInfos;
        }
        // Same pattern as ProfileFacebook: stores the record in memory and under the deviceInfos
        // key without calling PlayerPrefs.Save.
        set
        {
            deviceInfos = value;
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream memory = new MemoryStream();
            bf.Serialize(memory, deviceInfos);
            PlayerPrefs.SetString("deviceInfos", System.Convert.ToBase64String(memory.GetBuffer()));
        }
    }
    

    /// <summary>
    /// podium is the finishing position, with 0 meaning first place; it is stored only in the slot
    /// of the currently selected difficulty: beginner, professional or expert.
    /// </summary>
    public static void SaveResult(string trackId, float bestTime,float bestLap,int podium)
    {
        // A win advances three achievements and any finished race advances two more, before the
        // stored record is touched.
        if (podium == 0)
        {
            Debug.Log("ajouter une victoire aux achievements nombre de victoire");
            AchievementManager.Realize("pretender", 1, true);
            AchievementManager.Realize("champion", 1, true);
            AchievementManager.Realize("expert", 1, true);
        }
        
        AchievementManager.Realize("challenger", 1, true);
        AchievementManager.Realize("veteran", 1, true);

        bool serverUpdate = false;
        TrackResult result = new TrackResult();
        result.trackId = trackId;
        result.bestLap = bestLap;
        result.bestTime = bestTime;
        Debug.Log("Difficulté:: " + LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty);
        if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "beginner")
        {
            result.podiumBeginer = podium;
        }
        if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "professional")
        {
            result.podiumPro = podium;
        }
        if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "expert")
        {
            result.podiumExpert = podium;
        }
        

        bool addToVictory = false;
        // For a known track, the lower best lap and the lower best time are both kept. Only a new
        // best time sets serverUpdate, so an improved lap alone is not sent. Example: stored 62.0,
        // new 60.5 gives a stored 60.5 and a server update.
        if (trackResults.ContainsKey(trackId))
        {
            TrackResult trackResult = trackResults[trackId];

            if (result.bestLap < trackResult.bestLap)
            {
                trackResult.bestLap = result.bestLap;
            }
            if (result.bestTime < trackResult.bestTime)
            {
                trackResult.bestTime = result.bestTime;
                serverUpdate = true;
            }
            
            trackResults[trackId] = trackResult;
            // The position at the current difficulty replaces the stored one when it is lower or
            // when none was stored (-1). addToVictory is set only by such a replacement with 0.
            // Example: stored 2, new 0 gives 0 and true; stored 0, new 0 leaves it unchanged and
            // false.
            if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "beginner")
            {
                if (result.podiumBeginer < trackResult.podiumBeginer || trackResult.podiumBeginer == -1)
                {
                    trackResult.podiumBeginer = result.podiumBeginer;
                    addToVictory = (result.podiumBeginer == 0);
                }
            }
            if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "professional")
            {
                if (result.podiumPro < trackResult.podiumPro || trackResult.podiumPro == -1)
                {
                    trackResult.podiumPro = result.podiumPro;
                    addToVictory = (result.podiumPro == 0);
                }
            }
            if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "expert")
            {
                if (result.podiumExpert < trackResult.podiumExpert || trackResult.podiumExpert == -1)
                {
                    trackResult.podiumExpert = result.podiumExpert;
                    addToVictory = (result.podiumExpert == 0);
                }
            }
            trackResults[trackId] = trackResult;
            RefreshResult(trackResult);            
        }
        else
        {
            // For a new track, a win counts at once. The first track ever recorded also advances
            // rookie, and the result is always sent to the server.
            addToVictory = (podium == 0);

            if (trackResults.Count == 0)
            {
                AchievementManager.Realize("rookie", 1, false);
            }
            trackResults.Add(trackId, result);
            serverUpdate = true;
            RefreshResult(result);
        }

        // Sends the merged record from the dictionary, not the raw race result.
        if (serverUpdate)
        {
            WebServices.Instance.UpdateHighScore(trackResults[trackId]);
        }
        Debug.Log("addtovictory::" + addToVictory);
        // Victory achievements get an absolute count: every known track whose stored position at
        // the current difficulty is 0. For example, wins on 3 tracks pass 3 to that difficulty's
        // champion achievement, with the last argument false, unlike the per-race calls.
        if (addToVictory)
        {

            int victoryCount = 0;
            foreach (StaticDataCollection.Track track in LANROREX_StaticData.GetAllTracks().Values)
            {

                if (trackResults.ContainsKey(track.sTrackId))
                {
                    if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "beginner" && trackResults[track.sTrackId].podiumBeginer == 0)
                    {
                        victoryCount++;
                    }
                    if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "professional" && trackResults[track.sTrackId].podiumPro == 0)
                    {
                        victoryCount++;
                    }
                    if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "expert")
                    {
                        Debug.Log("expert::"+track.sTrackId+"::"+trackResults[track.sTrackId].podiumExpert);
                        if (trackResults[track.sTrackId].podiumExpert==0)
                        {                            
                            victoryCount++;
                        }
                    }
                }
                else
                {
                    Debug.Log("dont contain " + track.sTrackId);
                }
            }
            if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "beginner")
            {
                Debug.Log("nb victoire en mode beginner:" + victoryCount);
                AchievementManager.Realize("amateur_champion", victoryCount, false);
            }
            if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "professional")
            {
                Debug.Log("nb victoire en mode professional:" + victoryCount);
                AchievementManager.Realize("pro_champion", victoryCount, false);
            }
            if (LANROREX_StaticData.GetCurSelectedDifficulty().sDifficulty == "expert")
            {
                Debug.Log("nb victoire en mode expert:" + victoryCount);
                AchievementManager.Realize("expert_champion", victoryCount, false);
            }
        }

        // The whole dictionary is rewritten as an array under trackResults. PlayerPrefs.Save is
        // then left to SaveAchievements, which returns early when no achievement changed.
        TrackResult[] trackResultsTable = new TrackResult[trackResults.Count];
        trackResults.Values.CopyTo(trackResultsTable, 0);
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream();
        binaryFormatter.Serialize(memoryStream, trackResultsTable);
        PlayerPrefs.SetString("trackResults", System.Convert.ToBase64String(memoryStream.GetBuffer()));

        SaveAchievements();
    }

    /// <summary>
    /// Needs trackResults created by LoadFromPlayerPrefs; republishes every stored track through
    /// RefreshResult.
    /// </summary>
    public static void UpdateResults()
    {
        foreach (TrackResult result in trackResults.Values)
        {            
                RefreshResult(result);                            
        }
    }
    /// <summary>
    /// Publishes one record under the saved profile's first and last name, or "Player" when no
    /// profile is saved, with fixed values for the other non-result arguments.
    /// </summary>
    private static void RefreshResult(TrackResult result)
    {
       
        string fullName = "Player";
        if (profileFacebook != null)
        {         
            fullName = profileFacebook.first_name + " " + profileFacebook.last_name;
        }    
        LANROREX_StaticData.AddPlayer(result.trackId, result.bestLap, result.bestTime, "player", fullName, string.Empty, 1, result.podiumBeginer, result.podiumPro, result.podiumExpert);
    }
    /// <summary>
    /// Each entry must be a dictionary with fbid, score, rank and displayName, and score must be a
    /// boxed long or the cast throws. The score is negated and divided by 100, so -6234 becomes
    /// 62.34. The server's rank is passed minus one.
    /// </summary>
    public static void FillGeneralRanking(List<object> results,string trackId)
    {          
        foreach (Dictionary<string, object> param in results)
         {
             GeneralRanking generalRanking = new GeneralRanking();
             
             generalRanking.fbid = (string)param["fbid"];
             generalRanking.bestTime = -(long)param["score"]/100f;    
             generalRanking.rank =System.Convert.ToInt32(param["rank"]);
             generalRanking.trackId = trackId;
             generalRanking.name = (string)param["displayName"];
             LANROREX_StaticData.AddPlayerGeneral(trackId, 0, generalRanking.bestTime, generalRanking.fbid, generalRanking.name, "http://graph.facebook.com/"+generalRanking.fbid+"/picture?type=square", generalRanking.rank-1, 0, 0, 0);             
         }           
        
    }
    /// <summary>
    /// Adds the logged-in user's own row, using the same score conversion and rank-minus-one. A
    /// rank of 0 returns without adding anything. Any other rank needs a saved profile, since its
    /// fbid and names are read directly.
    /// </summary>
    public static void AddUserToGeneral(Dictionary<string, object> result, string trackId)
    {
        Debug.Log("AddUserToGeneral:" + trackId);        
        int rank = System.Convert.ToInt32(result["rank"]);
        if (rank == 0)
        {            
            return;
        }
        LANROREX_StaticData.AddPlayerGeneral(trackId, 0, -(long)result["score"] / 100f, profileFacebook.fbid, profileFacebook.first_name + " " + profileFacebook.last_name, "http://graph.facebook.com/" + profileFacebook.fbid + "/picture?type=square", rank-1, 0, 0, 0);             
    }
    /// <summary>
    /// Ranks come from list order starting at 1, not from the server, and rows go through AddPlayer
    /// rather than AddPlayerGeneral. Names join firstName and lastName with a space.
    /// </summary>
    public static void FillFriendRanking(List<object> results, string trackId)
    {
        
        int rank = 1;
        foreach (Dictionary<string, object> param in results)
        {
            GeneralRanking generalRanking = new GeneralRanking();

            generalRanking.fbid = (string)param["fbid"];
            generalRanking.bestTime = -(long)param["score"]/100f;
            generalRanking.rank = rank;
            generalRanking.trackId = trackId;
            generalRanking.name = (string)param["firstName"] + " " + (string)param["lastName"];
            LANROREX_StaticData.AddPlayer(trackId, 0, generalRanking.bestTime, generalRanking.fbid, generalRanking.name,  "http://graph.facebook.com/" + generalRanking.fbid + "/picture?type=square", generalRanking.rank-1, 0, 0, 0);
            rank++;
        }        
        
    }
    /// <summary>
    /// Serializable progress record for one achievement, stored in the achievements dictionary
    /// under achievementId.
    /// </summary>
    [System.Serializable]
    public class Achievement
    {
        public string achievementId;
        public float progression;
        public float full;
        public bool incremental;
        public string googlePlayId;
        public string iosGameCenterId;
    
    }
    /// <summary>
    /// Writes only when AchievementManager.hasChanged is set, then clears it. Its PlayerPrefs.Save
    /// also flushes track results written earlier by SaveResult.
    /// </summary>
    public static void SaveAchievements()
    {
        if (!AchievementManager.hasChanged)
        {        
            return;
        }        
        Achievement[] achievementsTable = new Achievement[achievements.Count];
        achievements.Values.CopyTo(achievementsTable, 0);
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream();
        binaryFormatter.Serialize(memoryStream, achievementsTable);
        PlayerPrefs.SetString("achievements", System.Convert.ToBase64String(memoryStream.GetBuffer()));        
        PlayerPrefs.Save();
        AchievementManager.hasChanged = false;
    }
}
