// The player's tables, in place of Unity's scene files and prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Tables
{
	// Scene name -> builds the objects the scene holds. Their Start runs in this order.
	public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
	{
		{ Levels.Boot, () => {
			new GameObject("BootScreen", typeof(BootScreen)).GetComponent<BootScreen>().useFont = new Font { fontNames = new[] { "Default" } };
			new GameObject("GlobalRPC", typeof(GlobalRPC));
			new GameObject("AdManager", typeof(AdManager));
		} },
		{ Levels.Album, () => new GameObject("AlbumScreen", typeof(AlbumScreen)) },
		// NetworkPlayerManager.own is set in its Start, which GameScreen's InitScreen uses
		{ Levels.Game, () => {
			new GameObject("ConnectGUI Master", typeof(NetworkPlayerManager));
			new GameObject("GameScreen", typeof(GameScreen));
		} },
	};

	// Resources path -> the component types of the prefab Resources.Load gives.
	public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
	{
		{ "WWWRequest", new[] { typeof(WWWRequest) } },
		{ "Prefabs/BGM", new[] { typeof(AudioSource), typeof(BGM) } },
		{ "Prefabs/SE", new[] { typeof(AudioSource), typeof(SE) } },
		{ "Prefab/ApplicationHelper", new[] { typeof(ApplicationHelper) } },
	};
}
