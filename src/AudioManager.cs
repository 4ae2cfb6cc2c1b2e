/*
 * Plays a clip chosen by name. The first matching entry in audioClipName gives an index, and the
 * clip at that same index in audioClip is played on the attached AudioSource. An unknown name
 * plays nothing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    public string[] audioClipName;
    public AudioClip[] audioClip;

	public void Play(string clipName)
	{
		for(int n = 0; n < audioClipName.Length; n++)
		{
            if (clipName == audioClipName[n])
            {
                GetComponent<AudioSource>().clip = audioClip[n];
                GetComponent<AudioSource>().Play();
                break;
            }
        }
	}
}
