using UnityEngine;

/// <summary>
/// Pushes a 2D rigidbody sideways from the horizontal axis and upward on each jump press.
/// </summary>
public class HeroMovement : MonoBehaviour
{
	public float m_MoveForce = 100f;
	public float m_JumpForce = 1000f;

	void Start () {
	}

	void Update () {
		float moveX = Input.GetAxis("Horizontal");
		if(moveX != 0)
		{
			// Force is added every frame the axis is held, scaled by the frame's share of a physics
			// step so the push per second does not depend on the frame rate; speed has no cap.
			rigidbody2D.AddForce(new Vector2(moveX * m_MoveForce * Time.deltaTime / Time.fixedDeltaTime, 0f));
		}

		if(Input.GetButtonDown("Jump"))
		{
			rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
		}
	}
}
