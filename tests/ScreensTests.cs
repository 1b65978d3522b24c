/*
 * Drives the app's screens with taps and frames and checks what each screen draws, saves and
 * switches to. Most tests start from Scene.Screens, which builds the app on a chosen view and runs
 * ten frames. They then tap through Host.Tap and read results from GUI.drawn, PlayerPrefs,
 * DataManager and the one enabled screen. GUI.drawn holds only the latest frame's draws, since the
 * loop clears it before OnGUI.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreensTests {
	// Keypad centres: columns 242, 397, 552; rows 562, 717, 872, 1027 (Del, 0, Enter).
	static void Type(string code) {
		foreach (char digit in code) {
			int d = digit - '0';
			if (d == 0) {
				Host.Tap(397, 1027);
			} else {
				Host.Tap(242 + 155 * ((d - 1) % 3), 562 + 155 * ((d - 1) / 3));
			}
		}
	}

	[Fact]
	public void Splash_logo_covers_the_whole_screen() {
		Scene.Screens(0);
		// The screen grows after the app is built, and one frame later the logo must fill the new
		// size.
		Screen.width = 1536;
		Screen.height = 2732;
		Host.Frames(1);
		Assert.Equal(new Rect(0, 0, 1536, 2732), Scene.Drawn("logoTexture"));
	}

	[Fact]
	public void Stamp_intro_shows_its_texts() {
		Scene.Screens(1);
		Assert.Equal(new Rect(0, 220, 768, 200), Scene.Drawn(Scene.Text("STAMP_TITLE")));
		Assert.Equal(new Rect(84, 340, 600, 800), Scene.Drawn(Scene.Text("STAMP_DESCRIPTION")));
		Assert.Equal(new Rect(0, 1260, 768, 70), Scene.Drawn(Scene.Text("GO")));
	}

	[Theory]
	[InlineData(1, 384, 1290, "StampViewController")]
	[InlineData(1, 75, 35, "MainSelectionViewController")]
	[InlineData(5, 100, 40, "MainSelectionViewController")]
	[InlineData(6, 75, 35, "StampViewController")]
	public void Taps_move_between_screens(int view, float x, float y, string next) {
		AppController app = Scene.Screens(view);
		Host.Tap(x, y);
		Assert.Equal(next, Scene.Shown(app));
	}

	[Fact]
	public void Wheel_centre_saves_the_dinosaur_shows_it_loading_and_asks_for_its_level() {
		AppController app = Scene.Screens(5);
		Host.Tap(450, 247);
		// 168x142 centred on 384, 540, the point the next tap hits.
		Assert.Equal(new Rect(384 - 168 / 2f, 540 - 142 / 2f, 168, 142), GUI.drawn.Last(d => d.Key == "locked3").Value);
		Host.Tap(384, 540);
		Animal para = DataManager.GetInstance().getAnimals()[2];
		Assert.Equal(para.name, PlayerPrefs.GetString("name"));
		Assert.Equal(para.habitat, PlayerPrefs.GetString("habitat"));
		Assert.Equal("A", PlayerPrefs.GetString("stamp"));
		Assert.Equal("APPPara", Application.loadingLevel);
		Assert.Equal("LoadingViewController", Scene.Shown(app));
		Assert.Equal(new Rect(384 - 289 / 2f, 540 - 311 / 2f, 289, 311), Scene.Drawn("center3"));
	}

	[Fact]
	public void Keypad_code_of_a_locked_dinosaur_unlocks_it_and_saves() {
		AppController app = Scene.Screens(6);
		Type("5903");
		Host.Tap(552, 1027);
		Assert.Equal("UnlockViewController", Scene.Shown(app));
		Assert.Equal(new Rect(0, 500, 768, 80), Scene.Drawn("\"" + DataManager.GetInstance().getAnimals()[2].name + "\""));
		// One character per animal, '1' for locked: unlocking index 2 turns the third of seven
		// characters to '0'.
		Assert.Equal("1101111", PlayerPrefs.GetString("LOCKS"));
		Assert.False(DataManager.GetInstance().getAnimals()[2].locked);
	}

	[Fact]
	public void Keypad_takes_four_digits_deletes_and_clears_a_wrong_or_empty_code() {
		AppController app = Scene.Screens(6);
		Type("12345");
		// The fifth digit is dropped; Scene.Drawn uses Single, so each bare call below fails
		// unless exactly one such text was drawn.
		Assert.Equal(new Rect(0, 350, 768, 80), Scene.Drawn("\"1234\""));
		Host.Tap(242, 1027);
		Scene.Drawn("\"123\"");
		Host.Tap(552, 1027);
		Scene.Drawn("\"\"");
		Host.Tap(552, 1027);
		Scene.Drawn("\"\"");
		Assert.Equal("PasswordViewController", Scene.Shown(app));
		Assert.True(DataManager.GetInstance().getAnimals().All(a => a.locked));
	}

	/// <summary>
	/// Traced from the cases, narration goes c, p, e and back to c, one step per tap, while the
	/// language toggles between c and e.
	/// </summary>
	[Theory]
	[InlineData(1, 1, "p", "e", "Home")]
	[InlineData(2, 2, "e", "c", "主頁")]
	[InlineData(3, 0, "c", "c", "主頁")]
	public void Settings_back_saves_reloads_the_texts_and_keeps_the_locks(int narrationTaps, int langTaps, string narration, string lang, string home) {
		AppController app = Scene.Screens(2);
		// Unlocked only in memory, to show that leaving settings does not reload the locks over
		// it.
		DataManager.GetInstance().getAnimals()[4].locked = false;
		for (int i = 0; i < narrationTaps; i++) {
			Host.Tap(384, 275);
		}
		for (int i = 0; i < langTaps; i++) {
			Host.Tap(384, 506);
		}
		Host.Tap(75, 35);
		Assert.Equal("MainSelectionViewController", Scene.Shown(app));
		Assert.Equal(narration, PlayerPrefs.GetString("NARRATION"));
		Assert.Equal(lang, PlayerPrefs.GetString("TEXT_LANG"));
		Assert.Equal(home, DataManager.GetInstance().getText("HOME"));
		Assert.False(DataManager.GetInstance().getAnimals()[4].locked);
	}

	[Fact]
	public void App_start_brings_back_the_saved_language_narration_and_locks() {
		// Host.Screens runs no frames, so the saved values are in place before the first frame
		// wakes and starts every behaviour.
		AppController app = Host.Screens(5);
		PlayerPrefs.SetString("LOCKS", "0111111");
		PlayerPrefs.SetString("TEXT_LANG", "e");
		PlayerPrefs.SetString("NARRATION", "p");
		Host.Frames(10);
		Scene.Drawn("\"Dino Hunt\"");
		Scene.Drawn("unlocked1");
		Scene.Drawn("locked2");
		Assert.Equal("p", DataManager.GetInstance().getNarration());
		Assert.Equal(new[] { false, true }, DataManager.GetInstance().getAnimals().Take(2).Select(a => a.locked));
	}

	[Fact]
	public void Every_tap_on_a_control_plays_the_click_and_no_other() {
		AppController app = Scene.Screens(1);
		AudioSource click = app.GetComponent<SoundManager>().clickAudio;
		// 384, 700 hits no control on the intro; 384, 1290 lies inside the GO rect, 1260 to 1330.
		Host.Tap(384, 700);
		Assert.False(click.isPlaying);
		Host.Tap(384, 1290);
		Assert.True(click.isPlaying);
	}

	[Fact]
	public void A_screen_fades_in_then_goes_from_show_to_normal() {
		AppController app = Scene.Screens(0);
		app.ActivateView(4);
		UnlockViewController unlock = app.GetComponent<UnlockViewController>();
		Host.Frames(10);
		// Ten frames into the fade the alpha lies between its ends with status SHOW; thirty more
		// reach full alpha and NORMAL.
		Assert.InRange(unlock.color.a, 0.1f, 0.9f);
		Assert.Equal(GOBase.Status.SHOW, unlock.getStatus());
		Host.Frames(30);
		Assert.Equal(1f, unlock.color.a);
		Assert.Equal(GOBase.Status.NORMAL, unlock.getStatus());
	}

	[Fact]
	public void Linker_wakes_every_screen_on_its_object() {
		AppController app = Scene.Screens(0);
		Linker linker = app.GetComponent<Linker>();
		Assert.Equal(14, linker.gos.Count);
		Assert.IsType<SplashViewUI>(linker.gos.First());
		Assert.IsType<StampIntroViewController>(linker.gos.Last());
	}

	[Fact]
	public void A_tap_counts_only_when_short_and_not_right_after_another() {
		Scene.Screens(6);
		// Input.mousePosition counts y up from the bottom, so the '1' key, 562 from the top, is at
		// Screen.height - 562.
		Vector3 one = new Vector3(242, Screen.height - 562, 0);
		Input.mousePosition = one;
		Input.mouseHeld = true;
		Host.Frames(1);
		Input.mousePosition = Vector3.zero;
		// Held and moved off for 20 frames, then released back on the key 22 frames after the
		// press: too long to count.
		Host.Frames(20);
		Input.mousePosition = one;
		Input.mouseHeld = false;
		Input.mouseReleased = true;
		Host.Frames(1);
		Input.mouseReleased = false;
		Host.Frames(8);
		Scene.Drawn("\"\"");
		// Two quick presses of two frames each, of which only one counts, since they follow too
		// closely.
		for (int i = 0; i < 2; i++) {
			Input.mouseHeld = true;
			Host.Frames(1);
			Input.mouseHeld = false;
			Input.mouseReleased = true;
			Host.Frames(1);
			Input.mouseReleased = false;
		}
		Host.Frames(1);
		Scene.Drawn("\"1\"");
	}
}
