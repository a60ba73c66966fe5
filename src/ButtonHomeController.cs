using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class ButtonHomeController : MonoBehaviour
{

	public void StartGame ()
	{
		Singleton<WaitScene>.Instance.LoadScene ("ChoseLevel");
	}

	public void Setting ()
	{
	}

	public void LeaderBoard ()
	{
	}

	public void InviteFB ()
	{
		#if !UNITY_EDITOR
		FB.Mobile.AppInvite (new System.Uri("https://fb.me/" + FB.AppId));
		#endif
	}
}
