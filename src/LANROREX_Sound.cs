/*
 * Keeps the game's AudioClips by name and tracks two sets of playing sources: pausable sounds,
 * which follow pause, pitch and the sound volume setting, and music, which follows the music
 * volume setting. The global volumes come from the integer PlayerPrefs keys CfgSound and CfgMusic
 * (default 1), so each source's volume is its own fVolume times 0 or 1. Update drops finished
 * pausable sounds only while time is running, so paused sources are kept for UnpauseAllSound.
 */
using UnityEngine;
using System.Collections.Generic;

public class LANROREX_Sound : MonoBehaviour {
  
  // Member variables
  public AudioClip[]              acSounds;
  private Dictionary<string, AudioClip> dAudioClips;
  [HideInInspector]
  public float                  fGlobaleSoundVolume;
  [HideInInspector]
  public float                  fGlobaleMusicVolume;

  private List<AdditionnalCollection.Sound>   alPausableSound;
  private List<AdditionnalCollection.Sound>   alMutableMusic;
  private List<AdditionnalCollection.Sound>   alDeletedPausableSound;

  /// <summary>
  /// Init can run from Awake or lazily from GetSoundByName, whichever comes first; this flag makes
  /// it run once.
  /// </summary>
  private bool AlreadyInit           = false;
  
  #region Initialiser


  private void Awake() {
    if(!AlreadyInit) {
      Init();
    }
    
  }
  
  private void Init() {
    AlreadyInit = true;

    dAudioClips = new Dictionary<string, AudioClip>();
    alPausableSound = new List<AdditionnalCollection.Sound>();
    alDeletedPausableSound = new List<AdditionnalCollection.Sound>();
    alMutableMusic = new List<AdditionnalCollection.Sound>();
    
    // Clips are keyed by asset name; two clips with the same name make Dictionary.Add throw.
    for(int _i=0, _iLength = acSounds.Length ; _i < _iLength ; _i++) {
      dAudioClips.Add(acSounds[_i].name,acSounds[_i]);
    }
    
    fGlobaleSoundVolume = PlayerPrefs.GetInt("CfgSound",1);
    fGlobaleMusicVolume = PlayerPrefs.GetInt("CfgMusic",1);
  }
    
  
  void Update () {
    // While timeScale is 0, paused sources are not playing and would look finished, so cleanup
    // waits until time runs again.
    if(Time.timeScale != 0) {
      alDeletedPausableSound.Clear();
      foreach(AdditionnalCollection.Sound _as in alPausableSound) {
        if(_as.asSource != null && !_as.asSource.isPlaying) {
          _as.asSource.Stop();
          alDeletedPausableSound.Add(_as);
        }
      }
      
      // Removal happens in a second pass because the list cannot change during the foreach above.
      foreach(AdditionnalCollection.Sound _as in alDeletedPausableSound) {
        alPausableSound.Remove(_as);
      }
    }
  }
  
  /// <summary>
  /// Drops entries whose AudioSource is null; the index advances only when nothing was removed, so
  /// consecutive null entries are all caught.
  /// </summary>
  public void ClearSounds() {
    int _i=0;
    while(_i < alPausableSound.Count) {
      if(alPausableSound[_i].asSource == null) {
        alPausableSound.RemoveAt(_i);
      }else {
        _i++;
      }
    }
  }
  
  //cette methode permet d'effectuer des actions lorsqu'il y a changement de l'etat du son (muet ou fort)
  public void MuteSoundChanged() {
    fGlobaleSoundVolume = PlayerPrefs.GetInt("CfgSound",1);
    foreach(AdditionnalCollection.Sound _as in alPausableSound) {
      _as.asSource.volume = _as.fVolume*fGlobaleSoundVolume;
    }
  }
  
  public void MuteMusicChanged() {
    fGlobaleMusicVolume = PlayerPrefs.GetInt("CfgMusic",1);
    foreach(AdditionnalCollection.Sound _as in alMutableMusic) {
      _as.asSource.volume = _as.fVolume*fGlobaleMusicVolume;
    }
  }
  
  public void AddMutableMusic(AdditionnalCollection.Sound asMusic) {
    alMutableMusic.Add(asMusic);
  }
  
  #endregion
  
  public AudioClip GetSoundByName(string _sSoundName) {
    
    if(!AlreadyInit) {
      Init();
    }
    
    if(dAudioClips.ContainsKey(_sSoundName)) {
      return dAudioClips[_sSoundName];
    }
    
    // Unknown names fall back to the clip registered as "_default"; if none is registered, the
    // indexer throws KeyNotFoundException.
    Debug.LogWarning("SOUND NOT REGISTERED : "+_sSoundName);
    return dAudioClips["_default"];
  }
  
  public bool Contains(string _sSoundName) {
    return dAudioClips.ContainsKey(_sSoundName);
  }
  
  public void TimeScaleChange(float _fTimeScale) {
    foreach(AdditionnalCollection.Sound _as in alPausableSound) {
      _as.asSource.pitch = _fTimeScale;
    }
  }
    
  public void AddSoundToPausable(AdditionnalCollection.Sound _asSound) {
    if(!alPausableSound.Contains(_asSound)) {
      alPausableSound.Add(_asSound);
    }
  }
    
  public void RemoveSoundFromPausable(AdditionnalCollection.Sound _asSound) {
    alPausableSound.Remove(_asSound);
  }
  
  public void StopAllSound() {
          foreach(AdditionnalCollection.Sound _as in alPausableSound) {
            _as.asSource.Stop();
          }
          alPausableSound.Clear();
  }
  
  public void PauseAllSound() {
          foreach(AdditionnalCollection.Sound _as in alPausableSound) {
            _as.asSource.Pause();
          }
  }
  
  /// <summary>
  /// The playback time is read before Play and written back after, so each sound continues from
  /// where it was. Volume is reapplied and pitch reset to the sound's own fPitch, replacing any
  /// value set by TimeScaleChange.
  /// </summary>
  public void UnpauseAllSound() {
          float _fTime;
          foreach(AdditionnalCollection.Sound _as in alPausableSound) {
            _fTime = _as.asSource.time;
            _as.asSource.Play();
            _as.asSource.volume = _as.fVolume*fGlobaleSoundVolume;
            _as.asSource.time = _fTime;
            _as.asSource.pitch = _as.fPitch;
          }
  }
  
  /// <summary>
  /// Only flips the field between 0 and 1; running sources keep their volume until something such
  /// as UnpauseAllSound reapplies it.
  /// </summary>
  public void MuteSound() {
    if(fGlobaleSoundVolume == 1)
      fGlobaleSoundVolume = 0;
    else
      fGlobaleSoundVolume = 1;
  }
  
  public void MuteMusic() {
    if(fGlobaleMusicVolume == 1)
      fGlobaleMusicVolume = 0;
    else
      fGlobaleMusicVolume = 1;
  }
  
  /// <summary>
  /// Sets the global AudioListener volume, which affects all audio independently of the per-source
  /// volumes above.
  /// </summary>
  public void DisableSound(bool _bDisabled) {
    AudioListener.volume = _bDisabled ? 0 : 1;
  }
}
