/*
 * Collects the device's identity, platform, processor and language into a DeviceInfos record and
 * sends it for server registration. Register builds the record in a shared field. If a
 * notification status is saved, it reuses the stored token and sends at once. Otherwise it starts
 * a cloud-messaging registration, and the success or failure callback does the send. Register must
 * therefore run before either callback.
 */
using UnityEngine;
using System;
using RestKitAPI;
using DG.Tweening;
using RestKitData;

/// <summary>
///  register all informations of the device
/// </summary>
public class RegisterDevice : MonoBehaviour
{

    public const string LOC_FR = "fr";
    public const string LOC_EN = "en";
    void OnEnable()
    {
        DontDestroyOnLoad(gameObject);
    }
    void OnApplicationPause(bool isPaused)
    {
    } 
    private DeviceInfos deviceInfos;
    /// <summary>
    /// Returns the cached instance, or on first use searches the scene for one; if none exists it
    /// logs an error and returns null.
    /// </summary>
    public static RegisterDevice Instance
    {
        get
        {
            if (!instance)
            {
                // check if an API-instance is already available in the scene graph
                instance = FindObjectOfType(typeof(RegisterDevice)) as RegisterDevice;

                if (!instance)
                {
                    Debug.LogError("There needs to be one active RegisterDevice script on a GameObject in your scene.");
                }
            }

            return instance;
        }

    }
    private static RegisterDevice instance;

    public void Register()
    {     
        deviceInfos = new DeviceInfos();
        deviceInfos.udid = SystemInfo.deviceUniqueIdentifier;
        // The platform is picked by substring match on this combined OS and model string; e.g. a
        // model containing "iPad" gives "ios", and a string matching none of the three gives
        // "undefined".
        deviceInfos.osVersion = SystemInfo.operatingSystem+" "+ SystemInfo.deviceModel;
        if (deviceInfos.osVersion.Contains("Android"))
        {
            deviceInfos.platform = "android";
        }
        else if (deviceInfos.osVersion.Contains("iPhone"))
        {
            deviceInfos.platform = "ios";
        }
        else if (deviceInfos.osVersion.Contains("iPad"))
        {
            deviceInfos.platform = "ios";
        }
        else
        {
            deviceInfos.platform = "undefined";        
        }
        deviceInfos.processorType = SystemInfo.processorType;
        
        // Only an exact "FR" selects French; every other language falls back to English.
        if (Language.CurrentLanguage().ToString()!="FR")
        {
            Debug.Log("not fr");
            deviceInfos.lang = LOC_EN;            
        }
        else
        {
            deviceInfos.lang = LOC_FR;
        }
        deviceInfos.notificatioEnabled = false;
        deviceInfos.token = string.Empty;
        if (SaveDataManager.NotificationStatus)
        {
            if (SaveDataManager.DeviceInfos != null)
            {
                deviceInfos.token = SaveDataManager.DeviceInfos.token;
                deviceInfos.notificatioEnabled = SaveDataManager.DeviceInfos.notificatioEnabled;
            }
            SendToServer();
        }
        else
        {
            GoogleCloudMessagingManager.registrationSucceededEvent += RegisterSuccess;
            GoogleCloudMessagingManager.registrationFailedEvent += RegisterFail;
            GoogleCloudMessaging.register(ConfigReader.config["GCC_id"] as string);
        }      
    }
    /// <summary>
    /// Stores the returned token and marks notifications enabled. It also persists the status, so
    /// later Register calls take the saved-token path.
    /// </summary>
    public void RegisterSuccess(string reponse)
    {
        Debug.Log("register success::" + reponse);
        deviceInfos.token = reponse;
        deviceInfos.notificatioEnabled = true;
        SaveDataManager.NotificationStatus=true;
        SendToServer();      
    }
    public void RegisterFail(string reponse)
    {
        Debug.Log("register fail::" + reponse);
        SendToServer();       
    }
    /// <summary>
    /// Persists the record to SaveDataManager first, then calls the argument-less WebServices
    /// registration.
    /// </summary>
    private void SendToServer()
    {       
        SaveDataManager.DeviceInfos = deviceInfos;
        WebServices.Instance.RegisterDevice();        
    }

    void Update()
    {
    }
}
