/*
 * Plays the clip at Resources Audio/ named after the sound type, through an AudioSource added in
 * Awake.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private AudioSource source;

    private void Awake()
    {
        source = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySound(Audio_Type_Enum type)
    {
        source.PlayOneShot(Resources.Load<AudioClip>("Audio/" + type));
    }
}
