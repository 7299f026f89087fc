using UnityEngine;

/// <summary>
/// Walks down the board from where it was spawned and stops at the bottom edge of the screen.
/// When its blood runs out it goes back to the pool and counts as a kill.
/// </summary>
public class Enemy : MonoBehaviour {
	public int blood;

	public void Init(int type)
	{
		blood = 10 + 10 * type;
	}

	public void InitBoss(int type)
	{
		Init(type);
		blood *= 4;
	}

	void Update()
	{
		if(blood <= 0)
		{
			gameObject.SetActive(false);
			MainGame.current._countEnemy--;
			GamePlay.current._CoinKillEnemy.Add(1);
		}
		else if(transform.position.y > -4.5f)
		{
			// One unit a second.
			transform.position.y -= Time.deltaTime;
		}
	}
}
