/*
 * Shows a numeric keypad, collects up to four digits and, on Enter, unlocks the first locked
 * Animal from DataManager whose markerId equals those digits. SetUp builds a normal and a pressed
 * sprite for each key, loads labels from DataManager and sets init, which draw waits for. draw is
 * both the render pass and the input pass: it draws the keys, then tests each hit area with
 * isMouseClick, editing enteredText or calling checkPassword. A match goes through unlockDino,
 * which saves preferences, hands the animal to UnlockViewController and asks AppController for
 * view 4; a miss clears the entry.
 */
using UnityEngine;

public class PasswordViewController : TransitionMonoBehaviour 
{
	public Texture2D backButton;
	public Texture2D background;
	public Texture2D topBar;
		
	/// <summary>
	/// Keypad column offsets, 155 apart (-180, -335, -490), for keys 125 wide, leaving a 30-unit
	/// gap between columns.
	/// </summary>
	int x1 = -180;
	int x2 = -335;
	int x3 = -490;

	/// <summary>
	/// Keypad row offsets, also 155 apart: digits 1-3, 4-6 and 7-9 use the first three rows, and
	/// Delete, 0 and Enter share the last one.
	/// </summary>
	int y1 =-500;
	int y2 =-655;
	int y3 =-810;
	int y4 =-965;

	public Texture2D button0;
	public Texture2D button1;
	public Texture2D button2;
	public Texture2D button3;
	public Texture2D button4;
	public Texture2D button5;
	public Texture2D button6;
	public Texture2D button7;
	public Texture2D button8;
	public Texture2D button9;
	public Texture2D buttonEnter;
	public Texture2D buttonDel;
	
	/// <summary>
	/// Pressed-state textures; each is drawn over its normal key at the same offset during the pass
	/// in which that key is clicked.
	/// </summary>
	public Texture2D pbutton0;
	public Texture2D pbutton1;
	public Texture2D pbutton2;
	public Texture2D pbutton3;
	public Texture2D pbutton4;
	public Texture2D pbutton5;
	public Texture2D pbutton6;
	public Texture2D pbutton7;
	public Texture2D pbutton8;
	public Texture2D pbutton9;
	public Texture2D pbuttonEnter;
	public Texture2D pbuttonDel;


	private float screenWidth ;
	private float screenHeight ;

	private string homeText;

	public GUIStyle homeStyle;	
	public GUIStyle passwordStyle;	
	public GUIStyle instructionStyle;	

	private Sprite backButtonSprite;
	private Sprite backgroundSprite;	
	private Sprite buttonNumSprites0;
	private Sprite buttonNumSprites1;
	private Sprite buttonNumSprites2;
	private Sprite buttonNumSprites3;
	private Sprite buttonNumSprites4;
	private Sprite buttonNumSprites5;
	private Sprite buttonNumSprites6;
	private Sprite buttonNumSprites7;
	private Sprite buttonNumSprites8;
	private Sprite buttonNumSprites9;
	private Sprite buttonEnterSprite;
	private Sprite buttonDelSprite;

	private Sprite pbuttonNumSprites0;
	private Sprite pbuttonNumSprites1;
	private Sprite pbuttonNumSprites2;
	private Sprite pbuttonNumSprites3;
	private Sprite pbuttonNumSprites4;
	private Sprite pbuttonNumSprites5;
	private Sprite pbuttonNumSprites6;
	private Sprite pbuttonNumSprites7;
	private Sprite pbuttonNumSprites8;
	private Sprite pbuttonNumSprites9;
	private Sprite pbuttonEnterSprite;
	private Sprite pbuttonDelSprite;
	/// <summary>
	/// Has no texture and is never drawn; draw uses it only as a 150x70 click area at offset (0,0)
	/// for leaving the view.
	/// </summary>
	private Sprite virtualBackSprite;
	/// <summary>
	/// Digits typed so far; set to empty in SetUp and after a failed check, and digit taps are
	/// ignored once it holds four characters.
	/// </summary>
	private string enteredText;
	private string instructionText;
	private bool init;
	private Rect passwordRect;
	private Rect homeRect;
	private Rect instRect;
	private Rect topRect;
	
	
	
