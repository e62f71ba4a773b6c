/*
 * Exposes the scene's audio sources to other scripts through a static instance.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource[] AudioList;

    public static AudioManager inst;

    private void Awake()
    {
        inst = this;
    }
}
