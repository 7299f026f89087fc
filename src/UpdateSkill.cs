/*
 * Draws stat text beside a skill-upgrade icon, scaling fonts and offsets to the sprite's on-screen
 * size. Awake measures the sprite in screen pixels and sets shared static values. Start picks an
 * id from the object's name; if no name matches, _id keeps its existing value. On each GUI pass,
 * OnGUI reads the current tab index and that tab's skill level to build labels, and only ids 4 and
 * 5 draw anything.
 */
using UnityEngine;

public class UpdateSkill : MonoBehaviour {
   private string ms=" ";

   public static GUIStyle smallFont ;

   public float hight;
   public float width;
   public  SpriteRenderer _SpriteRen;
   public  int _id;
   private Vector2 size;
   private Vector2 sizecost;
   private  Vector3 screenPosition;
   public static float _YYForBGCoinUnderSkill;
   public static int _MAXLEVELEACHSKILLOFEACHSTYLE;
   private string bonus;
   private string cost;
   private int templevel;
   private float x0, y0, x1, y1;
   private int _cost;

    void Awake() {
        _SpriteRen=gameObject.GetComponent<SpriteRenderer>();
         Vector3 a=  Camera.main.WorldToScreenPoint(new Vector3(_SpriteRen.bounds.min.x,_SpriteRen.bounds.max.y,0));
         Vector3 b=  Camera.main.WorldToScreenPoint(new Vector3(_SpriteRen.bounds.max.x,_SpriteRen.bounds.min.y,0));
         // The sprite's top-left and bottom-right corners are converted to screen points, and y is
         // flipped because screen y grows upward while GUI y grows downward, so the height is
         // a.y-b.y.
         Rect a1=new Rect(a.x,Screen.height-a.y,b.x-a.x,a.y-b.y);
        if(transform.name.CompareTo("Skill0")==0)
        {
            // Only the object named Skill0 sets this shared value, which is its sprite height in
            // world units.
            _YYForBGCoinUnderSkill=_SpriteRen.bounds.max.y-_SpriteRen.bounds.min.y;  
        }
         hight=a1.height;
         // Labels are placed 2*width to the right of the transform's screen point, which is one
         // sprite width plus 2 pixels.
         width=(a1.width/2)+1;
         // This is computed with integer division, e.g. 20 level rows and 4 skills per style give
         // 5.
         _MAXLEVELEACHSKILLOFEACHSTYLE=_Define.PlayerSkill[0].Length/_Define._NumberSkillForEachStyle;
    }
	// Use this for initialization
	void Start () {
        if(transform.name.CompareTo("Skill0")==0)
        {
	        _id=0;
        }
        if(transform.name.CompareTo("Skill1")==0)
        {
	        _id=1;
        }
        if(transform.name.CompareTo("Skill2")==0)
        {
	        _id=2;
        }
        if(transform.name.CompareTo("Skill3")==0)
        {
            _id=3;
        }
        if(transform.name.CompareTo("IconDame")==0)
        {
            _id=4;
        }
        if(transform.name.CompareTo("IconSpec")==0)
        {
            _id=5;
        }

	
	}
    public static bool setUp=true;

    void OnGUI()  {
        // A new style is built on every GUI pass and stored in a static field, so the last
        // instance that draws leaves its settings there.
        smallFont = new GUIStyle(GUI.skin.label);
        smallFont.font =AllGame.current.f;
        // For example, a sprite 60 pixels tall gives a font size of 20.
        smallFont.fontSize = (int)hight/3;
        GUI.skin.label.alignment =TextAnchor.MiddleLeft;
        smallFont.normal.textColor = Color.white;
        smallFont.fontStyle=FontStyle.Bold;
        setUp=false;
        size= smallFont.CalcSize(new GUIContent("x999"));
        screenPosition = Camera.main.WorldToScreenPoint (transform.position);   
        screenPosition.y=Screen.height-screenPosition.y;
        if(_id<4)
        {}
        else if(_id==4)
        {//damage

            smallFont.fontSize =2*(int)hight/3;
            ms="damge : "+_Define.PlayerSkill[ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill][GamePlay.current._levelSkill[ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill].Get()][_Define._DameSkill];
            size= smallFont.CalcSize(new GUIContent(ms));
            GUI.Label(new Rect(screenPosition.x+2*width, screenPosition.y-hight , size.x, size.y), ms,smallFont);
            // At the last row index of tab 0, the code shows MAX instead of reading the row after
            // it.
            if( GamePlay.current._levelSkill[ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill].Get()==_Define.PlayerSkill[0].Length-1)
            {
                   ms="MAX";
            }else{
                      ms="next     : "+_Define.PlayerSkill[ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill][GamePlay.current._levelSkill[ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill].Get()+1][_Define._DameSkill];

            }
            size= smallFont.CalcSize(new GUIContent(ms));
            smallFont.normal.textColor = Color.gray;
            // The next-level line is drawn one text height lower, in gray.
            GUI.Label(new Rect(screenPosition.x+2*width, screenPosition.y-hight +size.y, size.x, size.y), ms,smallFont);
        }
        else if(_id==5)
        {
            smallFont.fontSize =(int)hight/2;
            int __lv=GamePlay.current._levelSkill[ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill].Get();
            if(ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill==0)//ave
                {ms=""+(__lv+5)+"%x"+(((__lv+_MAXLEVELEACHSKILLOFEACHSTYLE)/_MAXLEVELEACHSKILLOFEACHSTYLE)+1)+"damge"; }
            else if(ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill==1)//heal
                {ms=""+(__lv+5)+"%\n-"+(__lv+1)+"% blood enemy"; }
            else if(ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill==2)//stun
                {ms=""+(__lv+5)+"%Stun enemy 1s"; }
            else if(ScreenUpdateSkill.current._CurrentIndexTabUpdateSkill==3)//slow
                {ms="Slow enemy in 4s\n"; }
            size= smallFont.CalcSize(new GUIContent(ms));
            GUI.Label(new Rect(screenPosition.x+2*width, screenPosition.y-hight/2 , size.x, size.y), ms,smallFont);
        }
   }
}
