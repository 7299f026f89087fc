/*
 * Runs one level of play: each frame StateUpdateMainGame advances the tutorial prompts, releases
 * enemy waves from _Define.WaveEnemy on a timer, declares the win once _countEnemy is zero, and
 * polls for a tap. A tap is resolved by a 2D physics point test. Touching a named object is
 * dispatched by its name in checkGameObject, while touching empty space casts the selected
 * element's skill at the touch point through CreateSkill. Skills and enemies come from PoolPlayer
 * pools, and shared progress (coins, skill levels, max level, tutorial step) lives on
 * GamePlay.current. _countEnemy must be above zero before updates begin, or the first frame wins
 * at once.
 */
using UnityEngine;
using System;

public class MainGame : MonoBehaviour {
	public int _LevelRandom;
	public Sprite[] SprAR;
	public WebCamTexture mCamera;
	public GameObject plane;
	public GameObject map;
	public int _countEnemy;
	Vector3 tempVec;
	/// <summary>
	/// Index 0 to 3 of the chosen element; it indexes _levelSkill, _Define.PlayerSkill and
	/// ActiveSkillChoose, and starts at 0.
	/// </summary>
	int _StyleSkill;
	bool AR;
	public GameObject IconInMapInGame;
	public GameObject IconPauseGame;
	public static MainGame current;
	public GameObject[] ActiveSkillChoose;
	/// <summary>
	/// Index of the next wave in _Define.WaveEnemy[_LevelRandom]; it only ever increases here.
	/// </summary>
	public int indexwav;

	/// <summary>
	/// Currenttime starts at 3 against Maxtime 5, so the first wave arrives after 2 seconds.
	/// </summary>
	float Maxtime = 5f;
	float Currenttime = 3;
	/// <summary>
	/// One-slot buffer for OverlapPointNonAlloc, so only one collider per tap is considered.
	/// </summary>
	Collider2D[] hit = new Collider2D[1];
	void Awake()
	{
		current = this;
		// Built in Awake so the AR toggle can Play and Stop it later.
		mCamera = new WebCamTexture();
	}

	void Start()
	{

		AR = false;
		plane = GameObject.Find ("Plane");
		plane.SetActive(false);

		WebCamDevice[] devices = WebCamTexture.devices;
		// With no webcam the AR button is disabled, so it can never be tapped.
		if (devices.Length <= 0)
		{
			GameObject.Find("AR").SetActive(false);
		}
		SetActiveSkillChoose(_StyleSkill);
	}
	public void StateUpdateMainGame()
	{
		// Step 0 shows the first hint, moves BanTay and moves to step 1; later steps advance in
		// CreateSkill and checkGameObject.
		if(GamePlay.current._stepTutorial<99)
		{
			if(GamePlay.current._stepTutorial==0)
			{
				GamePlay.current._ShowMeesergerText("Touch screen\n to create Skill",new Vector3(0,-2.5f,-10),1,2,1000);
				GamePlay.current.BanTay.transform.position = new Vector3(0,-1,-10);
				GamePlay.current._stepTutorial=1;
			}
		}
		

		Currenttime += Time.deltaTime;
		// After a spawn the timer resets to 0, giving 5 s to the next wave. If only the last wave
		// remains (indexwav equals Length-1), it resets to -3, giving 8 s. With 4 waves, waves 0,
		// 1 and 2 come 5 s apart and wave 3 comes 8 s after wave 2.
		if(Currenttime>=Maxtime && indexwav< _Define.WaveEnemy[_LevelRandom].Length)
		{
			CreateEnemy(_LevelRandom,indexwav);
			indexwav++;
			if(indexwav == _Define.WaveEnemy[_LevelRandom].Length -1)
			{ Currenttime = -3;}
			else Currenttime =0;

		}
		// Winning the current max level unlocks and saves the next one; replaying an earlier level
		// does not. Currenttime goes back to 3 for the next level.
		if(_countEnemy==0)
		{
			Currenttime =3;
			if(GamePlay.current._Level ==GamePlay.current._LevelMax.Get())
			{GamePlay.current._LevelMax.Add(1);
				SaveGame.current.SaveMaxLevel();
			}
			Sound.Instance.PlaySoundBG(1);
			ScreenWin.current._isWin =true;
			GamePlay.current.ChangeState(GamePlay.current.STATE_WIN,false);
		}
		CheckTouchDown();

	}

	public void CheckTouchDown()
	{
		if(Input.GetMouseButtonDown(0))
		{	
			Vector2 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// On a miss, selected keeps its old value. It is cleared after every hit, so that
			// value is null and an empty tap reaches CreateSkill. Touching any collider, named or
			// not, casts no skill.
			selected = Physics2D.OverlapPointNonAlloc(currentPos, hit) >= 1 ? hit[0].gameObject : selected;
			checkGameObject(selected);
			if(selected ==null )
			{
				CreateSkill();
			}
			if (selected)
			{ 
				selected = null;
			}

		}

	}

