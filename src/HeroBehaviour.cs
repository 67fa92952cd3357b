using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Player health, hit cooldown, shield check and the weapon set that is re-rolled on each level up.
/// Instance holds the last started hero.
/// </summary>
public class HeroBehaviour : MonoBehaviour
{
	
/// UI
	public GameObject m_CurrentWeapon;

	public static HeroBehaviour Instance;



	/// sounds
	SoundEvent _hitSound;
	SoundEvent _deathSound;
	
/// FX
	public GameObject HitEffect;
/// weapons
	public List <GameObject> m_GoodWeapons = new List<GameObject>();
	public List<GameObject> m_FunnyWeapons = new List<GameObject>();
	
	/// Pool from which to pull the random weapons
	public List<GameObject> m_WeaponPool = new List<GameObject>();



	/// <summary>
	/// Holds at most one weapon per slot; SetWeapon replaces an existing entry.
	/// </summary>
	public Dictionary<WeaponBase.EWeaponSlot, WeaponBase> m_WeaponSlots = new Dictionary<WeaponBase.EWeaponSlot, WeaponBase>();

/// health
	public float m_Health = 20;
	public float m_HitCountDown = .3f; /// small buff


	/// Death stuff
	public bool m_Death = false;
	


	void Start()
	{
		// Needs an object tagged "HP" with a HealthVisualiser; otherwise it throws on start.
		GameObject.FindGameObjectWithTag ("HP").GetComponent<HealthVisualiser> ().SetHealth (m_Health);
		Countdown.OnLevelUpEvent += new Countdown.OnLevelUpDelegate(OnLevelUp);
		ResetWeaponPool();
		WeaponBase.m_OnUseCallback += new WeaponBase.OnUseCallback(OnWeaponUse);

		Instance = this;

		foreach (SoundEvent se in this.transform.GetComponentsInChildren<SoundEvent>())
		{
			if (se.m_SoundEventName == "Hit")
			{
				_hitSound = se;
			}
			
			if (se.m_SoundEventName == "Death")
			{
				_deathSound = se;
			}
		}

		// Cleared after the subscriptions, so slots start empty until the first level up.
		m_WeaponSlots.Clear ();
	}

	void OnDestroy()
	{
		Countdown.OnLevelUpEvent -= new Countdown.OnLevelUpDelegate(OnLevelUp);
		WeaponBase.m_OnUseCallback -= new WeaponBase.OnUseCallback(OnWeaponUse);
	}

	void Update ()
	{
		
		// While dead, any key reloads scene 0 and the hit countdown stops ticking.
		if(m_Death && Input.anyKey)
		{
			/// absolute despicable way of retrying
			Application.LoadLevel(0);
		}
		else if(m_HitCountDown > 0)
		{
			m_HitCountDown -= Time.deltaTime;

			// Clamped to 0 so Hit sees a clean "ready" value.
			if(m_HitCountDown < 0)
			{
				m_HitCountDown = 0;
			}
		}
	}

	/// <summary>
	/// Registers the weapon in the slot and makes it the visible current weapon.
	/// </summary>
	void SetWeapon(GameObject weapon, WeaponBase.EWeaponSlot slot)
	{
		WeaponBase wep = weapon.GetComponent<WeaponBase>();

		if(wep != null)
		{
			if(m_WeaponSlots.ContainsKey(slot))
			{
				m_WeaponSlots.Remove(slot);
			}

			wep.SetWeaponSlot(slot);

			m_WeaponSlots.Add(slot, wep);
		}

		// Runs even when the object has no WeaponBase, and then OnWeaponUse dereferences null.
		OnWeaponUse (wep);
	}


	/// Destroys the current equipped weapons



