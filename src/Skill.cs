using UnityEngine;

/// <summary>
/// A cast element: deals dame to each active enemy near _positionTarget, then goes back to the pool.
/// </summary>
public class Skill : MonoBehaviour {
	public int _style;
	public int _moveSkill;
	public int _Lv;
	public int dame;
	public Vector3 _positionTarget;

	public void InitSkill()
	{
		foreach(GameObject a in PoolPlayer.current._poolPlayer[2])
		{
			float x = a.transform.position.x - _positionTarget.x, y = a.transform.position.y - _positionTarget.y;
			// Near is within one unit, the size of an enemy.
			if(a.activeInHierarchy && x * x + y * y <= 1)
			{
				a.GetComponent<Enemy>().blood -= dame;
			}
		}
		Invoke("Hide", 0.5f);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}
}
