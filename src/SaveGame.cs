/*
 * Stores progress in PlayerPrefs under the fixed keys below and copies it to and from the fields
 * of GamePlay.current. Each _Int is written under its key plus a second key with Ex appended.
 * Loaddata checks the pair before using the value.
 */
using UnityEngine;

public class SaveGame : MonoBehaviour {
	public static SaveGame current;
	public int _count;
	string _dbCount = "cc8";
	
	public string _dbMaxLevel="M1";
	public string _dbCoin="C1";
	public string _dbSkill0="K0";
	public string _dbSkill1="K1";
	public string _dbSkill2="K2";
	public string _dbSkill3="K3";

	void Awake()
	{
		current =this;
	}
	public void SaveLevelSkill()
	{
		Savedata(GamePlay.current._levelSkill[0],_dbSkill0);
		Savedata(GamePlay.current._levelSkill[1],_dbSkill1);
		Savedata(GamePlay.current._levelSkill[2],_dbSkill2);
		Savedata(GamePlay.current._levelSkill[3],_dbSkill3);
	}

	public void LoadLevelSkill()
	{
		GamePlay.current._levelSkill[0]= Loaddata(_dbSkill0);
		GamePlay.current._levelSkill[1]= Loaddata(_dbSkill1);
		GamePlay.current._levelSkill[2]= Loaddata(_dbSkill2);
		GamePlay.current._levelSkill[3]= Loaddata(_dbSkill3);
	}

	public void SaveMaxLevel()
	{
		Savedata(GamePlay.current._LevelMax,_dbMaxLevel);
	}

	public void LoadMaxLevel()
	{
		GamePlay.current._LevelMax = Loaddata(_dbMaxLevel);
	}

	public void SaveCoin()
	{
		Savedata(GamePlay.current._Coin,_dbCoin);
	
	}

	public void LoadCoin()
	{
		GamePlay.current._Coin =Loaddata(_dbCoin);
	}

	public bool IsFirstPlayGame()
	{
		// True when the count key has never been written.
		if(!PlayerPrefs.HasKey(current._dbCount))
		{
			return true;
		}
		return false;
	}
	public void SaveItemInt(int value,string db)
	{
		PlayerPrefs.SetInt(db,value);
	}

	public int LoadItemInt(string db)
	{
		// Missing keys read as PlayerPrefs' default of 0.
		return PlayerPrefs.GetInt(db);
	}


	public void SaveCount()
	{
		PlayerPrefs.SetInt(_dbCount,_count);
	}

	public int LoadCount()
	{
		_count = PlayerPrefs.GetInt(_dbCount);
		return _count;
	}

	public void Savedata(_Int data,string name)
	{

		PlayerPrefs.SetInt(name,data.Get());
		PlayerPrefs.SetInt(name+"Ex",data.GetNativeEx());
		
	}		
	
	
	public _Int Loaddata(string name)
	{
		
		int value = PlayerPrefs.GetInt(name) ;
		int value2 = PlayerPrefs.GetInt(name+"Ex");
		// Every load adds a new _Int component to this GameObject.
		_Int a = this.gameObject.AddComponent<_Int>( );
		a.Set(0);
		// The value is kept when it equals the Ex value minus _Int.rad, when _count is 0, or when
		// the value is 0. Missing keys read 0, so a first load passes. Otherwise the result is -1
		// and the static _Int.Hack is set.
		if(value == value2-_Int.rad || _count ==0||value ==0)
		{
			a.Set(value);
			
		}else
		{
			a.Set(-1);
			_Int.Hack =true;
		}

		return a;		
	}
}
