using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a scene as a scene load does: objects inactive, fields set, then activated.</summary>
public class Scene
{
	readonly List<GameObject> toActivate = new List<GameObject>();

	public Scene() { Host.Reset(); }

	/// <summary>An object of the scene; one built with active false stays inactive after Load.</summary>
	public GameObject Obj(string name = "obj", Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent, false);
		if (active) toActivate.Add(go);
		return go;
	}

	public T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	/// <summary>An object of its own holding a T, its fields set.</summary>
	public T Make<T>(Action<T> set = null, string name = null, bool active = true) where T : Component
	{
		return Add(Obj(name ?? typeof(T).Name, null, active), set);
	}

	public void Load()
	{
		foreach (GameObject go in toActivate) go.SetActive(true);
		toActivate.Clear();
	}
}
