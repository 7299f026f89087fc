/*
 * Handles taps on the pause panel: CheckTouchDown finds the touched collider by a 2D point test,
 * and checkGameObject dispatches on its name. It can close the panel, switch GamePlay states,
 * toggle music and sound effects, show the leaderboard or open a store page. Update is empty, so
 * CheckTouchDown has to be called from elsewhere.
 */
using UnityEngine;

public class ScreenPause : MonoBehaviour {
	public static ScreenPause current;
	public int _state;
	public GameObject PauseGame;
	public GameObject TextMusic;
	public GameObject TextSfx;

	void Awake()
	{
		current =this;
	}

	void Start()
	{
		// The music label starts in the On colours and the panel starts hidden.
		TextMusic.GetComponent<tk2dTextMesh>().color = Color.yellow;
		TextMusic.GetComponent<tk2dTextMesh>().color2 = Color.green;
		PauseGame.SetActive(false);
	}
	void Update () {
		
	}

	Collider2D[] hit = new Collider2D[1];
	public void CheckTouchDown()
	{
		if(Input.GetMouseButtonDown(0))
		{	
			
			Vector2 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// On a miss, selected keeps its old value. It is cleared after every hit, so that
			// value is null and checkGameObject returns at once.
			selected = Physics2D.OverlapPointNonAlloc(currentPos, hit) >= 1 ? hit[0].gameObject : selected;
			checkGameObject(selected);
			if (selected)
		    { 
				selected = null;
			}
			
		}
		
	}
	
	
	GameObject selected;
	public void checkGameObject(GameObject selected)
	{
		if (selected == null)
		{ 
			return ;
		}
		
		
		
		if(selected.transform.name.CompareTo("IconClose")==0)
		{
			// The panel is hidden before gameplay resumes.
			PauseGame.SetActive(false);
			GamePlay.current.ChangeState(GamePlay.current.STATE_GAMEPLAY,false);
		}
		else if(selected.transform.name.CompareTo("LD")==0)
		{
			GooglePlay.ShowLeaderboar();
		}
		else if(selected.transform.name.CompareTo("Rating")==0)
		{
			// Opens a fixed store page through Application.OpenURL.
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.defensegame");
		}
		
		else if(selected.transform.name.CompareTo("IconMusic")==0)
		{
			// Flips the shared flag, then rewrites the label and calls Commit so the new text
			// shows. Turning music on plays effect 0; turning it off stops all background sound.
			Sound.Instance.SoundMusic = !Sound.Instance.SoundMusic;
			if(Sound.Instance.SoundMusic){
				
				TextMusic.GetComponent<tk2dTextMesh>().text = "Music : On";
				TextMusic.GetComponent<tk2dTextMesh>().Commit();
				TextMusic.GetComponent<tk2dTextMesh>().color = Color.yellow;
				TextMusic.GetComponent<tk2dTextMesh>().color2 = Color.green;
				Sound.Instance.PlaySoundFX(0);
			}else
			{
				
				TextMusic.GetComponent<tk2dTextMesh>().text = "Music : Off";
				TextMusic.GetComponent<tk2dTextMesh>().Commit();
				TextMusic.GetComponent<tk2dTextMesh>().color = Color.white;
				TextMusic.GetComponent<tk2dTextMesh>().color2 = Color.grey;
				Sound.Instance.SoundBGALLStop();
			}
		}
		
		else if(selected.transform.name.CompareTo("IconSfx")==0)
		{
			// Same pattern for effects: turning them on plays effect 1, and turning them off plays
			// nothing.
			Sound.Instance.SoundSfx = !Sound.Instance.SoundSfx;
			if(Sound.Instance.SoundSfx){
				
				TextSfx.GetComponent<tk2dTextMesh>().text = "Sfx : On";
				TextSfx.GetComponent<tk2dTextMesh>().Commit();
				TextSfx.GetComponent<tk2dTextMesh>().color = Color.yellow;
				TextSfx.GetComponent<tk2dTextMesh>().color2 = Color.green;
				Sound.Instance.PlaySoundFX(1);
			}else
			{
				TextSfx.GetComponent<tk2dTextMesh>().text = "Sfx : Off";
				TextSfx.GetComponent<tk2dTextMesh>().Commit();
				TextSfx.GetComponent<tk2dTextMesh>().color = Color.white;
				TextSfx.GetComponent<tk2dTextMesh>().color2 = Color.grey;
			}
		}
		
		
		else if(selected.transform.name.CompareTo("Exit")==0)
		{
			// Exit only switches to the confirm-exit state; nothing quits here.
			GamePlay.current.ChangeState(GamePlay.current.STATE_CONFIRMEXIT,false);
		}
		else if(selected.transform.name.CompareTo("FreeDiamon")==0)
		{
			GamePlay.current.ChangeState(GamePlay.current.STATE_MYADS,false);
		}
		
	}
}
