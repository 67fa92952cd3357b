/*
 * Base for the weapons. Each frame it runs the subclass Tick and counts the cooldown down. When
 * the cooldown is at zero and the slot's Fire button is pressed, it restarts the cooldown, invokes
 * the static callback, calls OnUse and launches m_Projectile along the player's aim. SetWeaponSlot
 * supplies the button name that Update checks.
 */
using UnityEngine;

public class WeaponBase: MonoBehaviour
{
    public enum EWeaponSlot
    {
        eWeaponSlot_None = -1,
        /// <summary>
        /// Slots start at 1 so that A to Y map to Fire1 to Fire4.
        /// </summary>
        eWeaponSlot_A = 1,
        eWeaponSlot_B,
        eWeaponSlot_X,
        eWeaponSlot_Y,

        eWeaponSlot_MAX
    }

    public delegate void OnUseCallback(WeaponBase weaponBase);
    public static OnUseCallback m_OnUseCallback;

    public EWeaponSlot m_WeaponSlot = EWeaponSlot.eWeaponSlot_None;
    public float m_Cooldown = 1.0f;
    public GameObject m_Projectile;

    public float m_CurrentCooldown = 0.0f;

    private string m_InputEvent;

    // Use this for initialization
    void Start () 
    {
    }

	// Update is called once per frame
	void Update () 
    {
        Tick();

        // A press is read only on frames that begin with the cooldown already at zero, so the
        // frame that brings it down to zero cannot fire.
        if (m_CurrentCooldown > 0.0f)
        {
            m_CurrentCooldown -= Time.deltaTime;
            if (m_CurrentCooldown < 0.0f)
            {
                m_CurrentCooldown = 0.0f;
            }
        }
        else if(Input.GetButtonDown(m_InputEvent))
        {
            m_CurrentCooldown = m_Cooldown;
            m_OnUseCallback.Invoke(this);
            OnUse();
            LaunchProjectile();
        }
	}

    protected virtual void Tick()
    { }

    public void SetWeaponSlot(EWeaponSlot slot)
    {
        m_WeaponSlot = slot;
        m_InputEvent = WeaponSlotToInputString(slot);
    }

    private static string WeaponSlotToInputString(EWeaponSlot slot)
    {
        // For example, eWeaponSlot_X is 3 and gives "Fire3".
        return "Fire" + (int)slot;
    }

   // Called when an input event for the during affects this weapon, override this if we want something else other than a projectile instanced from the weapon (such as shields or etc.).
    protected virtual void OnUse()
    {
        if (m_Projectile == null)
        {
            Debug.Log("Weapon has no OnUseAction or projectile!");
        }
    }

    public void LaunchProjectile()
    {
        if(m_Projectile != null)
        {
            Vector3 aimDir = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMoveController>().GetAimDir();
            // Only an aim of exactly Vector3.left counts as flipped.
            bool flip = (aimDir == Vector3.left);
            Quaternion originalRotation = m_Projectile.transform.rotation;

            GameObject projectile = Instantiate(m_Projectile, transform.position, originalRotation) as GameObject;
            // The prefab rotation lasts only until LookAt turns the projectile to face along the
            // aim.
            projectile.transform.LookAt(projectile.transform.position + aimDir, Vector3.up);
            BaseProjectile projectileBehavior = projectile.GetComponent<BaseProjectile>();
            if (projectileBehavior != null)
            {
                projectileBehavior.SetDirection(flip);
                projectileBehavior.Fire();
            }
        }
    }
}
