/*
 * Shows a bonus counter as a white bold label centred on the object's on-screen position. Start
 * measures the sprite's screen height, Update refreshes the text from a GamePlay counter, and
 * OnGUI draws it.
 */
using UnityEngine;

public class IconInGame : MonoBehaviour {
	public int _id ;
	SpriteRenderer _SpriteRen;
	Vector2 size ;
	GUIStyle smallFont;
	string bonus ;
	Vector3 screenPosition;
	Vector3 screenPositionOrigin;
	float hight , width;
    float x0, x1, y0, y1;
    bool setUp = true;
    int tempsetup;


	void Start () {

		// The object's name sets _id only when it is one of these three names; otherwise the value
		// set in the Inspector is kept.
		if(gameObject.name.CompareTo("BG_Coin")==0){
			_id =1;
		}
		if(gameObject.name.CompareTo("BG_Diamon")==0){
			_id =2;
		}
		if(gameObject.name.CompareTo("BG_Blood")==0){
			_id=3;
		}

		_SpriteRen = gameObject.GetComponent<SpriteRenderer>();
		Vector3 p1 = Camera.main.WorldToScreenPoint (new Vector3 (_SpriteRen.bounds.min.x, _SpriteRen.bounds.max.y, 0));
		Vector3 p2 = Camera.main.WorldToScreenPoint (new Vector3 (_SpriteRen.bounds.max.x, _SpriteRen.bounds.min.y, 0));
		// The height is p1.y minus p2.y, the sprite's top-to-bottom size in screen pixels.
		Rect r = new Rect (p1.x, Screen.height - p1.y, p2.x - p1.x, p1.y - p2.y);

		hight = r.height;
		width = r.width;
		}
	
	void Update () {
			if(_id==1){
			bonus = "" + GamePlay.current._Coin.Get();
		}
		if(_id==2){
			bonus = "" + GamePlay.current._Coin.Get();
		}
		if(_id==3){
			bonus = "" + GamePlay.current._CoinKillEnemy.Get();
		}
	}
	void OnGUI () {

		if (setUp) {
			screenPositionOrigin = new Vector3(transform.position.x,transform.position.y,transform.position.z);
			screenPosition = Camera.main.WorldToScreenPoint(screenPositionOrigin);
			screenPosition.y = Screen.height - screenPosition.y;

            // The counter reaches 15 on the fifteenth OnGUI call, so the position and style are
            // recomputed only for the first fifteen calls and then frozen.
            if (tempsetup <= 20) tempsetup++;
            if (tempsetup >= 15) setUp = false;

			smallFont = new GUIStyle(GUI.skin.label);
			smallFont.font = AllGame.current.f;
			// Integer maths is used here, so a height of 30.7 gives 30*2/3 = 20.
			smallFont.fontSize = (int)(hight)*2/3;
			GUI.skin.label.alignment =  TextAnchor.MiddleCenter;
			smallFont.normal.textColor = Color.white;
			smallFont.fontStyle = FontStyle.Bold;
			// The box is wide enough for seven digits, and x0/y0 centre it on the icon.
			size = smallFont.CalcSize(new GUIContent("1000000"));

			x0 = screenPosition.x - size.x/2;
			y0 = screenPosition.y - 0.5f*size.y;
			x1 = size.x;
			y1 = size.y;
		}

		GUI.Label(new Rect(x0,y0,x1,y1),bonus,smallFont);
	}

}