	GameObject selected;
	/// <summary>
	/// The parameter shadows the field of the same name. Dispatch is by exact object name, so the
	/// scene objects must keep these names.
	/// </summary>
	public void checkGameObject(GameObject selected)
	{
		if (selected == null)
		{
			return ;
		}

		// Lua, Doc, Loc and Bang select elements 0 to 3; Loc also moves tutorial step 2 to 3.
		if(selected.transform.name.CompareTo("Lua")==0)
		{
			_StyleSkill =0;
			SetActiveSkillChoose(_StyleSkill);
		}else if(selected.transform.name.CompareTo("Doc")==0)
		{
			_StyleSkill =1;
			SetActiveSkillChoose(_StyleSkill);
		}
		else if(selected.transform.name.CompareTo("Loc")==0)
		{
			_StyleSkill =2;
			SetActiveSkillChoose(_StyleSkill);
			if(GamePlay.current._stepTutorial==2)
			{
				GamePlay.current._ShowMeesergerText("Touch screen\n to create Skill",new Vector3(0,-2.5f,-10),1,2,1000);
				GamePlay.current.BanTay.transform.position = new Vector3(0,-1,-10);
				GamePlay.current._stepTutorial=3;
			}
		}
		else if(selected.transform.name.CompareTo("Bang")==0)
		{
			_StyleSkill =3;
			SetActiveSkillChoose(_StyleSkill);
		}
		else if(selected.transform.name.CompareTo("IconPause")==0)
		{
			// Pause and the coin shop open only once _stepTutorial is above 100.
			if(GamePlay.current._stepTutorial>100){
				GamePlay.current.ChangeState(GamePlay.current.STATE_PAUSEGAME,false);
		}
		}
		else if(selected.transform.name.CompareTo("AR")==0)
		{
			// On: the webcam feed shows on the plane at the origin instead of the map, with sprite
			// SprAR[1]. Off: the map returns, the camera stops, and the plane is parked at z -20
			// and hidden.
			AR =!AR;
			if(AR)
			{
				plane.SetActive(true);
				mCamera.Play();
				map.SetActive(false);
				plane.GetComponent<Renderer>().material.mainTexture =mCamera;
				plane.transform.position =new Vector3(0,0,0);
				GameObject.Find("AR").GetComponent<SpriteRenderer>().sprite = SprAR[1];
			}else
			{
				map.SetActive(true);
				mCamera.Stop();
				plane.transform.position =new Vector3(0,0,-20);
				plane.SetActive(false);
				GameObject.Find("AR").GetComponent<SpriteRenderer>().sprite = SprAR[0];
			}

		}
		else if(selected.transform.name.CompareTo("button_on")==0)
		{
			// Blocked at steps 1, 2, 3 and 9. At step 4 it advances to 5 and schedules Tutorial4
			// by its string name, so renaming that method breaks the call without an error.
			if(GamePlay.current._stepTutorial!=1 && GamePlay.current._stepTutorial!=2 && GamePlay.current._stepTutorial!=3 && GamePlay.current._stepTutorial!=9 )
			{
				GamePlay.current.ChangeState(GamePlay.current.STATE_UPDATESKILL,false);
				if(GamePlay.current._stepTutorial==4)
				{
					GamePlay.current._ShowMeesergerText("Fire : Very high damge\n X damge",new Vector3(0,-2.5f,-10),0,2,1000);
					GamePlay.current._stepTutorial=5;
					Invoke("Tutorial4",0.5f);

				}
			}

		}
		else if(selected.transform.name.CompareTo("BG_Coin")==0)
		{
			if(GamePlay.current._stepTutorial>100){
				GamePlay.current.ChangeState(GamePlay.current.STATE_IAP,false);
			}
		}else if(selected.transform.name.CompareTo("IconHelp")==0)
		{
			if(GamePlay.current._stepTutorial!=1 && GamePlay.current._stepTutorial!=2 && GamePlay.current._stepTutorial!=3)
			GamePlay.current.ChangeState(GamePlay.current.STATE_HELP,false);
		}

	}

