using UnityEngine;

/// <summary>
/// Switches between the screens, kept in the scene's order (3 home, 4 unlock, 5 stamp wheel),
/// and keeps the text language, narration and locks in PlayerPrefs.
/// </summary>
public class AppController : MonoBehaviour {
	public TransitionMonoBehaviour[] views;
	public int startView;

	private int currentView = -1;

	void Start() {
		externalLoadPref();
		ActivateView(startView);
	}

	public void ActivateView(int index) {
		if (currentView >= 0) {
			views[currentView].TearDown();
		}
		foreach (TransitionMonoBehaviour view in views) {
			view.enabled = false;
		}
		currentView = index;
		views[index].enabled = true;
		views[index].SetUp();
	}

	/// <summary>
	/// Locks are saved as one character a sequence, '1' for locked. "lang" is not used here: the
	/// wheel hands the narration to the AR scene under it.
	/// </summary>
	public void SaveUserPref() {
		DataManager dataManager = DataManager.GetInstance();
		PlayerPrefs.SetString("TEXT_LANG", dataManager.getLang());
		PlayerPrefs.SetString("NARRATION", dataManager.getNarration());
		Animal[] animals = dataManager.getAnimals();
		char[] locks = new char[animals.Length];
		foreach (Animal animal in animals) {
			locks[int.Parse(animal.sequence) - 1] = animal.locked ? '1' : '0';
		}
		PlayerPrefs.SetString("LOCKS", new string(locks));
		PlayerPrefs.Save();
	}

	public void externalLoadPref() {
		bool[] locks = getLockStatus();
		if (locks == null) {
			return;
		}
		DataManager dataManager = DataManager.GetInstance();
		dataManager.setLang(PlayerPrefs.GetString("TEXT_LANG"));
		dataManager.setNarration(PlayerPrefs.GetString("NARRATION"));
		dataManager.SetData(dataManager.GetData());
		foreach (Animal animal in dataManager.getAnimals()) {
			animal.locked = locks[int.Parse(animal.sequence) - 1];
		}
	}

	/// <summary>
	/// One flag a sequence, at sequence - 1; null when nothing was saved yet.
	/// </summary>
	public bool[] getLockStatus() {
		string locks = PlayerPrefs.GetString("LOCKS");
		if (locks.Length == 0) {
			return null;
		}
		bool[] status = new bool[locks.Length];
		for (int i = 0; i < locks.Length; i++) {
			status[i] = locks[i] == '1';
		}
		return status;
	}
}
