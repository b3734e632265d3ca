/*
 * Plays FMOD Studio events chosen through the SoundName enum and controls bus volumes. SoundName
 * values index ListPathSound, so each member maps to the event path at the same position. Each
 * Play method creates an instance, places it at a GameObject, starts it and keeps it in a list.
 * Update drops instances that report STOPPED. The manager is reached through Instance and kept
 * across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using FMOD.Studio;
using FMODUnity;
using STOP_MODE = FMOD.Studio.STOP_MODE;
using FMOD;
using System.Transactions;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Order must match the Add calls in Awake, so a new sound is appended at the same position in
    /// both. For example, DEATH is 28 and reads the 29th path, event:/Death.
    /// </summary>
    public enum SoundName
    {
        RELOAD_GUN,
        SHOT_GUN,
        GOULE_AGGRO,
        WALKPERSO,
        SoundTest,
        AUDIO_TAPE1,
        AUDIO_TAPE2,
        AUDIO_TAPE3,
        AUDIO_TAPE4,
        AUDIO_TAPE5,
        AUDIO_TAPE6,
        SHOTSNIPER,
        SNIPERRELOAD,
        EMPTYGUN,
        SILENCEGUN,
        EJECTGUN,
        EJECTSNIPER,
        VOIXCARBROKEN,
        VOIXALONE,
        VOIXHEADSHOT,
        VOIXIWIILTAKE,
        VOIXLOOKINGGOOD,
        VOIXTAKETHAT,
        GRUMRUMGOULE,
        DOOR,
        BREATH,
        HURTS,
        AMBIANCEBASE,
        DEATH,
    }
    #region Singleton 
    private static SoundManager instance;

    /// <summary>
    /// Creates the GameObject on first access. AddComponent runs Awake at once, so the path list
    /// and buses are ready before the getter returns. instance is assigned only in this getter.
    /// </summary>
    public static SoundManager Instance { get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("Singleton " + typeof(SoundManager).Name);
                instance = obj.AddComponent<SoundManager>();
                
                // Keeps the manager and its running instance lists alive when scenes change.
                DontDestroyOnLoad(obj);
            }
            return instance;
        } 
    }
    #endregion
    
    /// <summary>
    /// Event paths indexed by (int)SoundName, filled once in Awake.
    /// </summary>
    List<string> ListPathSound = new List<string>();
    /// <summary>
    /// Started instances, kept so CleanListEvent can remove those that have stopped.
    /// </summary>
    List<EventInstance> ListStaticInstanceEvent = new List<EventInstance>();
    List<EventInstance> ListMouvingInstanceEvent = new List<EventInstance>();
    List<EventInstance> ListAmbianceInstanceEvent = new List<EventInstance>();


    //Variable compagnion FXVolume control
    private FMOD.Studio.Bus GeneralVolume;
    private FMOD.Studio.Bus FX;
    private FMOD.Studio.Bus Ambiance;
    private FMOD.Studio.Bus Voix;
    /// ///
    // MonoBehaviour section start  /////////////
    /// /// /// /// /// /// /// /// /// ///
    void Awake()
    {
        // Bus handles used by the SetVolume methods; these paths must exist in the loaded FMOD
        // banks.
        FX = RuntimeManager.GetBus("bus:/Master/Fx");
        Ambiance = RuntimeManager.GetBus("bus:/Master/Ambiance");
        GeneralVolume = RuntimeManager.GetBus("bus:/Master");
        Voix = RuntimeManager.GetBus("bus:/Master/voix");

        //faire une liste de tous les sons, le but etant d'éviter de mettre des int random qui ne seraient pas le bon son, 
        //ici on met les sons dans l'ordre d'index
        ListPathSound.Add("event:/Chargement_Gun");
        ListPathSound.Add("event:/ShotGunStandar");
        ListPathSound.Add("event:/GouleScreamRandom");
        ListPathSound.Add("event:/WalkPerso");
        ListPathSound.Add("event:/SoundTest");
        // Enum values 5 to 10 (AUDIO_TAPE1 to AUDIO_TAPE6) map to Tape0 to Tape5.
        ListPathSound.Add("event:/Audio_TapeEvent/Tape0");
        ListPathSound.Add("event:/Audio_TapeEvent/Tape1");
        ListPathSound.Add("event:/Audio_TapeEvent/Tape2");
        ListPathSound.Add("event:/Audio_TapeEvent/Tape3");
        ListPathSound.Add("event:/Audio_TapeEvent/Tape4");
        ListPathSound.Add("event:/Audio_TapeEvent/Tape5");
        ListPathSound.Add("event:/SniperShot");
        ListPathSound.Add("event:/SniperReload");
        ListPathSound.Add("event:/Emptygun");
        ListPathSound.Add("event:/SilenceGun");
        ListPathSound.Add("event:/Ejectwav");
        ListPathSound.Add("event:/EjectSnipe");
        ListPathSound.Add("event:/VoicecCarBroken");
        ListPathSound.Add("event:/VoiceIamAlone");
        ListPathSound.Add("event:/HeadShot");
        ListPathSound.Add("event:/IwiilTake");
        ListPathSound.Add("event:/LookingGood");
        ListPathSound.Add("event:/TakeThat");
        ListPathSound.Add("event:/GouleGruntRandom");
        ListPathSound.Add("event:/Door");
        ListPathSound.Add("event:/respiration");
        ListPathSound.Add("event:/Hurts");
        ListPathSound.Add("event:/AmbianceBase");
        ListPathSound.Add("event:/Death");

    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Pruning runs every frame, so the lists hold only instances that have not yet reported
        // STOPPED.
        CleanListEvent();
    }
    /// /// /// /// /// /// /// /// /// ///
    // MonoBehaviour section end /////////////
    /// /// /// /// /// /// /// /// /// ///

    //fonction pour creer un son
    public EventInstance PlayStaticSong(GameObject _go, SoundName e_SoundName)
    {
        //ajouter dans la liste un event instance
        ListStaticInstanceEvent.Add(RuntimeManager.CreateInstance(ListPathSound[(int)e_SoundName]));
        //set les pos 3d jsp
        ListStaticInstanceEvent[ListStaticInstanceEvent.Count - 1].set3DAttributes(RuntimeUtils.To3DAttributes(_go));
        //lancer l'event
        ListStaticInstanceEvent[ListStaticInstanceEvent.Count - 1].start();
        //jsp si vous avez besoin du dernier event instance crea
        return ListStaticInstanceEvent[ListStaticInstanceEvent.Count-1];
    }
    //fonction pour playscreammouving
    public EventInstance PlaymouvingSong(GameObject _go, SoundName e_SoundName)
    {

        // ajouter dans la liste l'event instance
        ListStaticInstanceEvent.Add(RuntimeManager.CreateInstance(ListPathSound[(int)e_SoundName]));
        //set pos 3d deja 
        ListStaticInstanceEvent[ListStaticInstanceEvent.Count - 1].set3DAttributes(RuntimeUtils.To3DAttributes(_go));
        //lancer l'event
        ListStaticInstanceEvent[ListStaticInstanceEvent.Count - 1].start();
        //attachine to gameobjet , pour la pos mais je sais pas si c'est vraiment utile
        RuntimeManager.AttachInstanceToGameObject(ListStaticInstanceEvent[ListStaticInstanceEvent.Count - 1], _go.transform, _go.GetComponent<Rigidbody>());
        // Unlike PlayStaticSong, the instance is attached to _go's transform, so FMOD keeps
        // updating its 3D position as the object moves. It is still tracked in
        // ListStaticInstanceEvent.
        return ListStaticInstanceEvent[ListStaticInstanceEvent.Count - 1];
    }

    /// <summary>
    /// Same as PlayStaticSong but tracked in ListAmbianceInstanceEvent; the position is set once
    /// and does not follow _go.
    /// </summary>
    public EventInstance PlayAmbianceStaticSong(GameObject _go,SoundName e_SoundName)
    {
        ListAmbianceInstanceEvent.Add(RuntimeManager.CreateInstance(ListPathSound[(int)e_SoundName]));
        ListAmbianceInstanceEvent[ListAmbianceInstanceEvent.Count - 1].set3DAttributes(RuntimeUtils.To3DAttributes(_go));
        ListAmbianceInstanceEvent[ListAmbianceInstanceEvent.Count - 1].start();
        return ListAmbianceInstanceEvent[ListAmbianceInstanceEvent.Count - 1];


    }
    /// <summary>
    /// Ambiance counterpart of PlaymouvingSong: the instance follows _go's transform.
    /// </summary>
    public EventInstance PlayAmbianceMouvingSong(GameObject _go, SoundName e_SoundName)
    {
        ListAmbianceInstanceEvent.Add(RuntimeManager.CreateInstance(ListPathSound[(int)e_SoundName]));
        ListAmbianceInstanceEvent[ListAmbianceInstanceEvent.Count - 1].set3DAttributes(RuntimeUtils.To3DAttributes(_go));
        ListAmbianceInstanceEvent[ListAmbianceInstanceEvent.Count - 1].start();
        RuntimeManager.AttachInstanceToGameObject(ListAmbianceInstanceEvent[ListAmbianceInstanceEvent.Count - 1], _go.transform, _go.GetComponent<Rigidbody>());
        return ListAmbianceInstanceEvent[ListAmbianceInstanceEvent.Count - 1];

    }


    // fonction pour set les differents volumes 

    public void SetVolumeAmbiance(float _Volume)
    {
        // FMOD bus volume is a linear factor: 0 silences and 1 is the level set in FMOD Studio.
        Ambiance.setVolume(_Volume);
    }
    public void SetVolumeFX(float _Volume)
    {
        FX.setVolume(_Volume);
    }
    public void SetVolumeGeneral(float _Volume)
    {
        GeneralVolume.setVolume(_Volume);
    }
    public void SetVolumeVoix(float _Volume)
    {
        Voix.setVolume(_Volume);
    }


    //fonction pour clean les list event
    void CleanListEvent()
    {
        // Removing at index i shifts the next entry into i, and the loop moves past it, so that
        // entry is checked on the next frame.
        for (int i = 0; i < ListStaticInstanceEvent.Count; i++)
        {
            if (SoundState(ListStaticInstanceEvent[i]) == FMOD.Studio.PLAYBACK_STATE.STOPPED)
            {
                ListStaticInstanceEvent.Remove(ListStaticInstanceEvent[i]);
            }
        }
        for (int i = 0; i < ListMouvingInstanceEvent.Count; i++)
        {
            if (SoundState(ListMouvingInstanceEvent[i]) == FMOD.Studio.PLAYBACK_STATE.STOPPED)
            {
                ListMouvingInstanceEvent.Remove(ListMouvingInstanceEvent[i]);
            }
        }
        for (int i = 0; i < ListAmbianceInstanceEvent.Count; i++)
        {
            if (SoundState(ListAmbianceInstanceEvent[i]) == FMOD.Studio.PLAYBACK_STATE.STOPPED)
            {
                ListAmbianceInstanceEvent.Remove(ListAmbianceInstanceEvent[i]);
            }
        }
    }
    //fonction si vous avez besoin du song state
    public FMOD.Studio.PLAYBACK_STATE SoundState(FMOD.Studio.EventInstance instance)
    {
        // Reads the playback state through the out parameter; CleanListEvent removes instances
        // reporting STOPPED.
        FMOD.Studio.PLAYBACK_STATE state;
        instance.getPlaybackState(out state);
        return state;
    }
}
