using UnityEngine;

/// <summary>
/// Event hooks that ask SoundManager to play a clip by name. Play uses audioName or a passed name,
/// and PlayLoop passes true as the second argument.
/// </summary>
public class EventPlayAudio : MonoBehaviour {

    public string audioName;

    public void Play() {
        Singleton<SoundManager>.Instance.PlayAudio(audioName);
    }
    public void Play(string _audioName) {
        Singleton<SoundManager>.Instance.PlayAudio(_audioName);
    }
    public void PlayLoop() {
        Singleton<SoundManager>.Instance.PlayAudio(audioName, true);
    }
}
