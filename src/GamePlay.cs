using UnityEngine;

/// <summary>
/// Holds the player's totals and the game state: loads them at the start, shows each state's
/// screen and hands the frame on to the part that the state runs.
/// </summary>
public class GamePlay : MonoBehaviour {
	public static GamePlay current;
	public int STATE_GAMEPLAY = 0, STATE_PAUSEGAME = 1, STATE_WIN = 2, STATE_UPDATESKILL = 3, STATE_IAP = 4, STATE_HELP = 5, STATE_CONFIRMEXIT = 6, STATE_MYADS = 7;
	public int _state;
	public _Int _Coin;
	public _Int _CoinKillEnemy;
	public _Int _LevelMax;
	public _Int[] _levelSkill = new _Int[4];
	public int _Level;
	public int _stepTutorial;
	public GameObject BanTay;

	void Awake()
	{
		current = this;
	}

	void Start()
	{
		// The tutorial runs on the first play only; past 100 it is done.
		_stepTutorial = SaveGame.current.IsFirstPlayGame() ? 0 : 101;
		SaveGame.current.LoadCount();
		SaveGame.current.LoadMaxLevel();
		SaveGame.current.LoadCoin();
		SaveGame.current.LoadLevelSkill();
		// Once the count is above 0, later starts check each value against its Ex key.
		SaveGame.current._count++;
		SaveGame.current.SaveCount();
		_CoinKillEnemy = gameObject.AddComponent<_Int>();
		_Level = _LevelMax.Get();
		// A level past the table plays a random layout from those after the tutorial.
		MainGame.current._LevelRandom = _Level >= 0 && _Level < _Define.WaveEnemy.Length ? _Level : Random.Range(_Define._LevelTutorial + 1, _Define.WaveEnemy.Length);
		MainGame.current.GetCountEnemy(MainGame.current._LevelRandom);
		ChangeState(STATE_GAMEPLAY, false);
	}

	void Update()
	{
		if(_state == STATE_GAMEPLAY)
		{
			MainGame.current.StateUpdateMainGame();
		}
		else if(_state == STATE_PAUSEGAME)
		{
			ScreenPause.current.CheckTouchDown();
		}
	}

	/// <summary>
	/// Records the state and shows its screen. The other states have no screen in this code.
	/// </summary>
	public void ChangeState(int state, bool effect)
	{
		_state = state;
		if(state == STATE_PAUSEGAME)
		{
			ScreenPause.current.PauseGame.SetActive(true);
		}
		ScreenUpdateSkill.current.gameObject.SetActive(state == STATE_UPDATESKILL);
		ScreenWin.current.gameObject.SetActive(state == STATE_WIN);
	}

	public void _ShowMeesergerText(string text, Vector3 pos, int color, int typemove, float time)
	{
		PoolPlayer.current._ShowText(text, pos, color, typemove, time);
	}
}
