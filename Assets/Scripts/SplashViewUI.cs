/*
 * Splash view that draws a logo over a black full-screen background.
 */
using UnityEngine;
/*
 * Splash screen with the logo
 * 
 * 
 * */
public class SplashViewUI : TransitionMonoBehaviour {
	
	public Texture2D logoTexture ;
	public Texture2D black ;
	
	private Sprite bg;
	private Sprite logoSprite;
	private Rect logoRect;
	private bool init ;
	
	// Use this for initialization
	public void Start () {
	}
	
	/// <summary>
	/// init starts false so draw does nothing until SetUp has created the sprites.
	/// </summary>
	public void Awake(){
		init = false;
	}
	
	public override Sprite getBackground(){
		return bg;
	}
	
	public override void SetUp(){
		// The logo is sized to the 768x1366 layout and drawn in SCALE_TO_FILL mode; only the black
		// background uses the real screen size.
		mode = GOBase.ScaleMode.SCALE_TO_FILL;
		_status = GOBase.Status.SHOW;
		logoSprite = new Sprite(logoTexture, new Vector2(768,1366));
		bg = new Sprite(black, new Vector2(Screen.width,Screen.height));
		init = true;
	}
	
	public override void TearDown() {
		// Do nothing
	}
	
	
	/* Drawing method*/
	public override void draw(){
		if (!init) {
			return;
		}
			if (logoSprite != null) {
					logoSprite.draw ();
			}

	}
	
}
