/*
 * A physics projectile that a launcher points with SetDirection and then launches with Fire, which
 * pushes its Rigidbody once with m_Force. Each frame it runs the overridable Tick and counts down
 * an optional timer that calls DoTimeAction. When m_CanFlyOutLevel is set, it destroys itself as
 * soon as LevelBounds would wrap its position.
 */
using UnityEngine;

public class BaseProjectile : MonoBehaviour {

	public bool	m_CanFlyOutLevel = false;
	public bool m_Left = false;
	
	public Vector3 m_Force = new Vector3(1000f,0,0);

	public float m_GravityScale = 1;

	/// time in seconds which when reaches 0 will call DoTimeAction
	public float m_ActionTimer = -1;

	void Start () {
	}

	void Update ()
	{
		Tick ();

		// A negative timer means the timer is off. Once it drops below zero it stays negative, so
		// DoTimeAction fires only once each time the timer is set.
		if (m_ActionTimer >= 0)
		{
			m_ActionTimer -= Time.deltaTime;

			if (m_ActionTimer < 0)
			{
				DoTimeAction();
			}
		}

		if (m_CanFlyOutLevel && LevelBounds.Instance)
		{
			Vector3 oldPosition = transform.position;
			transform.position = LevelBounds.Instance.ScreenClampPos(transform.position);
			if (transform.position != oldPosition)
			{
				GameObject.Destroy(gameObject);
			}
		}
	}

	public virtual void Tick()
	{
	}
	
	void FixedUpdate()
	{
		Vector3 pos = transform.position;
		pos.z = 0;
		transform.position = pos;

		// The Rigidbody's own gravity plus (scale - 1) times gravity gives a total of scale times
		// gravity. For example, scale 1 adds nothing and scale 0 cancels gravity.
		rigidbody.AddForce((m_GravityScale - 1)*Physics.gravity*rigidbody.mass);
	}

	public void Fire()
	{
		this.GetComponent<Rigidbody>().AddForce(m_Force);
	}

	public void SetDirection(bool left)
	{
		if (left) 
		{
			// This flips m_Force itself, so two calls with true cancel out. It only affects Fire
			// if it is called before Fire.
			m_Force.x *= -1;
		}
	}
	
	protected virtual void DoTimeAction ()
	{
	}
}
