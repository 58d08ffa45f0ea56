using UnityEngine;

public class PlayEndAudio : MonoBehaviour
{
    public AudioSource audioSource;

    /// <summary>
    /// Plays the attached AudioSource each time this object is enabled, unless sound is off.
    /// </summary>
    void OnEnable()
    {
        if (GameData.playerData.isSoundOn)
        {
            audioSource.Play();
        }
    }
}
