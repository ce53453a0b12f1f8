// The host's part: small helpers the scene builders use to make objects, prefabs, UI elements and
// blank placeholder art and sound.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	static GameObject prefabs;

	/// <summary>An object with the given components, under parent (or at the scene's root).</summary>
	public static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	/// <summary>A template out of play: a child of the scene's inactive "Prefabs" root.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		if (!prefabs)
		{
			prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
		}
		return Obj(name, prefabs, components);
	}

	/// <summary>An AudioSource and a SoundScript with fade and pitch rates above zero.</summary>
	public static SoundScript Sounds(GameObject go)
	{
		Get<AudioSource>(go);
		SoundScript sound = Get<SoundScript>(go);
		sound.musicFadeRate = 2;
		sound.musicPitchRate = 2;
		return sound;
	}

	/// <summary>DestroyObject set to remove the object that many seconds after it starts.</summary>
	public static void RemovedAfter(GameObject go, float seconds)
	{
		DestroyObject destroy = Get<DestroyObject>(go);
		destroy.startDestroy = true;
		destroy.time = seconds;
	}

	public static T Get<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	public static GameObject Tagged(GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}

	public static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An Animation holding the named clips, each a second long; the first is the default clip.</summary>
	public static Animation Anim(GameObject go, params string[] clips)
	{
		Animation anim = Get<Animation>(go);
		foreach (string name in clips)
		{
			AnimationClip clip = new AnimationClip(name, 1f);
			anim.AddClip(clip, name);
			if (anim.clip == null)
				anim.clip = clip;
		}
		return anim;
	}

	public static AudioClip Sound(string name, float length = 1f)
	{
		return new AudioClip(name, length);
	}

	public static Texture2D Tex(string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	public static Sprite Pic(string name)
	{
		return new Sprite { name = name };
	}

	public static Material Mat(string name)
	{
		return new Material(Shader.Find("Standard")) { name = name };
	}

	public static T UI<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}

	public static T[] UIs<T>(string name, GameObject parent, int count) where T : Component
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++)
			items[i] = UI<T>(name + " " + i, parent);
		return items;
	}

	public static Texture[] Texs(string name, int count)
	{
		Texture[] items = new Texture[count];
		for (int i = 0; i < count; i++)
			items[i] = Tex(name + " " + i);
		return items;
	}

	public static Sprite[] Pics(string name, int count)
	{
		Sprite[] items = new Sprite[count];
		for (int i = 0; i < count; i++)
			items[i] = Pic(name + " " + i);
		return items;
	}
}
