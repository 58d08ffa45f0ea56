/*
 * Plays one-shot sounds for the start of a game and for button presses. Each call does nothing
 * when sound is off in player data. Otherwise it sets a clip on the shared AudioObj prefab and
 * spawns a copy of it under this object.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public void PlayGameStart()
    {
        if (GameData.playerData.isSoundOn == false)
            return;

        AudioTool audioTool = Resources.Load("AudioObj", typeof(AudioTool)) as AudioTool;
        audioTool.SetAudioClip("gamestart");
        Instantiate(audioTool, transform);
    }

    public void PlayButton()
    {
        if (GameData.playerData.isSoundOn == false)
            return;

        AudioTool audioTool = Resources.Load("AudioObj", typeof(AudioTool)) as AudioTool;
        audioTool.SetAudioClip("button");
        Instantiate(audioTool, transform);
    }
}
