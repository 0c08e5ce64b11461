// The player's tables, in place of Unity's scene files and prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Tables
{
	// Scene name -> builds the objects the scene holds. Their Start runs in this order.
	// TO BE FILLED (coordinator): Boot, Album and Game, once their screens are in the build, e.g.
	//   { "Boot", () => { new GameObject("BootScreen", typeof(BootScreen)); new GameObject("GlobalRPC", typeof(GlobalRPC)); } },
	public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
	{
	};

	// Resources path -> the component types of the prefab Resources.Load gives.
	public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
	{
		{ "Prefabs/BGM", new[] { typeof(AudioSource), typeof(BGM) } },
	};
}
