/*
 * Component that holds the flag sprites FlagManager reads from its prefab instance.
 */
using UnityEngine;

public class Flags : MonoBehaviour {
	public Sprite[] sprites;
}
