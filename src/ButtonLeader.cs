using DG.Tweening;
using UnityEngine;
using Facebook.Unity;

public class ButtonLeader : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
