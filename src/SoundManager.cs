/*
 * Keeps one persistent audio object that plays looping background music and short effects from
 * three pools of five sources each. Other code reaches it through the lazy Instance lookup. Awake
 * builds all the sources and Start applies the saved volumes. Each Play call picks a clip by index
 * and drops the request when the index is out of range or every source in its pool is busy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    protected static SoundManager instance;

    AudioSource BGMsource;

    AudioSource[] SystemSEsources = new AudioSource[5];
    AudioSource[] BattleSEsources = new AudioSource[5];

    AudioSource[] LongSEsources = new AudioSource[5];


    public AudioClip[] BGM;

    public AudioClip[] SystemSE;
    public AudioClip[] BattleSE;

    public AudioClip[] LongSE;

    public SoundVolume volume = new SoundVolume();

    bool nowSE;

    /// <summary>
    /// Finds the manager on first use and caches it. If none exists, it logs an error and returns
    /// null.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (SoundManager)FindObjectOfType(typeof(SoundManager));

                if (instance == null)
                {
                    Debug.LogError("SoundManager Instance Error");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        // Counts the tagged objects so that a manager carried over from an earlier scene survives
        // and the newcomer is destroyed. Only the survivor is kept across scene loads.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("SoundManager");

        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }


        BGMsource = gameObject.AddComponent<AudioSource>();
        BGMsource.loop = true;

        // This is the starting level from SoundVolume; Start then replaces it with the saved
        // setting.
        BGMsource.volume = volume.BGM;





        for (int i = 0; i < SystemSEsources.Length; i++)
        {
            SystemSEsources[i] = gameObject.AddComponent<AudioSource>();
        }

        for (int i = 0; i < BattleSEsources.Length; i++)
        {
            BattleSEsources[i] = gameObject.AddComponent<AudioSource>();
        }

        for (int i = 0; i < LongSEsources.Length; i++)
        {
            LongSEsources[i] = gameObject.AddComponent<AudioSource>();
        }

    }


    private void Start()
    {
        // Saved volumes are integers that SetVolume divides by ten, so a setting of 7 plays at
        // 0.7.
        Instance.SetVolume(SavableSingleton<SaveData>.Instance.bgmVolume, SavableSingleton<SaveData>.Instance.seVolume);
    }

    /// <summary>
    /// A zero setting mutes a group and leaves its previous volume untouched, while any other value
    /// unmutes it at the new level. The battle, system and long effect sources all share the one
    /// effect setting.
    /// </summary>
    public void SetVolume(int bgmVolume, int seVolume)
    {
        //BGM
        if (bgmVolume == 0)
        {
            BGMsource.mute = true;
        }
        else
        {
            BGMsource.mute = false;
            BGMsource.volume = bgmVolume / 10f;
        }

        //SE
        foreach(var SystemSEsource in SystemSEsources)
        {
            if(seVolume == 0)
            {
                SystemSEsource.mute = true;
            }
            else
            {
                SystemSEsource.mute = false;
                SystemSEsource.volume = seVolume / 10f;
            }
        }
        foreach (var BattleSEsource in BattleSEsources)
        {
            if (seVolume == 0)
            {
                BattleSEsource.mute = true;
            }
            else
            {
                BattleSEsource.mute = false;
                BattleSEsource.volume = seVolume / 10f;
            }
        }
        foreach (var LongSEsource in LongSEsources)
        {
            if (seVolume == 0)
            {
                LongSEsource.mute = true;
            }
            else
            {
                LongSEsource.mute = false;
                LongSEsource.volume = seVolume / 10f;
            }
        }

    }


    public void PlayBGM(int index)
    {
        if (0 > index ||
            index >= BGM.Length)
        {
            return;
        }
        //同じBGMだったら再生しないように

        //ex)ショップボタンを押してもbgmが変わらない
        if (BGMsource.clip == BGM[index])
        {
            return;
        }

        BGMsource.Stop();
        BGMsource.clip = BGM[index];
        BGMsource.Play();
    }

    public void StopBGM()
    {
        BGMsource.Stop();

        // Clearing the clip lets a later PlayBGM with the same index pass the same-clip check and
        // start again.
        BGMsource.clip = null;

    }




    //FieldSE

    public void PlayBattleSE(int index)
    {
        //何かのSEが近くで同時再生しないように
        if (0 > index ||
            index >= BattleSE.Length || nowSE)
        {
            return;
        }


        // The nowSE flag is set here and cleared at the end of the frame by ReadyBattleSE. This
        // lets at most one battle effect start per frame, and a second request in that frame is
        // dropped.
        foreach(var BattleSEsource in BattleSEsources)
        {
            if (!BattleSEsource.isPlaying)
            {
                BattleSEsource.clip = BattleSE[index];
                BattleSEsource.Play();
                nowSE = true;
                StartCoroutine(ReadyBattleSE());
                return;
            }
        }

        

    }

    IEnumerator ReadyBattleSE()
    {
        yield return new WaitForEndOfFrame();
        nowSE = false;
    }

    public void PlaySystemSE(int index)
    {
        if (0 > index ||
            SystemSE.Length <= index)
        {
            return;
        }

        // The first idle source wins; with all five busy, the effect is silently skipped.
        foreach (var SystemSEsource in SystemSEsources)
        {
            if (!SystemSEsource.isPlaying)
            {
                SystemSEsource.clip = SystemSE[index];
                SystemSEsource.Play();
                return;
            }
        }

    }

    public void PlayLongSE(int index)
    {
        if (0 > index ||
            LongSE.Length <= index)
        {
            return;
        }

        foreach (var source in LongSEsources)
        {
            if (!source.isPlaying)
            {
                source.clip = LongSE[index];
                source.Play();
                return;
            }
        }
    }

    public void StopBattleSE()
    {
        foreach (var BattleSEsource in BattleSEsources)
        {
            BattleSEsource.Stop();
            BattleSEsource.clip = null;
        }
        
    }

    public void StopSystemSE()
    {
        foreach (var SystemSEsource in SystemSEsources)
        {
            SystemSEsource.Stop();
            SystemSEsource.clip = null;
        }
        
    }

    public void StopLongSE()
    {
        foreach(var source in LongSEsources)
        {
            source.Stop();
            source.clip = null;
        }
    }
}

/// <summary>
/// Holds volume and mute defaults; the manager reads its starting music level from BGM, and Init
/// restores every field to its default.
/// </summary>
[System.Serializable]
public class SoundVolume
{
    public float BGM = 1.0f;
    public float Voice = 1.0f;
    public float SE = 1.0f;

    public bool bgmMute;
    public bool seMute;

    public void Init()
    {
        BGM = 1.0f;
        Voice = 1.0f;
        SE = 1.0f;

        bgmMute = false;
        seMute = false;
    }

}
