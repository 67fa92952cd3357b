/*
 * Weapon whose use spawns a start effect, plays a pop sound and freezes the player under the root.
 * After m_TeleportTimeout seconds it moves the whole root to a random TeleportManager point, snaps
 * the camera, plays the end effect and sound, and unfreezes the player. Destroying the weapon
 * during the wait does the teleport at once, so the player is not left frozen.
 */
using UnityEngine;

public class TeleportBombBehavior : WeaponBase
{
    public float m_TeleportTimeout = 1.0f;
    public float m_TeleportTimeoutLeft;

    public GameObject StartEffect;
    public GameObject EndEffect;

    private SoundEvent _popSound;

    void Start()
    {
        _popSound = transform.GetComponentInChildren<SoundEvent>();
    }

    void OnDestroy()
    {
        if (m_TeleportTimeoutLeft > 0.0f)
        {
            SetHeroPosition(TeleportManager.GetTeleportPoint());
        }
    }

    protected override void OnUse()
    {
        m_TeleportTimeoutLeft = m_TeleportTimeout;

        if (StartEffect)
        {
            Instantiate(StartEffect, transform.position, Quaternion.identity);
        }

        _popSound.PlaySound(gameObject);
        transform.root.GetComponentInChildren<PlayerMoveController>().FreezePlayer(true);
    }

    protected override void Tick()
    {
        if (m_TeleportTimeoutLeft > 0.0f)
        {
            m_TeleportTimeoutLeft -= Time.deltaTime;
            if (m_TeleportTimeoutLeft <= 0.0f)
            {
                SetHeroPosition(TeleportManager.GetTeleportPoint());
            }
        }
    }

	private void SetHeroPosition(Vector3 newPos)
	{
		transform.root.position = newPos;
		CameraController camera = transform.root.GetComponent<CameraController>();
        if (camera != null)
        {
            camera.ForceUpdatePosition();
        }
		if(EndEffect)
		{
			// This runs after the root has moved, so the effect appears at the destination.
			Instantiate(EndEffect, transform.position, Quaternion.identity);
		}
		
		_popSound.PlaySound(gameObject);
		transform.root.GetComponentInChildren<PlayerMoveController>().FreezePlayer(false);
    }
}
