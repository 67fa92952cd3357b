using UnityEngine;

/// <summary>
/// A named sound: each PlaySound makes a one-shot object with an AudioSource playing m_Clip, which
/// removes itself when the clip ends.
/// </summary>
public class SoundEvent : MonoBehaviour
{
    public string m_SoundEventName;
    public AudioClip m_Clip;

    /// <summary>
    /// Plays at posObject's position, or at this object's when posObject is null.
    /// </summary>
    public void PlaySound(GameObject posObject = null, float volume = 1f, float minDistance = 1f)
    {
        GameObject oneShot = new GameObject(m_SoundEventName);
        oneShot.transform.position = (posObject ? posObject : gameObject).transform.position;

        AudioSource source = oneShot.AddComponent<AudioSource>();
        source.clip = m_Clip;
        source.volume = volume;
        source.minDistance = minDistance;
        source.Play();

        Destroy(oneShot, m_Clip.length);
    }
}
