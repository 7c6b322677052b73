using UnityEngine;

/// <summary>
/// 声音：0 是背景音乐，1-3 是音效
/// </summary>
public class AudioPlay : MonoBehaviour
{
    public AudioSource[] audioSource;

    public void isplayFinc(int i)
    {
        if (i >= 0 && i < audioSource.Length)
        {
            audioSource[i].Play();
        }
    }
}
