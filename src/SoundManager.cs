/*
 * Collects the SoundEvent components on its own object into a static lookup at start, so any code
 * can play a sound by name. Names that are not found are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    private static Dictionary<string, SoundEvent> m_SoundEvents;

    private void Start()
    {
        m_SoundEvents = new Dictionary<string,SoundEvent>();
        SoundEvent[] soundEvents = GetComponents<SoundEvent>();
        foreach (SoundEvent soundEvent in soundEvents)
        {
            // Dictionary.Add throws on a repeated name.
            m_SoundEvents.Add(soundEvent.m_SoundEventName, soundEvent);
        }
    }

    public static void PlaySound(string name,GameObject posObject = null, float volume = 4.0f)
    {
        if (m_SoundEvents.ContainsKey(name))
        {
            m_SoundEvents[name].PlaySound(posObject, volume);
        }
    }
}
