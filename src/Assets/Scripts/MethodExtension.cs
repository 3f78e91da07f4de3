/*
 * Adds an AudioSource extension that assigns a clip and volume and plays it, returning false
 * without playing when nothing would be audible.
 */
using UnityEngine;

public static class MethodExtension
{
    /// <summary>
    /// 再生可能なオーディオクリップならば再生を行う
    /// 音量が0以下の場合は再生しない（Errorのログが出るのが嫌だったので）
    /// 
    /// 戻り値で再生の有無を返す
    /// </summary>
    /// <param name="audioSource"></param>
    /// <param name="audioClip"></param>
    /// <param name="volume"></param>
    /// <returns></returns>
    public static bool Play(this AudioSource audioSource, AudioClip audioClip = null, float volume = 1.0f)
    {
        // This check runs before the source is touched, so on a false return the source keeps its
        // previous clip and volume.
        if (audioClip == null || volume <= 0f)
        {
            return false;
        }

        audioSource.clip = audioClip;
        audioSource.volume = volume;
        audioSource.Play();

        return true;
    }
}
