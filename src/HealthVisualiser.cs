using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the hero's health into a UI Text on the object HPTextUIElement points to.
/// </summary>
public class HealthVisualiser : MonoBehaviour
{
	private float currentHealth;
	public GameObject HPTextUIElement;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void SetHealth(float hp)
	{
		currentHealth = hp;
		Debug.Log(hp.ToString());
		// Without a Text element assigned only the log line happens.
		if (HPTextUIElement)
		{
			HPTextUIElement.GetComponent<Text>().text = string.Format("HP: {0}", hp);
		}
	}
}