	public override void SetUp(){

		_status = GOBase.Status.SHOW;
		 passwordRect = new Rect (0, 350, 768, 80);
		 homeRect = new Rect(60, 32, 200, 40);
		 instRect = new Rect (0, 200, 768, 80);
		// Computed from the real screen size with integer arithmetic, scaling an 83-unit bar on a
		// 1366-unit-tall layout: a 1920-pixel-tall screen gives 83*1920/1366 = 116 after
		// truncation.
		topRect = new Rect (0f, 0f, Screen.width, 83*Screen.height/1366);

		screenWidth = 768;
		screenHeight= 1366;
		int size = 125;
		//Crated sprite object for all UI element
		backgroundSprite = new Sprite(background, new Vector2(Screen.width,Screen.height));
		// Each key gets a 125x125 sprite at a column/row offset pair, e.g. key 5 at (x2, y2) =
		// (-335, -655).
		buttonNumSprites0 = new Sprite(button0, new Vector2(size,size), new Vector2(x2,y4));
		buttonNumSprites1 = new Sprite(button1, new Vector2(size,size), new Vector2(x1,y1));
		buttonNumSprites2 = new Sprite(button2, new Vector2(size,size), new Vector2(x2,y1));
		buttonNumSprites3 = new Sprite(button3, new Vector2(size,size), new Vector2(x3,y1));
		buttonNumSprites4 = new Sprite(button4, new Vector2(size,size), new Vector2(x1,y2));
		buttonNumSprites5 = new Sprite(button5, new Vector2(size,size), new Vector2(x2,y2));
		buttonNumSprites6 = new Sprite(button6, new Vector2(size,size), new Vector2(x3,y2));
		buttonNumSprites7 = new Sprite(button7, new Vector2(size,size), new Vector2(x1,y3));
		buttonNumSprites8 = new Sprite(button8, new Vector2(size,size), new Vector2(x2,y3));
		buttonNumSprites9 = new Sprite(button9, new Vector2(size,size), new Vector2(x3,y3));
		buttonEnterSprite = new Sprite(buttonEnter, new Vector2(size,size), new Vector2(x3,y4));
		buttonDelSprite = new Sprite(buttonDel, new Vector2(size,size), new Vector2(x1,y4));

		pbuttonNumSprites0 = new Sprite(pbutton0, new Vector2(size,size), new Vector2(x2,y4));
		pbuttonNumSprites1 = new Sprite(pbutton1, new Vector2(size,size), new Vector2(x1,y1));
		pbuttonNumSprites2 = new Sprite(pbutton2, new Vector2(size,size), new Vector2(x2,y1));
		pbuttonNumSprites3 = new Sprite(pbutton3, new Vector2(size,size), new Vector2(x3,y1));
		pbuttonNumSprites4 = new Sprite(pbutton4, new Vector2(size,size), new Vector2(x1,y2));
		pbuttonNumSprites5 = new Sprite(pbutton5, new Vector2(size,size), new Vector2(x2,y2));
		pbuttonNumSprites6 = new Sprite(pbutton6, new Vector2(size,size), new Vector2(x3,y2));
		pbuttonNumSprites7 = new Sprite(pbutton7, new Vector2(size,size), new Vector2(x1,y3));
		pbuttonNumSprites8 = new Sprite(pbutton8, new Vector2(size,size), new Vector2(x2,y3));
		pbuttonNumSprites9 = new Sprite(pbutton9, new Vector2(size,size), new Vector2(x3,y3));
		pbuttonEnterSprite = new Sprite(pbuttonEnter, new Vector2(size,size), new Vector2(x3,y4));
		pbuttonDelSprite = new Sprite(pbuttonDel, new Vector2(size,size), new Vector2(x1,y4));

		backButtonSprite = new Sprite(backButton, new Vector2(26,23), new Vector2(-10,-33));
		init = true;
		enteredText = string.Empty;
		DataManager dataManager = DataManager.GetInstance();
		// Labels are looked up on every SetUp, so they follow the language DataManager holds when
		// the view is shown.
		homeText = dataManager.getText ("HOME");
		instructionText = dataManager.getText ("ENTER_PASSWORD");
		virtualBackSprite = new Sprite(null, new Vector2(150,70), new Vector2(0,0));

		
		FadeAnimation fade = new FadeAnimation(this,1f,false,false,0f,1f);
		addGeneralAnimation(fade);
	}
	
	public override Sprite getBackground(){
		return backgroundSprite;
	}
	
	public override void TearDown(){
		_status = GOBase.Status.OUT;
	}
	
	
	public void Update(){
	}

	/// <summary>
	/// Draws the top bar straight into topRect, whose height already follows the real screen.
	/// </summary>
	public override void drawNoScale(){
		GUI.DrawTexture(topRect, topBar);
		
	}


