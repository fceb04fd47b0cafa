// Stand-in for the Endless 2D Terrain package: flat ground with its top at y 0, a box collider on
// this object that grows to stay `leadAmount` ahead of the `lead` object. When the ground reaches
// the current level's goal it raises TerrainManager.genereazafinish once.
using Endless2DTerrain;
using UnityEngine;

public class TerrainDisplayer : MonoBehaviour
{
	public GameObject lead;
	public float leadAmount = 100;
	public PrefabManager PrefabManager = new PrefabManager();
	float generated;

	void Update()
	{
		generated = System.Math.Max(generated, lead.transform.position.x + leadAmount);
		var ground = GetComponent<Collider>();
		ground.size.x = generated + 50;
		ground.center.x = generated / 2 - 25;
		if (!TerrainManager.finishgenerat && generated >= LevelManager2.distantaLevel[LevelManager2.nivelCurent])
		{
			TerrainManager.genereazafinish = true;
			TerrainManager.finishgenerat = true;
		}
	}
}

namespace Endless2DTerrain
{
	public class PrefabManager
	{
		/// <summary>The ground point at x.</summary>
		public Vector3 FindLocationAlongTerrain(float x) => new Vector3(x, 0, 0);
	}

	public static class TerrainManager
	{
		public static bool genereazafinish;
		public static bool finishgenerat;
	}
}
