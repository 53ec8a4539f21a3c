using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Background music player; Start always begins playback, so the AudioSource must be assigned
/// before the scene starts.
/// </summary>
public class DelAudio : MonoBehaviour {
    public AudioSource m_Music;

    // Use this for initialization
    void Start () {
        //播放背景音乐
        m_Music.Play(); 
	}

    /// <summary>
    /// 停止音效
    /// </summary>
    public void StopSound() {
        // Pause keeps the playback position, so PlaySound resumes from where it stopped.
        m_Music.Pause();
    }
    public void PlaySound() {
        m_Music.Play();
    }
	
	
}
