/*
 * Shows seven animals on a wheel with locked or unlocked images, with the selected one enlarged in
 * the centre. SetUp reads the animals, their lock state and the saved selection, then builds every
 * sprite in design coordinates and starts a fade. draw, guarded by init, handles the clicks. A
 * wheel click stores the selection in PlayerPrefs, and the textureless buttonSprite returns to
 * view 3. A click on the centre image writes the animal's details to PlayerPrefs, hands off to
 * LoadingViewController and loads that animal's scene asynchronously.
 */
using UnityEngine;
using System;

public class StampViewController :  TransitionMonoBehaviour {
    // assets
    public Texture2D background;
    public Texture2D backButton;
    public Texture2D topBar;
    public Texture2D outerCircle;
    public Texture2D innerCircle;
    public Texture2D soundIcon;

    private Sprite backButtonSprite;
    private Sprite topBarSprite;
    private Sprite buttonSprite;
    private Sprite outerSprite;
    private Sprite innerSprite;
    private Sprite soundSprite;

    Animal[] animals;
    /// <summary>
    /// Zero-based index into the seven-entry arrays, equal to the animal's sequence minus one; -1
    /// means nothing is selected yet.
    /// </summary>
    int selected;
    DataManager dataManager;
    string dinoHuntText;
    string unlockText;

    public Texture2D locked1;
    public Texture2D locked2;
    public Texture2D locked3;
    public Texture2D locked4;
    public Texture2D locked5;
    public Texture2D locked6;
    public Texture2D locked7;
    public Texture2D unlocked1;
    public Texture2D unlocked2;
    public Texture2D unlocked3;
    public Texture2D unlocked4;
    public Texture2D unlocked5;
    public Texture2D unlocked6;
    public Texture2D unlocked7;

    public Texture2D center1;
    public Texture2D center2;
    public Texture2D center3;
    public Texture2D center4;
    public Texture2D center5;
    public Texture2D center6;
    public Texture2D center7;
    Texture2D[] center;

    float lastSpeed;
    bool scrolling;

    public GUIStyle titleStyle;
    public GUIStyle homeStyle;
    public GUIStyle unlockStyle;

    float screenWidth;
    float screenHeight;

    private Sprite virtualMapSprite;
    public Texture2D bottomButtonTexture;
    private Sprite bottomButtonSprite;

    Texture2D[] lockedTextures;
    Texture2D[] unlockedTextures;
    public Texture2D[] maps;
    Sprite[] dinoSprites;
    Sprite[] unlockedSprites;
    Sprite[] lockedSprites;
    Sprite[] targetSprites;
    Sprite backgroundSprite;
    Sprite virtualUnlockSprite;

    Rect homeRect;
    Rect titleRect;
    Rect topRect;
    Rect mapRect;
    Rect buttonRect;

    /// <summary>
    /// Centre image sizes, also passed on to LoadingViewController.
    /// </summary>
    float[] hs;
    float[] ws;

    AppController app;
    string homeText;
    /// <summary>
    /// Set at the end of SetUp; draw returns early until then.
    /// </summary>
    bool init;
    bool isLoading;

