// The host's part: the match UI prefabs (1PlayerUI, 2PlayerUI, pause, tutorial, milestone), built in
// code with blank placeholder art and sound. PLACEHOLDER
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The template "1PlayerUI" (players 1) or "2PlayerUI" (players 2).</summary>
	static GameObject UIPrefab(int players, string arena)
	{
		return Build.Prefab(players + "PlayerUI");
	}

	/// <summary>The milestone-unlock canvas template.</summary>
	static Canvas MilestonePrefab()
	{
		return Build.Prefab("Milestone", typeof(Canvas)).GetComponent<Canvas>();
	}
}
