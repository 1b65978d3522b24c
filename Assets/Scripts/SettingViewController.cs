/*
 * Settings view that lets the user cycle a narration choice (three options) and a text-language
 * choice (two) by tapping two option bars, and applies them on leaving. selectedNarr and
 * selectedLang are indexes into narLangs and textLangs, mapped to and from the single-letter codes
 * DataManager stores. Leaving through the back hit area stores both codes, saves preferences,
 * reloads DataManager data while keeping each animal's locked flag, and asks AppController for
 * view 3.
 */
using UnityEngine;

public class SettingViewController : TransitionMonoBehaviour 
{
	public GUIStyle homeStyle;	
	public GUIStyle optionStyle;		
	public GUIStyle nameStyle;
	
	public Texture2D backButton;
	public Texture2D topBar;
	public Texture2D background;
	public Texture2D optionBackground;
	public Texture2D optionArrow;

	private Sprite backgroundSprite;
	private Sprite backSprite;
	private Sprite backVirtualSprite;
	private Sprite optionBackSprite1;
	private Sprite optionArrowSprite1;
	private Sprite optionBackSprite2;
	private Sprite optionArrowSprite2;
	
	private string homeText;
	private string narrationTitle;
	private string langTitle;
	private string[] narLangs;
	private string[] textLangs;
	
	private int selectedLang ;
	private int selectedNarr ;
	
	private Rect homeRect;
	private Rect narrationRect;
	private Rect langRect;
	private Rect opt1Rect;
	private Rect opt2Rect;
	/// <summary>
	/// True until the first SetUp, which then takes the language from the device rather than from
	/// DataManager.
	/// </summary>
	private bool isFirst = true;
	private bool init;

	private Rect topRect;

	/// <summary>
	/// Stored code "e" maps to index 1 (TEXT_ENG); any other code maps to 0.
	/// </summary>
	public void Start(){
		string lang = DataManager.GetInstance().getLang();
		if(lang.Equals ("e")){
			selectedLang = 1;
		}else{
			selectedLang = 0;
		}
		
	}
	
	public override void SetUp(){
		
		 topRect = new Rect (0f, 0f, Screen.width, 83*Screen.height/1366);

		_status = GOBase.Status.SHOW;
		
		homeRect = new Rect(60, 32, 200, 40);
		narrationRect = new Rect(52,170,664,30);
		langRect = new Rect(52,381,664,30);
		opt1Rect = new Rect(52,240,664,91);
		opt2Rect = new Rect(52,471,664,91);

		backgroundSprite = new Sprite(background, new Vector2(Screen.width,Screen.height));
		backSprite = new Sprite(backButton, new Vector2(26,23), new Vector2(-10,-33));
		backVirtualSprite = new Sprite(null, new Vector2(150,70), new Vector2(0,0));

		optionBackSprite1 = new Sprite(optionBackground, new Vector2(664,91), new Vector2(-52,-230));
		optionBackSprite2 = new Sprite(optionBackground, new Vector2(664,91), new Vector2(-52,-461));
		
		optionArrowSprite1 = new Sprite(optionArrow, new Vector2(32,39), new Vector2(-664,-251));
		optionArrowSprite2 = new Sprite(optionArrow, new Vector2(32,39), new Vector2(-664,-482));

		DataManager dataManager = DataManager.GetInstance();
		homeText = dataManager.getText("HOME");
		// Array order must match the codes used in draw: index 0 is "c", 1 is "p", 2 is "e".
		narLangs = new string[3];
		narLangs[0] = dataManager.getText("NARRATION_CAN");
		narLangs[1] = dataManager.getText("NARRATION_PTH");
		narLangs[2] = dataManager.getText("NARRATION_ENG");
		textLangs = new string[2];
		
		textLangs[0] = dataManager.getText("TEXT_CHI");
		textLangs[1] = dataManager.getText("TEXT_ENG");
		narrationTitle = dataManager.getText("NARRATION_TITLE");
		langTitle =  dataManager.getText("LANG_TITLE");

		if(!isFirst){
			string lang= DataManager.GetInstance().getLang();
			if(lang.Equals ("e")){
				selectedLang = 1;
			}else{
				selectedLang = 0;
			}
		}else{
			// The enum name of the system language is compared, so only English selects index 1;
			// every other device language selects 0.
			string sysLang = Application.systemLanguage.ToString();
			if(sysLang.Equals("English")){
				selectedLang = 1;
			}else{
				selectedLang = 0;
			}
			isFirst = false;
		}
		// Narration "c" gives 0, "p" gives 1, and any other value, including "e", gives 2.
		string narr= DataManager.GetInstance().getNarration();
		if(narr.Equals("c")){
			selectedNarr = 0;
		}else if (narr.Equals("p")){
			selectedNarr =1;
		}else{
			selectedNarr = 2;
		}
		FadeAnimation fade = new FadeAnimation(this,1f,false,false,0f,1f);
		addGeneralAnimation(fade);

		init = true;

		Debug.Log ("selected lang is "+selectedLang+", selected narration is "+selectedNarr);
		
	}
	
