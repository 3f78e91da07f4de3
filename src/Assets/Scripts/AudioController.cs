/*
 * Static audio hub that plays music and sound effects by name. Each name maps through one of the
 * two tables to a clip index and a per-clip volume. The public source and clip fields must be
 * assigned before any call, because every method uses them directly. currentBGM holds the playing
 * track's index, or -1 for none, so PlayBGM skips a track that is already playing. FadeOutBGM runs
 * a coroutine through CoroutineHandler that lowers the volume each frame and then stops the
 * source. Sound effects go to the first idle source in SEsources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    public static AudioSource BGMsource;
    public static AudioSource[] SEsources;
    public static AudioClip[] BGMclips;
    public static AudioClip[] SEclips;
    /// <summary>
    /// PlayBGM compares against this value, so after Reset or StopBGM even the same track starts
    /// again.
    /// </summary>
    static private int currentBGM = -1;
    static private float BGMvolume;
    static private float BGMdecreaseSpeedPerFrame;
    static private string currentBGMName;

    /// <summary>
    /// Each entry is a clip index into BGMclips paired with its starting volume.
    /// </summary>
    static private readonly Dictionary<string, (byte, float)> bgmIdxTable = new Dictionary<string, (byte, float)> {
        ["悪巧み"] = (0, 1f),
        ["魔女っ子"] = (1, 0.7f),
        ["Specification"] = (2, 0.8f),
        ["DogDays"] = (3, 1f),
        ["怪しい舞踏会"] = (4, 0.8f),
        ["タロットカード"] = (5, 0.8f),
        ["クモ怪人"] = (6, 0.5f),
        ["pappa"] = (7, 0.8f),
        ["じゃんじゃん"] = (8, 0.6f),
        ["冷蔵庫"] = (9, 1f),
        ["環境音"] = (10, 1f),
        ["Dove"] = (11, 0.9f),
        ["Daisy"] = (12, 1f),
    };

    static private readonly Dictionary<string, (byte, float)> seIdxTable = new Dictionary<string, (byte, float)> {
        // 発信, 着信, 通話受理, 通話終了
        ["発信"] = (0, 0.4f),
        ["着信"] = (1, 0.8f),
        ["通話受理"] = (2, 0.8f),
        ["通話終了"] = (3, 0.4f),
        // 平手打ち, 決定, ノイズ, ヒーロー, チーン
        ["平手打ち"] = (4, 1f),
        ["決定"] = (5, 1f),
        ["ノイズ"] = (6, 0.7f),
        ["ヒーロー"] = (7, 1f),
        ["チーン"] = (8, 1f),
        // 胸倉, アタック54, 締め上げる, パワーアップ, かわいい動き, 間抜け, 詠唱, スタッ, コンコン, ガタガタ, 怪しい, プチプチ, 心音, 決定2
        ["胸倉"] = (9, 1f),
        ["アタック54"] = (10, 1f),
        ["締め上げる"] = (11, 1f),
        ["パワーアップ"] = (12, 1f),
        ["かわいい動き"] = (13, 1f),
        ["間抜け"] = (14, 1f),
        ["詠唱"] = (15, 0.4f),
        ["スタッ"] = (16, 1f),
        ["コンコン"] = (17, 1f),
        ["ガタガタ"] = (18, 1f),
        ["怪しい"] = (19, 1f),
        ["プチプチ"] = (20, 1f),
        ["心音"] = (21, 1f),
        ["決定2"] = (22, 1f)
    };
    /// <summary>
    /// Only the index is cleared; currentBGMName keeps its value, so ReStartBGM can still look it
    /// up afterwards.
    /// </summary>
    public static void Reset()
    {
        currentBGM = -1;
    }
    public static void PlayBGM(string bgmName)
    {
        if (!bgmIdxTable.ContainsKey(bgmName))
        {
            Debug.LogError("invalid bgm name");
            return;
        }
        var (bgmIdx, initialVolume) = bgmIdxTable[bgmName];
        // A repeat request for the current track leaves playback and volume untouched.
        if (currentBGM != bgmIdx)
        {
            currentBGM = bgmIdx;
            currentBGMName = bgmName;
            BGMvolume = initialVolume;
            BGMsource.Play(BGMclips[bgmIdx], initialVolume);
        }
    }
    /// <summary>
    /// Resumes whatever clip the source holds and restores currentBGM from the stored name, so a
    /// PlayBGM call must have come first for the table lookup.
    /// </summary>
    public static void ReStartBGM()
    {
        BGMsource.Play();
        currentBGM = bgmIdxTable[currentBGMName].Item1;
    }
    public static void StopBGM()
    {
        BGMsource.Stop();
        currentBGM = -1;
    }
    public static void FadeOutBGM()
    {
        // Spreads the current volume over 60 steps; for example, 0.8 drops by about 0.0133 a frame
        // and reaches 0 after about 60 frames.
        BGMdecreaseSpeedPerFrame = BGMvolume / 60;
        CoroutineHandler.StartStaticCoroutine(Fadeout());
    }
    public static void PlaySE(string seName)
    {
        // This reserved name stops every sound effect instead of playing one.
        if (seName == "停止")
        {
            StopAllSE();
            return;
        }
        if (!seIdxTable.ContainsKey(seName))
        {
            Debug.LogError("invalid se name");
            return;
        }
        var (seIdx, volume) = seIdxTable[seName];
        // Uses the first source that is not playing; if all of them are busy, the effect is
        // dropped without a log.
        for (int i = 0; i < SEsources.Length; i++)
        {
            if (!SEsources[i].isPlaying)
            {
                SEsources[i].Play(SEclips[seIdx], volume);
                break;
            }
        }
    }
    public static void StopAllSE()
    {
        for (int i = 0; i < SEsources.Length; i++)
        {
            if (SEsources[i].isPlaying)
            {
                SEsources[i].Stop();
            }
        }
    }
    public static string GetCurrentBGMName()
    {
        return currentBGMName;
    }
    /// <summary>
    /// The volume is written before each yield and lowered after it. Once the volume reaches 0 or
    /// below, it is zeroed and the source stops. BGMvolume stays at 0 until PlayBGM starts a
    /// different track.
    /// </summary>
    static private IEnumerator Fadeout()
    {
        while (BGMvolume > 0)
        {
            BGMsource.volume = BGMvolume;
            yield return null;
            BGMvolume -= BGMdecreaseSpeedPerFrame;
        }
        BGMsource.volume = 0;
        BGMvolume = 0;
        BGMdecreaseSpeedPerFrame = 0;
        BGMsource.Stop();
    }

    /// <summary>
    /// Each call adds another component, while RemoveSwingingDistortion destroys only the one that
    /// GetComponent returns.
    /// </summary>
    public static void AddSwingingDistortion()
    {
        BGMsource.gameObject.AddComponent(typeof(SwingingDistortion));
    }

    public static void RemoveSwingingDistortion()
    {
        GameObject.Destroy(BGMsource.gameObject.GetComponent<SwingingDistortion>());
    }
}
