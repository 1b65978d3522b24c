/*
 * Intro view that shows a title and description from DataManager, with an illustration, a home
 * label and a GO label. Start builds the sprites and rects once, while SetUp reloads the texts
 * each time the view is shown, so they follow the current language. draw renders, then tests two
 * click areas: the 200x80 area at offset (0,0) leads to view 3, and the full-width strip near the
 * bottom leads to view 5. Either one sets status OUT and disables the component.
 */
using UnityEngine;

public class StampIntroViewController : TransitionMonoBehaviour {

	private string title;
	private string data;
	private string goText;

	public Texture2D background;
	public Texture2D backButton;
	public Texture2D settingButton;
	public Texture2D quotationMark;
	public Texture2D cquotationMark;
	public Texture2D topBar;
	public Texture2D dinoAlive;

	private Sprite backgroundSprite;
	private Sprite backButtonSprite;
	private Rect topRect = new Rect (0f, 0f, Screen.width, 83*Screen.height/1366);
	private Sprite topBarSprite;
	private Sprite dinoAliveSprite;
	private Sprite goButtonSprite;
	private Sprite quotationMarkSprite;
	private Sprite cquotationMarkSprite;

	private Rect nameRect = new Rect(0f,220f,768f,200f);
	private Rect dataRect = new Rect(84f,340f,600f,800f);
	private Rect homeRect = new Rect(60f,32f,200f,40f);
	private Rect goRect = new Rect(0f, 1260f, 768f, 70f);

	private string homeText;

	public GUIStyle homeStyle;	
	public GUIStyle goStyle;
	public GUIStyle dataStyle;	
	public GUIStyle nameStyle;
	private Sprite buttonSprite;
	private float screenWidth ;
	private float screenHeight;

	private bool init ;
	// Use this for initialization
	public void Start () {
		screenWidth = 768;
		screenHeight = 1366;
		
		backgroundSprite = new Sprite(background, new Vector2(screenWidth,screenHeight),new Vector2(0,0));
		
		dinoAliveSprite = new Sprite(dinoAlive, new Vector2(444,375), new Vector2(-162,-800));
		topBarSprite = new Sprite(topBar, new Vector2(768,83), new Vector2(0,0));
		backButtonSprite = new Sprite(backButton, new Vector2(26,23), new Vector2(-10,-33));
		buttonSprite = new Sprite(null, new Vector2(200,80), new Vector2(0,0));
		// Has no texture; it only marks the 768x70 tap area at vertical offset -1260, which lines
		// up with goRect's y of 1260.
		goButtonSprite = new Sprite(null, new Vector2(768,70), new Vector2(0,-1260));

		
		// Reassigned here with float division by screenHeight, so a 1920-pixel-tall screen gives
		// 83*1920/1366 ≈ 116.7 rather than a truncated 116.
		topRect = new Rect(0f,0f,Screen.width,83*Screen.height/screenHeight);
		nameRect = new Rect(0f,220f,screenWidth,200f);
		dataRect = new Rect(84f,340f,600f,800f);
		homeRect = new Rect(60f,32f,200f,40f);
		goRect = new Rect(0f, 1260f, screenWidth, 70f);
		
		
		quotationMarkSprite = new Sprite(quotationMark, new Vector2(69,40), new Vector2(-60,-150));
		cquotationMarkSprite = new Sprite(cquotationMark, new Vector2(69,40), new Vector2(-650,-700));
		init =true;
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public override void SetUp()
	{
		DataManager dataManager = DataManager.GetInstance();
		data = dataManager.getText("STAMP_DESCRIPTION");
		title = dataManager.getText("STAMP_TITLE");
		homeText = dataManager.getText ("HOME");
		goText = dataManager.getText ("GO");
		
		_status = GOBase.Status.SHOW;
		FadeAnimation fade = new FadeAnimation(this,1f,false,false,0f,1f);
		addGeneralAnimation(fade);
			}
	
	public override void TearDown() 
	{
		_status = GOBase.Status.OUT;
	}
	
	public override Sprite getBackground()
	{
		return backgroundSprite;
	}
	
	public override void drawNoScale()
	{
		GUI.DrawTexture(topRect, topBar);
	}
	
	/* Drawing method*/
	public override void draw()
	{
		if (!init) {
			return;
		}
		dinoAliveSprite.draw ();
		backButtonSprite.draw ();
		
		GUI.Label (nameRect, title,nameStyle);
		GUI.Label (dataRect, data,dataStyle);
		GUI.Label (homeRect, homeText,homeStyle);
		GUI.Label (goRect, goText, goStyle);
		
		// Each branch returns after switching views, so the second area is not tested in the same
		// pass.
		if (isMouseClick(buttonSprite)) {
			_status = GOBase.Status.OUT;
			GetComponent<AppController>().ActivateView(3);
			this.enabled = false;
			return;
		}
			
		if (isMouseClick (goButtonSprite)) {
			_status = GOBase.Status.OUT;
			this.enabled = false;
			GetComponent<AppController>().ActivateView(5);
			return;
		}
	}
	
}
