/*
 * Holds music and sound settings as static ints, readable without any instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Context : MonoBehaviour {
	public static int musicSetting;
	public static int soundSetting;
}
