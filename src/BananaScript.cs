/*
 * Weapon whose use runs the base projectile check, then plays its own SoundEvent.
 */
using UnityEngine;

public class BananaScript : WeaponBase
{
	void Start()
	{
		_soundEffect = transform.GetComponent<SoundEvent> ();
	}

    protected override void OnUse()
    {
        base.OnUse();
		_soundEffect.PlaySound(gameObject);

    }

	private SoundEvent _soundEffect;
}
