/*
 * Keeps one list of reusable instances per prefab in Pool, with the same indices. Callers ask
 * GetPoolObject for an index and activate what they receive. Start builds the lists, so no request
 * may come before it has run.
 */
using UnityEngine;
using System.Collections.Generic;
public class PoolPlayer : MonoBehaviour {
	public static PoolPlayer current;
	public GameObject[] Pool;
	public List<GameObject>[] _poolPlayer;


	/// <summary>
	/// Five inactive copies per prefab are made up front; Willgrow lets a pool grow past that.
	/// </summary>
	private int PoolCount =5;
	private bool Willgrow = true;
	
	void Awake()
	{
		current =this;
	}
	
	void Start () {
		_poolPlayer = new List<GameObject>[Pool.Length];
		for(int i=0;i< Pool.Length;i++)
		{
			_poolPlayer[i] = new List<GameObject>();
			for(int j=0; j< PoolCount;j++)
			{
				GameObject _obj = GameObject.Instantiate(Pool[i]) as GameObject;
				
				_obj.transform.position = new Vector3(-100f,0,0);
				// Strips Unity's (Clone) suffix so each copy carries its prefab's name.
				_obj.name = _obj.name.Replace("(Clone)",string.Empty);			
				
				_obj.SetActive(false);
				_poolPlayer[i].Add(_obj);
			}	
			
		}
	}

	public GameObject GetPoolObject(int index)
	{
		for(int i=0;i<_poolPlayer[index].Count;i++)
		{
			
			// An inactive object counts as free, so the caller must activate it to claim it;
			// otherwise the next call returns the same object.
			if(!_poolPlayer[index][i].activeInHierarchy)
			{
				return _poolPlayer[index][i];
			}
		}
		if(Willgrow)
		{
			GameObject _obj1= GameObject.Instantiate(Pool[index]) as GameObject;
			_obj1.name = _obj1.name.Replace("(Clone)",string.Empty);
			_poolPlayer[index].Add(_obj1);
			_obj1.SetActive(false);
			return _obj1;
		}
		
		// Reached only when Willgrow is false.
		return null;
	}

	public void _ShowText(string text,Vector3 pos,int color,int typemove,float time)
	{
		// Pool 7 must hold TextNew objects; SetUp runs before activation.
		GameObject _obj1= current.GetPoolObject(7) ;
		TextNew	d = _obj1.GetComponent<TextNew>();
		d.SetUp(pos,text,color,typemove,time);
		
		_obj1.SetActive(true);
	}
}