	/// <summary>
	/// Runs once per GUI pass; clicks are tested after the keys are drawn, so a pressed texture
	/// painted on a click covers its normal key for that pass.
	/// </summary>
	public override void draw(){
		if (!init) {
			return;
		}
		GUI.Label (homeRect, homeText, homeStyle);
		GUI.Label (instRect, instructionText, instructionStyle);
		backButtonSprite.draw();
		buttonNumSprites0.draw();
		buttonNumSprites1.draw();
		buttonNumSprites2.draw();
		buttonNumSprites3.draw();
		buttonNumSprites4.draw();
		buttonNumSprites5.draw();
		buttonNumSprites6.draw();
		buttonNumSprites7.draw();
		buttonNumSprites8.draw();
		buttonNumSprites9.draw();
		buttonDelSprite.draw();
		buttonEnterSprite.draw();
		GUI.Label (passwordRect, enteredText, passwordStyle);


		// Delete is tested outside the length check below, so it still works when four digits are
		// already entered.
		if(isMouseClick(buttonDelSprite)){
			pbuttonDelSprite.draw();
			// Guards the empty case so Substring never gets a negative length; e.g. "123" becomes
			// "12".
			if(enteredText.Length>0)
				enteredText = enteredText.Substring(0, enteredText.Length-1);
		}
		
		// Leaving disables this component so draw stops running; the typed digits stay in
		// enteredText until the next SetUp clears them.
		if (isMouseClick(virtualBackSprite)) {
			GetComponent<AppController>().ActivateView(5);
			this.enabled = false;
		}


		// Digits are accepted only below four characters: "123" plus a tap on 7 gives "1237",
		// after which digit taps are ignored until Delete or a failed check shortens it.
		if(enteredText.Length <4){
			if(isMouseClick(buttonNumSprites0)){
				pbuttonNumSprites0.draw();
				enteredText = enteredText+"0";
			}
			
			if(isMouseClick(buttonNumSprites1)){
				pbuttonNumSprites1.draw();
				enteredText = enteredText+"1";
			}
			
			if(isMouseClick(buttonNumSprites2)){
				pbuttonNumSprites2.draw();
				enteredText = enteredText+"2";
			}
			
			if(isMouseClick(buttonNumSprites3)){
				pbuttonNumSprites3.draw();
				enteredText = enteredText+"3";
			}
			
			if(isMouseClick(buttonNumSprites4)){
				pbuttonNumSprites4.draw();
				enteredText = enteredText+"4";
			}
			
			if(isMouseClick(buttonNumSprites5)){
				pbuttonNumSprites5.draw();
				enteredText = enteredText+"5";
			}
			
			if(isMouseClick(buttonNumSprites6)){
				pbuttonNumSprites6.draw();
				enteredText = enteredText+"6";
			}
			
			if(isMouseClick(buttonNumSprites7)){
				pbuttonNumSprites7.draw();
				enteredText = enteredText+"7";
			}
			
			if(isMouseClick(buttonNumSprites8)){
				pbuttonNumSprites8.draw();
				enteredText = enteredText+"8";
			}
			
			if(isMouseClick(buttonNumSprites9)){
				pbuttonNumSprites9.draw();
				enteredText = enteredText+"9";
			}
		}
		
		// Enter is handled last, after any digit typed in this pass has been appended.
		if(isMouseClick(buttonEnterSprite)){
			pbuttonEnterSprite.draw();
			checkPassword();
		}
	}

	/// <summary>
	/// Compares the whole entered string with the markerId of each animal in DataManager order and
	/// stops at the first locked match; the compare is exact, so "012" does not match "12".
	/// </summary>
	private void checkPassword(){
		Animal[] animals = DataManager.GetInstance().getAnimals();
		foreach(Animal a in animals){
			
			// Animals that are already unlocked are skipped, so re-entering their code counts as a
			// miss.
			if(a.locked && a.markerId.Equals(enteredText)){
				Debug.Log ("password matches "+ a.name);
				unlockDino(a);
				return;
			}
		}
		//Wrong passs word;
		Debug.Log ("Password does not match any dinosaur");
		// Clearing lets the user type a fresh four-digit code.
		enteredText = string.Empty;

	}
	
	/// <summary>
	/// Flips the animal's locked flag and persists it before switching views; disabling this
	/// component first stops draw from handling further keypad clicks.
	/// </summary>
	private void unlockDino(Animal a){
		Debug.Log("setting locked to false for animal "+a.sequence);
		a.locked = false;
		enabled = false;
		GetComponent<AppController>().SaveUserPref();
		try{

			// Any exception from reloading preferences is swallowed, so the switch to view 4 still
			// happens.
			GetComponent<AppController>().externalLoadPref();

		}catch{}
		// The animal is assigned before ActivateView, so UnlockViewController already holds it
		// when view 4 is activated.
		GetComponent<UnlockViewController>().animal = a;

		GetComponent<AppController>().ActivateView (4);


	}
}
