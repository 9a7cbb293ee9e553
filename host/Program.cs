// The start: does Unity's part on the stand-in. It registers every scene's setup, loads Launcher (whose
// LauncherController takes it from there), runs frames in simulated time and reads typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0)
			UnityEngine.Random.InitState(int.Parse(args[0]));

		Scenes.RegisterAll();
		SceneManager.LoadScene("Launcher");
		EngineLoop.RunFrame(Frame);
		Console.WriteLine(Show());

		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length == 0)
				continue;
			Console.WriteLine(Execute(line));
		}
	}

	static float Frame => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);

	/// <summary>
	/// Runs one typed command and returns what show prints, or why the command changed nothing.
	/// </summary>
	public static string Execute(string line)
	{
		string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = parts.Length > 1 ? parts[1].Trim() : null;

		switch (parts[0])
		{
			case "tap":
				if (arg == null)
				{
					Press(new Vector3(Screen.width / 2f, Screen.height / 2f, 0), true);
					Press(new Vector3(Screen.width / 2f, Screen.height / 2f, 0), false);
					break;
				}
				Button button = FindButton(arg);
				if (button == null)
					return "no active button named '" + arg + "'";
				button.onClick.Invoke();
				EngineLoop.RunFrame(Frame);
				break;
			case "swipe":
				Vector3 direction;
				switch (arg)
				{
					case "left": direction = Vector3.left; break;
					case "right": direction = Vector3.right; break;
					case "up": direction = Vector3.up; break;
					case "down": direction = Vector3.down; break;
					default: return "swipe takes left, right, up or down";
				}
				Swipe(direction);
				break;
			case "wait":
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds) || seconds < 0)
					return "wait takes a number of seconds";
				EngineLoop.Run(seconds);
				break;
			case "anim":
				string[] events = { "FirstDive", "SwimSploosh", "LeftFootStep", "RightFootStep" };
				KrokobillPuppetController puppet = UnityEngine.Object.FindObjectOfType<KrokobillPuppetController>();
				if (!events.Contains(arg) || puppet == null)
					return "anim takes FirstDive, SwimSploosh, LeftFootStep or RightFootStep, in a run";
				puppet.gameObject.SendMessage(arg);
				EngineLoop.RunFrame(Frame);
				break;
			case "show":
				break;
			default:
				return "unknown command '" + parts[0] + "' (tap [NAME], swipe DIR, wait SECONDS, anim NAME, show, quit)";
		}

		return Show();
	}

	/// <summary>
	/// Only a button a person could touch: on screen, and in the topmost open overlay scene where one is open.
	/// </summary>
	static Button FindButton(string name)
	{
		Transform overlay = TopOverlay();
		return UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.interactable && b.isActiveAndEnabled && Visible(b) && (overlay == null || b.transform.root == overlay));
	}

	/// <summary>
	/// The root of the topmost open overlay scene (Loading, Dialog or CodeKeyboard), whose full-screen
	/// background takes the touches meant for what lies under it.
	/// </summary>
	static Transform TopOverlay()
	{
		MonoBehaviour top = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().LastOrDefault(b => b is UILoadingController || b is UIDialogController || b is UICodeKeyboardController);
		return top == null ? null : top.transform.root;
	}

	/// <summary>
	/// Shrunk to nothing (as the dialog's unused option buttons are), or placed outside its canvas, counts as
	/// not on screen. The place is the anchored and local positions summed up to the canvas.
	/// </summary>
	static bool Visible(Component component)
	{
		if (component.transform.lossyScale.x == 0)
			return false;

		Vector3 place = Vector3.zero;
		for (Transform t = component.transform; t != null; t = t.parent)
		{
			if (t.GetComponent<Canvas>() != null)
			{
				Vector2 size = ((RectTransform) t).sizeDelta;
				return Mathf.Abs(place.x) <= size.x / 2 && Mathf.Abs(place.y) <= size.y / 2;
			}
			place += t.localPosition + (t is RectTransform rect ? (Vector3) rect.anchoredPosition : Vector3.zero);
		}
		return true;
	}

	static void Press(Vector3 position, bool down)
	{
		Input.simulatedMousePosition = position;
		Input.simulatedMouseButton = down;
		EngineLoop.RunFrame(Frame);
	}

	/// <summary>
	/// A drag of half the screen over a few frames; the swipe pages of the info box get the drag events
	/// that Unity's event system would send them.
	/// </summary>
	static void Swipe(Vector3 direction)
	{
		Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		List<IBeginDragHandler> dragged = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<IBeginDragHandler>().ToList();
		dragged.ForEach(d => d.OnBeginDrag(new PointerEventData { position = start }));

		for (int i = 0; i <= 5; i++)
			Press(start + direction * (Screen.width * 0.1f * i), true);

		Vector3 end = start + direction * (Screen.width * 0.6f);
		dragged.OfType<IEndDragHandler>().ToList().ForEach(d => d.OnEndDrag(new PointerEventData { position = end }));
		Press(end, false);
	}

	/// <summary>
	/// The loaded scenes, the texts on screen and, in a run, the player's coins, distance and lanes.
	/// </summary>
	public static string Show()
	{
		List<string> lines = new List<string> { "scenes: " + string.Join(", ", SceneManager.GetLoadedSceneNames()) };

		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.isActiveAndEnabled && Visible(text) && !string.IsNullOrEmpty(text.text))
				lines.Add("  " + text.name + ": " + text.text);
		}

		if (PlayerController.INSTANCE != null)
		{
			PlayerState state = PlayerController.INSTANCE.playerState;
			lines.Add("run: coins " + state.coins + ", distance " + Mathf.Round(state.distance) + ", lane " + state.activeHorizontalPath + ", height " + PlayerController.GetActiveVerticalPath());
		}

		return string.Join("\n", lines);
	}
}
