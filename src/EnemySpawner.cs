/*
 * Spawns random enemy prefabs at random listed positions on a randomized timer, alternating the
 * direction handed to each new enemy. A live count caps the number of enemies; it rises on each
 * spawn and falls on every EnemyBehavior death event. On level-up it also spawns the dragon every
 * m_DragonEveryXLevels levels. The static event subscriptions made in Start are removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour
{

	/// enemy
   	public List<GameObject> m_Enemies; 
	public List<Vector3> m_SpawnPos = new List<Vector3>();

	public float m_CurrentSpawnTimer;
	public float m_MinSpawnTimer = .5f;
	public float m_MaxSpawnTimer = 1.5f;
	public int m_MaxEnemies = 30;


	/// boss / dragon
	public GameObject m_Dragon;
	public Vector3 m_DragonSpawnPos;
	public int m_DragonEveryXLevels = 5;

	public bool m_Left;
	public int m_AmountOfEnemies;
	
	void Start () {
		Countdown.OnLevelUpEvent += new Countdown.OnLevelUpDelegate(OnLevelUp);
		EnemyBehavior.OnDeathEvent += new EnemyBehavior.OnDeath(OnDeath);
		m_CurrentSpawnTimer = Random.Range(m_MinSpawnTimer,m_MaxSpawnTimer);
	}

	void OnDestroy()
	{
		Countdown.OnLevelUpEvent -= new Countdown.OnLevelUpDelegate(OnLevelUp);
		EnemyBehavior.OnDeathEvent -= new EnemyBehavior.OnDeath(OnDeath);

		m_CurrentSpawnTimer = Random.Range(m_MinSpawnTimer,m_MaxSpawnTimer);

	}

	// Update is called once per frame
	void Update ()
	{
		m_CurrentSpawnTimer -= Time.deltaTime;

		// While the cap is reached, the timer keeps running negative, so a spawn happens on the
		// first frame a slot frees up.
		if(m_CurrentSpawnTimer <= 0 && m_AmountOfEnemies < m_MaxEnemies)
		{
			Spawn();
			m_CurrentSpawnTimer = Random.Range(m_MinSpawnTimer,m_MaxSpawnTimer);
		}
	}


	void Spawn()
	{

		if (m_Enemies.Count > 0) {
			/// random monster
			int enemyIndex = Random.Range (0, m_Enemies.Count);

			/// random spawn position
			int spawnIndex = Random.Range(0,m_SpawnPos.Count);


			// Needs at least one entry in m_SpawnPos and an EnemyDumbMoveController on every enemy
			// prefab.
			GameObject newEnemy = Instantiate (m_Enemies [enemyIndex], m_SpawnPos [spawnIndex], m_Enemies [enemyIndex].transform.rotation) as GameObject;
			newEnemy.GetComponent<EnemyDumbMoveController> ().SetDirection (m_Left);
			/// handle is left or right position vice - versa

			m_AmountOfEnemies ++;
		}
		// The direction toggles even when m_Enemies is empty, so consecutive spawns face alternate
		// ways.
		m_Left = !m_Left;
	}



	//DrawGizmo
	void OnDrawGizmos ()
	{
		foreach(Vector3 pos in m_SpawnPos)
		{
			Gizmos.DrawSphere(pos, 1f);
		}

		Gizmos.DrawSphere(m_DragonSpawnPos, 1f);
	}

	public void OnDeath(bool score)
	{
		// Any EnemyBehavior death lowers the count, not only deaths of enemies spawned here.
		m_AmountOfEnemies --;
	}

	public void OnLevelUp(int level)
	{
		// Level 0 is skipped. With the default of 5, a dragon appears at levels 5, 10, 15 and so
		// on.
		if(level != 0 && level % m_DragonEveryXLevels == 0)
		{
			Instantiate (m_Dragon, m_DragonSpawnPos, transform.rotation);
		}
	}
}
