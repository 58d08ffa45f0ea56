/*
 * A sound object that destroys itself. SetAudioClip loads a clip from the Sound folder and sets
 * the lifetime to the clip's length. Update counts that lifetime down by each frame's time and
 * destroys the object when it reaches zero.
 */
using UnityEngine;

public class AudioTool : MonoBehaviour
{
    public AudioSource audioSource;
    /// <summary>
    /// This field is serialized, so the length that SetAudioClip writes on the prefab is copied
    /// into each instantiated copy. The value 2 applies until a clip sets it.
    /// </summary>
    [SerializeField]
    private float audioTime = 2;

    private void Update()
    {
        audioTime -= Time.deltaTime;

        if(audioTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void SetAudioClip(string audioName)
    {
        audioSource.clip = Resources.Load("Sound/" + audioName, typeof(AudioClip)) as AudioClip;
        audioTime = audioSource.clip.length;
    }
}