	public void Update(){
	}
	
	public override void drawNoScale(){
		GUI.DrawTexture(topRect, topBar);
		
	}

	/// <summary>
	/// Clearing init makes draw return at once until the next SetUp rebuilds the sprites and texts.
	/// </summary>
	public override void TearDown(){
		enabled = false;
		_status =GOBase.Status.OUT;
		init = false;
	}
	
	/// <summary>
	/// Re-reads the stored language into selectedLang without touching selectedNarr.
	/// </summary>
	public void loadLang(){
		string lang= DataManager.GetInstance().getLang();
		if(lang.Equals ("e")){
			selectedLang = 1;
		}else{
			selectedLang = 0;
		}
	}
	
	public override Sprite getBackground(){
		return backgroundSprite;
	}
	
	public override void draw(){
		if(!init){
			return;
		}
		backSprite.draw ();
		optionBackSprite1.draw ();
		optionBackSprite2.draw ();
		optionArrowSprite1.draw ();
		optionArrowSprite2.draw ();
		
		GUI.Label (homeRect, homeText, homeStyle);
		GUI.Label (narrationRect, narrationTitle, nameStyle);
		GUI.Label (langRect, langTitle, nameStyle);
		// Every assignment in this class keeps selectedNarr within 0-2 and selectedLang within
		// 0-1, so these indexes stay inside both arrays.
		GUI.Label( opt1Rect, narLangs[selectedNarr],optionStyle);
		GUI.Label( opt2Rect, textLangs[selectedLang],optionStyle);
		

		// The back area is checked first; option taps are only handled in passes where back was
		// not clicked.
		if (isMouseClick(backVirtualSprite)) {
			string lang;
			if(selectedLang == 1)
				lang   = "e";
			else 
				lang   = "c";

			string narr;
			if(selectedNarr == 0)
				narr   = "c";
			else if(selectedNarr == 1)
				narr   = "p";
			else 
				narr   = "e";
			DataManager dataManager = DataManager.GetInstance();
			dataManager.setLang(lang);
			dataManager.setNarration(narr);
			try{
				GetComponent<AppController>().SaveUserPref();
			}catch{};
			Animal[] animals = dataManager.getAnimals();
			// Lock flags are copied out by sequence before the data is reloaded and written onto
			// the animals returned afterwards, so unlocks survive a settings change. Each sequence
			// must parse to an integer from 1 to the animal count, or this throws.
			int[] oldLocks = new int[animals.Length];
			foreach(Animal a in animals){
				int num = int.Parse(a.sequence)-1;
				oldLocks[num] = a.locked? 1:0;
			}

			dataManager.SetData(dataManager.GetData());
			
			animals = dataManager.getAnimals();
			foreach(Animal a in animals){
				int num = int.Parse(a.sequence)-1;
				a.locked = oldLocks[num] == 1;
			}

			GetComponent<AppController>().ActivateView(3);
		}else {
			
			// Taps cycle with wraparound: narration 2 steps to 0, and language 1 steps to 0.
			if(isMouseClick(optionBackSprite1)){
				selectedNarr++;
				selectedNarr %= 3;
			}
			
			if(isMouseClick(optionBackSprite2)){
				selectedLang++;
				selectedLang %= 2;
			}
			
		}
			

	}

	
	
	
	
}
