/*
 * Holds just a terrain identifier string, with no behaviour of its own.
 */
using UnityEngine;

public class EasyRoads3DTerrainID : MonoBehaviour {

	public string terrainid;
}
