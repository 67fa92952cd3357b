/*
 * Weapon with only the base behaviour, so each use launches m_Projectile.
 */
using UnityEngine;

public class NormalGun : WeaponBase
{
}
