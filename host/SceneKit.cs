// Helpers for the scene setups: they build objects and set scene values as a scene file would, with art as
// blank placeholders (empty sprites, silent clips with a length, plain materials).
using System;
using System.Collections.Generic;
using System.Reflection;
using SolreVio.SoundControl;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneKit
{
	static AudioMixer gameMixer, voiceMixer;

	/// <summary>
	/// The project's two mixer assets, shared by every scene.
	/// </summary>
	public static AudioMixer GameMixer => gameMixer ?? (gameMixer = new AudioMixer { name = "GameMixer" });
	public static AudioMixer VoiceMixer => voiceMixer ?? (voiceMixer = new AudioMixer { name = "VoiceMixer" });

	public static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	public static T Obj<T>(string name, Transform parent = null) where T : Component
	{
		return Add<T>(Obj(name, parent));
	}

	/// <summary>
	/// Adds a component with its serialized fields filled as a scene file leaves them: no null strings,
	/// lists, arrays or serializable values.
	/// </summary>
	public static T Add<T>(GameObject go) where T : Component
	{
		T component = go.AddComponent<T>();
		Fill(component);
		return component;
	}

	static void Fill(object target)
	{
		for (Type type = target.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				Type t = field.FieldType;
				bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
				if (!serialized || field.IsInitOnly || field.GetValue(target) != null || typeof(UnityEngine.Object).IsAssignableFrom(t))
					continue;
				if (t == typeof(string))
					field.SetValue(target, "");
				else if (t.IsArray)
					field.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					field.SetValue(target, Activator.CreateInstance(t));
				else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object value = Activator.CreateInstance(t);
					Fill(value);
					field.SetValue(target, value);
				}
			}
		}
	}

	public static RectTransform Ui(string name, Transform parent)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
			go.transform.SetParent(parent, false);
		return (RectTransform) go.transform;
	}

	public static T Ui<T>(string name, Transform parent) where T : Component
	{
		return Add<T>(Ui(name, parent).gameObject);
	}

	public static Canvas Canvas(string name)
	{
		Canvas canvas = Ui<Canvas>(name, null);
		((RectTransform) canvas.transform).sizeDelta = new Vector2(1080, 1920);
		return canvas;
	}

	public static Text Text(string name, Transform parent, string text = "")
	{
		Text t = Ui<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Image Image(string name, Transform parent)
	{
		Image image = Ui<Image>(name, parent);
		image.sprite = Sprite(name);
		return image;
	}

	public static Button Button(string name, Transform parent, UnityAction onClick = null)
	{
		Button button = Image(name, parent).gameObject.AddComponent<Button>();
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return button;
	}

	public static Sprite Sprite(string name)
	{
		return new Sprite { name = name };
	}

	public static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int) (44100 * seconds), 1, 44100, false);
	}

	public static Sound Sound(string name)
	{
		Sound sound = new Sound();
		sound.clips = new List<AudioClip> { Clip(name, 0.5f) };
		return sound;
	}

	public static VoiceLine Voice(string name)
	{
		VoiceLine line = new VoiceLine();
		line.clips = new List<AudioClip> { Clip(name, 2f) };
		return line;
	}

	/// <summary>
	/// Sets a serialized field that the class keeps protected, as the inspector does.
	/// </summary>
	public static T Set<T>(T target, string field, object value)
	{
		Type type = target.GetType();
		FieldInfo info = null;
		while (info == null && type != null)
		{
			info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			type = type.BaseType;
		}
		info.SetValue(target, value);
		return target;
	}

	public static MusicTrack Track(string name, int depth)
	{
		MusicTrack track = ScriptableObject.CreateInstance<MusicTrack>();
		track.name = name;
		Set(track, "_depth", depth);
		Set(track, "_musicClip", Clip(name, 30f));
		Set(track, "_musicLayers", new List<AudioClip>());
		Set(track, "_defaultActiveLayers", new List<bool>());
		return track;
	}

	/// <summary>
	/// The voices of a scene: Krokobill's, voice index 0, the one every line here uses.
	/// </summary>
	public static MainVoiceController Voices()
	{
		MainVoiceController main = Obj<MainVoiceController>("Voices");
		GameObject voice = Obj("Voice0", main.transform);
		voice.AddComponent<AudioSource>().playOnAwake = false;
		main.controllers.Add(Add<VoiceController>(voice));
		return main;
	}
}