	public void OnLevelUp(int level)
	{
		/// destroy equipped weapons

		/// Find all left over weapons on level up
		GameObject[] destroys;
		
		// Every object tagged "Weapon" must carry a WeaponBase, or the slot removal throws.
		destroys = GameObject.FindGameObjectsWithTag ("Weapon");

		for (int i = 0; i < destroys.Length; i ++) {
			m_WeaponSlots.Remove (destroys[i].GetComponent<WeaponBase>().m_WeaponSlot);
			Destroy (destroys[i]);
		}

		/// reset weapon pool
		ResetWeaponPool();

		// Needs an object tagged "Hand"; new weapons are parented to it.
		GameObject hand = GameObject.FindGameObjectWithTag("Hand");

		/// randomize
		for(WeaponBase.EWeaponSlot i = WeaponBase.EWeaponSlot.eWeaponSlot_A; i < WeaponBase.EWeaponSlot.eWeaponSlot_MAX; ++i)
		{
			/// random pull from the pool of weapons
			int weaponIndex = Random.Range (0, m_WeaponPool.Count);

			GameObject newWeapon = Instantiate (m_WeaponPool [weaponIndex], hand.transform.position, hand.transform.rotation) as GameObject;
			newWeapon.transform.parent = hand.transform;
			SetWeapon (newWeapon, i);

			// Drawing without replacement keeps one level's weapons distinct.
			m_WeaponPool.RemoveAt(weaponIndex);
			/// break if the weapon pool is 0
			if(m_WeaponPool.Count == 0)
				break;

			/// break if slot count is max is at 3 (want the player to be left without one weapon early on and collect new weapons)
			if(i >= WeaponBase.EWeaponSlot.eWeaponSlot_X)
				break;
		}
	}

	/// <summary>
	/// Pool is the good weapons followed by the funny ones; duplicates in the lists stay as
	/// duplicates.
	/// </summary>
	void ResetWeaponPool()
	{
		m_WeaponPool.Clear();
		m_WeaponPool.AddRange(m_GoodWeapons);
		m_WeaponPool.AddRange(m_FunnyWeapons);
	}

	/// <summary>
	/// Hides the previous weapon's renderer and shows the new one, so only the current weapon is
	/// drawn.
	/// </summary>
	public void OnWeaponUse(WeaponBase weapon)
    {
 
		if (m_CurrentWeapon != null && m_CurrentWeapon.GetComponent<Renderer> () != null) {
			m_CurrentWeapon.GetComponent<Renderer>().enabled = false;
		}

		m_CurrentWeapon = weapon.gameObject;
 
		if (m_CurrentWeapon != null && m_CurrentWeapon.GetComponent<Renderer> () != null) {
			m_CurrentWeapon.GetComponent<Renderer>().enabled = true;
		}
    }
 

	void OnTriggerEnter(Collider col)
	{
/// Hit		
		if (col.gameObject.tag == "Enemy") {
			Hit ();

			/// Call terracotta warriors / dragon
			TerracottaWarriorHandling t = col.gameObject.GetComponentInChildren<TerracottaWarriorHandling>();
			if(t)
			{
				t.PlaySlash();
			}
			
			// The dragon is looked up from the root because the collider may sit on a child part.
			DragonMovement d = col.transform.root.gameObject.GetComponentInChildren<DragonMovement>();
			if(d)
			{
				d.PlayAttack();
			}
		}
	}

	/// <summary>
	/// A held Shield blocks the hit entirely and leaves the cooldown untouched.
	/// </summary>
	public void Hit()
	{
		if (m_CurrentWeapon != null && m_CurrentWeapon.GetComponent <WeaponBase> () as Shield != null) {
						return;
				}

		// Each hit removes 1 health at most once per cooldown window, and none once dead.
		if (m_HitCountDown <= 0 && !m_Death) {
			m_Health --;

			_hitSound.PlaySound(this.gameObject,4f,4.5f);
			
			if (HitEffect) {
				Instantiate (HitEffect, this.transform.position, Quaternion.identity);
			}
			
			if (m_Health <= 0) {
				Death ();
			}
		}
		// Reset on every unblocked contact, so a steady overlap never gets past the cooldown.
		m_HitCountDown = .3f;
		
		GameObject.FindGameObjectWithTag ("HP").GetComponent<HealthVisualiser> ().SetHealth (m_Health);

	}

	/// <summary>
	/// Needs a child SoundEvent named "Death" and a PlayerMoveController under the same root.
	/// </summary>
	void Death()
	{
		_deathSound.PlaySound(this.gameObject,4f,4.5f);
		m_Death = true;
		this.transform.root.GetComponentInChildren<PlayerMoveController>().FreezePlayer(true);
	}

	public bool IsDead()
	{
		return m_Health <= 0;
	}
}
