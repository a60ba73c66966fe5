/*
 * On scene start it restores normal time speed and marks the game as started. It also shakes the
 * camera for one second and calls the player's Invisiable.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollow : MonoBehaviour
{
    Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    public bool resetData;

    bool succsess;

    void Start()
    {
        Time.timeScale = 1;

        if(PlayerPrefs.GetInt("NewGame", 0) == 0)
        {
            PlayerPrefs.SetInt("NewGame", 1);
        }
    }

    public void ShakeCamera()
    {
        mTransform.DOShakePosition(1, 0.5f, 10, 90, false);
        Player.Instance.Invisiable();
    }

    void ResetAllData()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Begin", 1);
    }
}
