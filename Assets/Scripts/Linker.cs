/*
 * Gathers the view components attached to this GameObject and forwards Awake to each registered
 * stage and then to each view. The find helpers look up scene objects and Resources assets by
 * name.
 */
using UnityEngine;
using System.Collections.Generic;
public class Linker : MonoBehaviour {
	//control over stages
	public LinkedList<StageBase> stages = new LinkedList<StageBase>();
	//control over gos
	public List<GOBase> gos = new List<GOBase>();

    /// <summary>
    /// Rebuilds gos in this fixed order. GetComponent yields null for component types not attached,
    /// and those are skipped.
    /// </summary>
    public void refreshList() {

        List<GOBase> list = new List<GOBase>();
        
        list.Add(GetComponent<SplashViewUI>());
        list.Add(GetComponent<DinoAliveViewController>());
        list.Add(GetComponent<DinoPopViewController>());
        list.Add(GetComponent<MuseumPiazzaViewController>());
        list.Add(GetComponent<MainSelectionViewController>());
        list.Add(GetComponent<DinosaurViewController>());
        list.Add(GetComponent<StampViewController>());
        list.Add(GetComponent<ARTrackingViewUI>());
        list.Add(GetComponent<SettingViewController>());
        list.Add(GetComponent<LoadingViewController>());
        list.Add(GetComponent<PasswordViewController>());
        list.Add(GetComponent<UnlockViewController>());
        list.Add(GetComponent<MapViewController>());
        list.Add(GetComponent<StampIntroViewController>());

        gos.Clear();
        foreach(GOBase go in list) {
            if(go != null) {
                gos.Add(go);
          }
        }
    }
	void Awake() {
        refreshList();
        // Stages get Awake before the views, and each GOBase.Awake runs its subclass awake hook.
        foreach (StageBase stageBase in stages) {
            stageBase.Awake();
        }
        
        foreach (GOBase go in gos) {
                go.Awake();
        }
	}
	
	StageBase findStage(string name) {
        return null;
    }
	
	GOBase findGO(string name) {
        return null;
	}
	
	/// <summary>
	/// GameObject.Find returns null for an unknown name, and the GetComponent call on it then
	/// throws NullReferenceException.
	/// </summary>
	T findGO<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
	
	GOBase[] findGOs(string name) {
        return null;
	}
	
	T[] findGOs<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponents<T>();
	}
	
	/// <summary>
	/// Resources.Load returns null for a missing asset, which the cast keeps as null; an asset of
	/// another type throws InvalidCastException.
	/// </summary>
	Texture2D findTexture(string name) {
		return (Texture2D) Resources.Load(name);
	}
		
	AudioClip findAudioClip(string name) {
		return (AudioClip) Resources.Load(name);
	}
}