    /// <summary>
    /// Must run before draw renders anything. The status is set straight to SHOW with a fade
    /// queued, so GOBase.Update turns it NORMAL when the fade ends.
    /// </summary>
    public  override void SetUp () {
        
		isLoading = false;
		animals = DataManager.GetInstance().getAnimals();
        _status = Status.SHOW;
        dinoHuntText = DataManager.GetInstance().getText("DINO_HUNT");
		Debug.Log("StampViewController.SetUp()");

        // Screen.height is an int, so this is integer division: a 1920-high screen gives 83 × 1920
        // / 1366 = 116.
        topRect = new Rect(0, 0, Screen.width, (80 + 3) * Screen.height / 1366);
        app = GetComponent<AppController>();

        screenWidth = 768;
        screenHeight = 1366;


        homeRect = new Rect(60, 32, 200, 40);
        mapRect = new Rect(0, 906, 768, 400);
        titleRect = new Rect(50, 100, 500, 300);
        buttonRect = new Rect(0, 1268, 768, 100);
        backgroundSprite = new Sprite(background, new Vector2(Screen.width, Screen.height));
			// Cleared here and set to "A" only when an animal's scene is launched.
			PlayerPrefs.SetString ("stamp", string.Empty);
        dataManager = DataManager.GetInstance();
        homeText = dataManager.getText("HOME");
        unlockText = dataManager.getText("UNLOCK");
        // GetInt returns 0 for an absent key, so index 0 (sequence 1) starts selected.
        selected = PlayerPrefs.GetInt("SELECTED");
        Debug.Log("got player pref selected = " + selected);

        animals = dataManager.getAnimals ();
        // Fixed at seven entries, and the loop below indexes them by animal position, so more than
        // seven animals would throw IndexOutOfRangeException.
        lockedTextures = new Texture2D[7];
        unlockedTextures = new Texture2D[7];
        dinoSprites = new Sprite[7];
        unlockedSprites = new Sprite[7];
        targetSprites = new Sprite[7];
        lockedSprites = new Sprite[7];

        // Lock flags are looked up by sequence minus one, so each sequence must parse as an
        // integer from 1 up to the array length; Int32.Parse throws otherwise. With a null array
        // the animals keep the locked values DataManager gave them.
        bool[] lockStatus = GetComponent<AppController>().getLockStatus();
        if (lockStatus != null)
        {
            foreach (Animal animal in animals)
            {
                int idx = Int32.Parse(animal.sequence);
                animal.locked = lockStatus[idx - 1];
            }
        }

        lockedTextures[0] = locked1;
        lockedTextures [1] = locked2;
        lockedTextures [2] = locked3;
        lockedTextures [3] = locked4;
        lockedTextures [4] = locked5;
        lockedTextures [5] = locked6;
        lockedTextures [6] = locked7;
        unlockedTextures [0] = unlocked1;
        unlockedTextures [1] = unlocked2;
        unlockedTextures [2] = unlocked3;
        unlockedTextures [3] = unlocked4;
        unlockedTextures [4] = unlocked5;
        unlockedTextures [5] = unlocked6;
        unlockedTextures [6] = unlocked7;

        // Wheel image sizes in design pixels for each index.
        float[] dws = new float[7];
        float[] dhs = new float[7];
        dws [0] = 155;
        dws [1] = 220;
        dws [2] = 168;
        dws [3] = 232;
        dws [4] = 205;
        dws [5] = 209;
        dws [6] = 169;
        dhs [0] = 180;
        dhs [1] = 138;
        dhs [2] = 142;
        dhs [3] = 200;
        dhs [4] = 151;
        dhs [5] = 124;
        dhs [6] = 99;

        // Every sprite position here is passed negated, as virtualMapSprite shows with -mapRect.x
        // and -mapRect.y. The wheel centre therefore sits at (384, 540), mid-width on the 768
        // canvas.
        int xCenter = -384;
        int yCenter = -540;
        int wheelRadius = 300;

        ws = new float[7];
        hs = new float[7];

        ws [0] = 275;
        ws [1] = 381;
        ws [2] = 289;
        ws [3] = 431; 
        ws [4] = 327;
        ws [5] = 352;
        ws [6] = 431;

        hs [0] = 321;
        hs [1] = 221;
        hs [2] = 311;
        hs [3] = 321; 
        hs [4] = 229;
        hs [5] = 205;
        hs [6] = 286;

        center = new Texture2D[7];
        center [0] = center1;
        center [1] = center2;
        center [2] = center3;
        center [3] = center4;
        center [4] = center5;
        center [5] = center6;
        center [6] = center7;

        // Each centre image is centred on the wheel: index 0 is 275 wide, so its argument is -384
        // + 137.5 = -246.5, which puts its left edge at 246.5.
        targetSprites [0] = new Sprite (center1, new Vector2 (ws[0], hs[0]), new Vector2 (xCenter + ws[0]/2, yCenter + hs[0]/2));
        targetSprites [1] = new Sprite (center2, new Vector2 (ws[1], hs[1]), new Vector2 (xCenter + ws[1]/2, yCenter + hs[1]/2));
        targetSprites [2] = new Sprite (center3, new Vector2 (ws[2], hs[2]), new Vector2 (xCenter + ws[2]/2, yCenter + hs[2]/2));
        targetSprites [3] = new Sprite (center4, new Vector2 (ws[3], hs[3]), new Vector2 (xCenter + ws[3]/2, yCenter + hs[3]/2));
        targetSprites [4] = new Sprite (center5, new Vector2 (ws[4], hs[4]), new Vector2 (xCenter + ws[4]/2, yCenter + hs[4]/2));
        targetSprites [5] = new Sprite (center6, new Vector2 (ws[5], hs[5]), new Vector2 (xCenter + ws[5]/2, yCenter + hs[5]/2));
        targetSprites [6] = new Sprite (center7, new Vector2 (ws[6], hs[6]), new Vector2 (xCenter + ws[6]/2, yCenter + hs[6]/2));


        // Animal i sits at angle 2πi/n on a circle of radius 300, offset by half its size so the
        // image is centred there. With seven animals, index 1 is about 51.4° round from index 0.
        for (int i = 0; i < animals.Length; i++) {
            float angle = 2 * Mathf.PI * i / animals.Length;
            float cos = Mathf.Cos (angle);
            float sin = Mathf.Sin (angle);
            // dinoSprites and unlockedSprites share a position and differ only in texture;
            // lockedSprites put the locked image at the wheel centre.
            dinoSprites [i] = new Sprite (lockedTextures [i], new Vector2 (dws [i], dhs [i]), new Vector2 (xCenter + cos * wheelRadius + dws [i] / 2, yCenter + sin * wheelRadius + dhs [i] / 2));
            unlockedSprites [i] = new Sprite (unlockedTextures [i], new Vector2 (dws [i], dhs [i]), new Vector2 (xCenter + cos * wheelRadius + dws [i] / 2, yCenter + sin * wheelRadius + dhs [i] / 2));
            lockedSprites [i] = new Sprite (lockedTextures [i], new Vector2 (dws [i], dhs [i]), new Vector2 (xCenter + dws [i] / 2, yCenter + dhs [i] / 2));
        }

        backButtonSprite = new Sprite (backButton, new Vector2 (26, 23), new Vector2 (-10, -33));
        outerSprite = new Sprite (outerCircle, new Vector2 (768, 758), new Vector2 (0, -160));
        innerSprite = new Sprite (innerCircle, new Vector2 (768, 758), new Vector2 (0, -160));
        // Has no texture: it serves only as the click area that leads back to view 3.
        buttonSprite = new Sprite (null, new Vector2 (300,80), new Vector2 (100,0));
        soundSprite = new Sprite (soundIcon, new Vector2 (71, 123), new Vector2 (-690,-770));
        // Textureless hit areas made from mapRect and buttonRect.
        virtualMapSprite = new Sprite ( null, new Vector2 (mapRect.width, mapRect.height), new Vector2 (-mapRect.x, -mapRect.y));
        virtualUnlockSprite = new Sprite (null, new Vector2 (buttonRect.width, buttonRect.height), new Vector2 (-buttonRect.x, -buttonRect.y));
        bottomButtonSprite = new Sprite ( bottomButtonTexture, new Vector2 ( 768, 100), new Vector2 ( 0, -1268));

        init = true;

        FadeAnimation fade = new FadeAnimation (this, 1f, false, false, 0, 1f);
        addGeneralAnimation (fade);
    }

