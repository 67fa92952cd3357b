/*
 * Weapon whose use turns on the Blur component of the MainCamera-tagged object and keeps it on for
 * m_DrunkTime seconds. Destroying the weapon during that time turns it off early.
 */
using UnityEngine;

public class BeerWeapon : WeaponBase
{
    public float m_DrunkTimeLeft;
    public float m_DrunkTime = 3.0f;

    void OnDestroy()
    {
        if (m_DrunkTimeLeft > 0.0f)
        {
            SetDrunk(false);
        }
    }

    protected override void OnUse()
    {
        SetDrunk(true);
    }

    protected override void Tick()
    {
        if (m_DrunkTimeLeft > 0.0f)
        {
            m_DrunkTimeLeft -= Time.deltaTime;
            // The countdown ends on the first frame that reaches zero or below.
            if (m_DrunkTimeLeft <= 0.0f)
            {
                SetDrunk(false);
            }
        }
    }


    private void SetDrunk(bool drunk)
    {
        if (drunk)
        {
            m_DrunkTimeLeft = m_DrunkTime;
        }

        // Skips the change when the camera has no Blur.
        Blur blur = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Blur>();
        if (blur)
        {
            blur.enabled = drunk;
        }
    }
}
