/*
 * Switches the boss's weapon set according to the time bonus read from timeController. Each frame,
 * Update maps timebonus to one of three states and calls TranferStateAnim only when the state
 * changes. That method sets the animator's State integer to 0, 1 or 2, enables the one gun group
 * for that state and disables the others.
 */
using UnityEngine;
using System.Collections.Generic;
public class BossWorldGunController : MonoBehaviour {
	public enum GunBossWorld
    {

		Noting,
		State1,
		State2,
		State3,
    }
	/// <summary>
	/// Starts as Noting, the enum default, so the first Update always applies a state.
	/// </summary>
	GunBossWorld GunState;
	public Animator anim;
	public GameObject Gun1;
	public List<GameObject> Gun2=new List<GameObject>();
	public List < GameObject > Gun3=new List<GameObject>();
	public TimeController timeController;
	void SetActiveGun3(bool status)
    {
        for (int i = 0; i < Gun3.Count; i++)
        {
			Gun3[i].SetActive(status);
        }
    }
    void SetActiveGun2(bool status)
    {
        for (int i = 0; i < Gun2.Count; i++)
        {
			Gun2[i].SetActive(status);
        }
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Bands: a timebonus up to 60 is State1, above 60 up to 150 is State2, and above 150 is
        // State3. For example, 100 selects State2.
        if (timeController.timebonus <= 60)
        {
            if (GunState != GunBossWorld.State1)
            {
				GunState = GunBossWorld.State1;
				TranferStateAnim();
			}
        }
        else if (timeController.timebonus > 60 && timeController.timebonus <= 150)
        {
            if (GunState != GunBossWorld.State2)
            {
				GunState = GunBossWorld.State2;
				TranferStateAnim();
			}
		}
		else if (timeController.timebonus > 150)
		{
            if (GunState != GunBossWorld.State3)
            {
				GunState = GunBossWorld.State3;
				TranferStateAnim();
			}
		}
	}
	//Play Anim
	void TranferStateAnim()
    {
        if (GunState == GunBossWorld.State1)
        {
			anim.SetInteger("State", 0);
			Gun1.SetActive(true);
			SetActiveGun2(false);
			SetActiveGun3(false);
		}
		else if (GunState == GunBossWorld.State2)
		{

			anim.SetInteger("State", 1);
			Gun1.SetActive(false);
			SetActiveGun2(true);
			SetActiveGun3(false); 
		}
		else if (GunState == GunBossWorld.State3)
		{
			anim.SetInteger("State", 2);
			Gun1.SetActive(false);
			SetActiveGun2(false);
			SetActiveGun3(true);
		}
		else if(GunState==GunBossWorld.Noting)
        {
			// Reached only if this is called while GunState is still Noting, because Update never
			// assigns that value.
			Debug.Log("Nothing !!!!!!!!!!!");
		}

		

    }
}