	public void  Tutorial4()
	{
		// IconDoc must be active, or Find returns null.
		GamePlay.current.BanTay.transform.position = GameObject.Find("IconDoc").transform.position;
	}
	public void CreateSkill()
	{

		// Pool 0 gives the skill and pool 6 a second object at the same point. Both are activated
		// at once, so the pool will not hand them out again.
		GameObject a = PoolPlayer.current.GetPoolObject(0);
		a.SetActive(true);

		Skill skill = a.GetComponent<Skill>();

		// The element's level picks the row of _Define.PlayerSkill; movement and damage come from
		// the columns _MoveSkill and _DameSkill.
		int level = GamePlay.current._levelSkill[_StyleSkill].Get();
		skill._style = _StyleSkill;
		skill._moveSkill = _Define.PlayerSkill[_StyleSkill][level][_Define._MoveSkill];
		skill._Lv = level;
		skill.dame = _Define.PlayerSkill[_StyleSkill][level][_Define._DameSkill];
		tempVec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		tempVec.z = 0;
		skill._positionTarget = tempVec;

		skill.transform.position =  tempVec;
		skill.InitSkill();

		GameObject b = PoolPlayer.current.GetPoolObject(6);
		b.SetActive(true);
		b.transform.position = tempVec;

		Sound.Instance.PlaySoundFXLoop(_StyleSkill);

		// Each cast costs one coin.
		AddCoin(-1);
		if(GamePlay.current._stepTutorial< 99)
		{	
			// Step 1 becomes 2 after the first cast, and step 3 becomes 4 after a cast with the
			// new element. The two checks cannot both fire in one call.
			if(GamePlay.current._stepTutorial==1)
			{
				GamePlay.current._ShowMeesergerText("Change Skill\n with 4 element",new Vector3(0,-2.5f,-10),1,2,1000);
				GamePlay.current.BanTay.transform.position = GameObject.Find("Loc").transform.position;
				GamePlay.current._stepTutorial=2;
			}
			if(GamePlay.current._stepTutorial==3)
			{
				GamePlay.current._ShowMeesergerText("Update your skill",new Vector3(0,-2.5f,-10),1,2,1000);
				GamePlay.current.BanTay.transform.position = GameObject.Find("button_on").transform.position;
				GamePlay.current._stepTutorial=4;
			}
		}
	}
	public void AddCoin(int value)
	{
		GamePlay.current._Coin.Add(value);
	}
	public void CreateEnemy(int level,int wav)
	{
		int r;
		// Every wave but the last spawns regular enemies at random x in [-2, 2] and y in [5.1,
		// 5.8]; the last spawns bosses at (0, 5, 0).
		if(wav<= _Define.WaveEnemy[level].Length -2)
		{

			for(int i=0;i< _Define.WaveEnemy[level][wav][_Define._NUMBE_ENEMY];i++)
			{
				GameObject a = PoolPlayer.current.GetPoolObject(2);
				float x =UnityEngine.Random.Range(-2f,2f);
				a.transform.position =new Vector3(x,5+UnityEngine.Random.Range(0.1f,0.8f),0);
				Enemy enemy = a.GetComponent<Enemy>();
				a.SetActive(true);
				// Other levels shift the table type by the level: level 10 with type 1 gives 10 +
				// 1 - 2 = 9.
				if(level<=_Define._LevelTutorial)
				{
					r= _Define.WaveEnemy[level][wav][_Define._TYPE_ENEMY];
				}else
				{
					r= _Define.WaveEnemy[level][wav][_Define._TYPE_ENEMY] ;
					r=GamePlay.current._Level + r -2;
				}
				enemy.Init(r);
			}

		}
		else
		{
			for(int i=0;i< _Define.WaveEnemy[level][wav][_Define._NUMBE_ENEMY];i++)
			{
				GameObject a = PoolPlayer.current.GetPoolObject(2);
				float x =UnityEngine.Random.Range(-2f,2f);
				a.transform.position =new Vector3(0,5,0);
				Enemy enemy = a.GetComponent<Enemy>();
				a.SetActive(true);
				r= _Define.WaveEnemy[level][wav][_Define._TYPE_ENEMY];
				if(level<=_Define._LevelTutorial)
				{
					r= _Define.WaveEnemy[level][wav][_Define._TYPE_ENEMY];
				}else
				{
					r= _Define.WaveEnemy[level][wav][_Define._TYPE_ENEMY] ;
					r=GamePlay.current._Level + r -2;
				}
				enemy.InitBoss(r);
			}
		}


	}

	public void SetActiveSkillChoose(int index)
	{
		// Needs at least four entries and an index of 0 to 3.
		for(int i=0;i<4;i++)
		{
			ActiveSkillChoose[i].SetActive(false);
		}
		ActiveSkillChoose[index].SetActive(true);
	}
	/// <summary>
	/// Sums every wave's count column; waves of 3, 4 and 1 give 8.
	/// </summary>
	public void GetCountEnemy(int level)
	{
		_countEnemy=0;
		for(int i=0;i<_Define.WaveEnemy[level].Length;i++)
		{
			_countEnemy += _Define.WaveEnemy[level][i][_Define._NUMBE_ENEMY];
		}

	}

}