    public override Sprite getBackground() {
        return backgroundSprite;
    }
    /// <summary>
    /// OUT stops GOBase.Update and Draw, and the component is disabled.
    /// </summary>
    public override void TearDown(){
        _status = Status.OUT;
        enabled = false;
    }
    public void Update () {
    }

    /// <summary>
    /// Compares the sequence text with the id's decimal form, so "01" would not match 1; returns
    /// null when nothing matches.
    /// </summary>
    Animal findAnimalById(int id) {
        for ( int i = 0; i < animals.Length; i++ ) {
            if (animals[i].sequence.Equals(id + string.Empty)) {
                return animals[i];
            }
        }
        return null;
    }

    /// <summary>
    /// topRect is already in screen pixels, sized from Screen.height.
    /// </summary>
    public override void drawNoScale() {
        GUI.DrawTexture(topRect, topBar); // top bar
    }
    public override void draw () {
        if (!init) {
            return;
        }
        backButtonSprite.draw();
        outerSprite.draw();
        innerSprite.draw();
        GUI.Label(homeRect, homeText, homeStyle);
        // Returns right after the switch, so nothing else of this view is drawn or hit-tested this
        // frame.
        if (isMouseClick(buttonSprite)) {
            _status = Status.OUT;
            TearDown();
            GetComponent<AppController>().ActivateView(3);
            return;
        }
        GUI.Label(titleRect, dinoHuntText, titleStyle);
        Animal animal = null;
        Animal cur = null;
        // Walks by sequence 1 to n rather than array order, so sprite slot i - 1 belongs to
        // sequence i; a missing sequence is skipped.
        for (int i = 1; i <= animals.Length; i++) {
            animal = findAnimalById(i);
            if (animal == null) {
                continue;
            }
            if ( animal.locked ) {
                dinoSprites[i - 1].draw();
                // With no selection, the first animal found is chosen and saved.
                if (selected == -1) {
                    selected = i - 1;
                    PlayerPrefs.SetInt("SELECTED", selected);
                }
                if (isMouseClick(dinoSprites[i - 1])) {
                    selected = i - 1;
                    PlayerPrefs.SetInt("SELECTED", selected);
                }
            } else {
                unlockedSprites[i - 1].draw();
                if (selected == -1) {
                    selected = i - 1;
                    PlayerPrefs.SetInt("SELECTED", selected);
                }
                // Hit-testing dinoSprites here too works because they occupy the same area as
                // unlockedSprites.
                if (isMouseClick(dinoSprites[i - 1])) {
                    selected = i - 1;
                    PlayerPrefs.SetInt("SELECTED", selected);
                }
            }

            // cur ends as the selected animal, which decides which centre image is drawn below.
            if (Int32.Parse(animal.sequence) == selected + 1) {
                cur = animal;
            }
        }
        if (selected == -1) {
            return;//no click
        }
        if (isMouseClick(targetSprites[selected])) {
            // Finds the selected animal again by sequence, since animal holds the last one of
            // the loop above.
            for (int i = 0; i < animals.Length; i++) {
                if (Int32.Parse(animals[i].sequence) == selected + 1) {
                    animal = animals[i];
                }
            }
			
		// These keys hold the chosen animal's details across the scene change; Save writes them to
		// storage before loading starts.
		PlayerPrefs.SetString("name", animal.name);
		PlayerPrefs.SetString("description", animal.description);
            PlayerPrefs.SetString("height", animal.height);
            PlayerPrefs.SetString("weight", animal.weight);
            PlayerPrefs.SetString("length", animal.length);
            PlayerPrefs.SetString("period", animal.period);
            PlayerPrefs.SetString("displayId", animal.sequence);
            PlayerPrefs.SetString("habitat", animal.habitat);
            PlayerPrefs.SetString("lang", DataManager.GetInstance().getNarration());

			PlayerPrefs.SetString ("stamp", "A");
            PlayerPrefs.Save();

            // LoadingViewController is set up with the selected centre image and its size before
            // this component disables itself.
            TearDown();
            int id = Int32.Parse(animal.sequence);
            GetComponent<LoadingViewController>().enabled = true;
            GetComponent<LoadingViewController>().SetUp();
            GetComponent<LoadingViewController>().setCenterTexture(center[selected], this.ws[selected], this.hs[selected]);
            enabled = false;
            // Frees memory before the async load; a sequence outside 1 to 7 loads nothing and
            // leaves isLoading false.
            if (!isLoading) {
                GC.Collect();
                Resources.UnloadUnusedAssets();
                switch (id) {
                    case 1: 
                        isLoading = true;
                        Application.LoadLevelAsync("APPLufen");
                        break;
                        case 2:
                        isLoading = true;
                        Application.LoadLevelAsync("APPTri");
                        break;
                        case 3:
                        isLoading = true;
                        Application.LoadLevelAsync("APPPara");
                        break;
                        case 4:
                        isLoading = true;
                        Application.LoadLevelAsync("APPDaxi");
                        break;
                        case 5:
                        isLoading = true;
                        Application.LoadLevelAsync("APPTrex");
                        break;
                        case 6:
                        isLoading = true;
                        Application.LoadLevelAsync("APPLanz");
                        break;
                        case 7:
                        isLoading = true;
                        Application.LoadLevelAsync("APPMicro");
                        break;
                        
                    default: break;
                }
            }
        } else {
            // Without a centre click, the target image shows for an unlocked selection and the
            // locked image otherwise, including when cur is null.
            if (cur != null && !cur.locked) {
                targetSprites[selected].draw();
            } else {
                lockedSprites[selected].draw();
            }
        }
    }



}
