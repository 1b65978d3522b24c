using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene {
	// A fresh start of the app on a device in neither English nor Chinese, so the texts are Chinese.
	public static AppController Screens(int startView) {
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		typeof(DataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		AppController app = Host.Screens(startView);
		Host.Frames(10);
		return app;
	}

	public static string Shown(AppController app) {
		return app.GetComponents<TransitionMonoBehaviour>().Single(v => v.enabled).GetType().Name;
	}

	public static Rect Drawn(string what) {
		return GUI.drawn.Single(d => d.Key == what).Value;
	}

	public static string Text(string key) {
		return "\"" + DataManager.GetInstance().getText(key) + "\"";
	}

	public static string Log(Action run) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			run();
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
