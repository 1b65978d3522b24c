using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The app's texts and dinosaurs, read from Resources/data and built in the text language ("c"
/// Chinese, "e" English). Narration is "c" Cantonese, "p" Putonghua or "e" English.
/// </summary>
public class DataManager {
	private static DataManager instance;

	private string data;
	private string lang;
	private string narration = "c";
	private Dictionary<string, string> texts;
	private Animal[] animals;

	public static DataManager GetInstance() {
		if (instance == null) {
			instance = new DataManager();
		}
		return instance;
	}

	private DataManager() {
		// Starts from the device language, as the settings screen's first SetUp does.
		lang = Application.systemLanguage.ToString().Equals("English") ? "e" : "c";
		SetData(((TextAsset) Resources.Load("data")).text);
	}

	public string GetData() {
		return data;
	}

	/// <summary>
	/// Rebuilds the texts and animals in the language now set; every animal starts locked.
	/// </summary>
	public void SetData(string data) {
		this.data = data;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(data);
		texts = new Dictionary<string, string>();
		foreach (XmlElement text in doc.GetElementsByTagName("text")) {
			texts[text.GetAttribute("key")] = text.GetAttribute(lang);
		}
		XmlNodeList nodes = doc.GetElementsByTagName("animal");
		animals = new Animal[nodes.Count];
		for (int i = 0; i < nodes.Count; i++) {
			XmlElement node = (XmlElement) nodes[i];
			XmlElement facts = (XmlElement) node.GetElementsByTagName(lang)[0];
			Animal animal = new Animal();
			animal.sequence = node.GetAttribute("sequence");
			animal.markerId = node.GetAttribute("markerId");
			animal.name = facts.GetAttribute("name");
			animal.description = facts.GetAttribute("description");
			animal.height = facts.GetAttribute("height");
			animal.weight = facts.GetAttribute("weight");
			animal.length = facts.GetAttribute("length");
			animal.period = facts.GetAttribute("period");
			animal.habitat = facts.GetAttribute("habitat");
			animals[i] = animal;
		}
	}

	public string getText(string key) {
		return texts[key];
	}

	public Animal[] getAnimals() {
		return animals;
	}

	public string getLang() {
		return lang;
	}

	public void setLang(string lang) {
		this.lang = lang;
	}

	public string getNarration() {
		return narration;
	}

	public void setNarration(string narration) {
		this.narration = narration;
	}
}
