using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using RestKitAPI;
using RestKitData;


public class TestSave : MonoBehaviour {

	// Use this for initialization
	void Start () {        
        // Prints the saved profile's first name and the best lap of track "tid", each only if
        // saved.
        SaveDataManager.LoadFromPlayerPrefs();
        if (SaveDataManager.ProfileFacebook != null)
            Debug.Log(SaveDataManager.ProfileFacebook.first_name);
        if (SaveDataManager.TrackResults.ContainsKey("tid"))
            Debug.Log(SaveDataManager.TrackResults["tid"].bestLap);
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
    /// <summary>
    /// Writes a fixed profile that Start then reads back.
    /// </summary>
    private void SaveProfile()
    {
        ProfileFacebook profile = new ProfileFacebook();
        profile.fbid = "zvfevssr";
        profile.first_name = "toto";
        profile.last_name = "yo";
        SaveDataManager.ProfileFacebook = profile;
        Debug.Log("done");
    }
}
