/*
 * Fills a fixed set of 40 leaderboard rows from lists held in GAMESTATE: all players, in-game
 * friends or Facebook friends. Lists longer than 40 are cut, and rows past the end of a list are
 * hidden. The all-players view polls once a second until FirebaseManager's loadSuccsess is set.
 * Friend lists are sorted in place, highest first, before the rows are filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The full constructor takes k before e, so its argument order differs from the field order.
/// </summary>
[System.Serializable]
public class User {
	public string n;
	public int a;
	public int b;
	public int c;
	public int d;
	public int e;
	public int f;
	public int g;
	public int h;
	public string k;
	public string idCountry;
	public int timeSpan;
	public int pvpPoint;
	public long listSpaceShip;
	public long listCard ;
	public User() {
	}
	public User(string n, int a, int b, int c, int d, string k, int e, int f, int g, int h, string idCountry, int timeSpan, int pvpPoint, long listSpaceShip, long listCard) {
		this.n = n;
		this.a = a;
		this.b = b;
		this.c = c;
		this.d = d;
		this.k = k;
		this.e = e;
		this.f = f;
		this.g = g;
		this.h = h;
		this.idCountry = idCountry;
		this.timeSpan = timeSpan;
		this.pvpPoint = pvpPoint;
		this.listSpaceShip = listSpaceShip;
		this.listCard = listCard;
	}
}
public class demo : MonoBehaviour {
	private FirebaseManager Manager;
    
    /// <summary>
    /// Bound to GAMESTATE.USall only while empty, so a different list later assigned there is not
    /// picked up.
    /// </summary>
    List<User> listAll= new List<User>();
       List<User> listFriend = new List<User>();
	public leaderboad[] listLD;
	public leaderboad uesr;
	/// <summary>
	/// Shared by loadlistfre and loadfrface: whichever runs first sorts its list, and the other
	/// then skips sorting.
	/// </summary>
	private bool check;
	  /// <summary>
	  /// True while WaitLoadFriend is polling, which keeps repeated calls from starting a second
	  /// coroutine.
	  /// </summary>
	  private bool succsess;

	// Use this for initialization
	void Start () {
		
 uesr.profile = GAMESTATE.Us;
	uesr.show ();

	}
	
	public void loadlistall() {
		// Before the data has loaded, the call only starts polling and returns; the coroutine
		// calls back here later.
		if (!TSingleton<FirebaseManager>.Instance.loadSuccsess) {
			if (!succsess) {
				StartCoroutine (WaitLoadFriend ());
			} 
			return;
		}
		
		if (GAMESTATE.USall != null && (listAll.Count <= 0)) {
			listAll = GAMESTATE.USall;
		}
		if (listAll.Count > 0) {
			int v = listAll.Count;
			// listLD must hold at least 40 rows; for example, with 55 players rows 0 to 39 are
			// filled and the rest are not shown.
			if (v > 40) {
				v = 40;

			}

			for (int i = 0; i < v; i++) {
				if (listAll[i] != null) {
					listLD [i].gameObject.SetActive (true);
				    listLD [i].profile = listAll[i];
				    listLD [i].show ();
				}
			}
			if (v < 40) {
				for (int i = v; i < 40; i++) {
					listLD [i].gameObject.SetActive (false);
				}
			}
		}
	}

    public  void loadlistfre(){
		if (GAMESTATE.USfr != null && (listFriend.Count <= 0)) {
			listFriend = GAMESTATE.USfr;
		}
   // Sorting by a, highest first, runs only once, before the rows are filled.
   if (!check){
			check = true;
				Debug.Log ("cunt liss fre" + listFriend.Count);
				// With more than two entries an exchange sort is used; for example, a values 3, 7,
				// 5 become 7, 5, 3.
				if (listFriend.Count == 2) {
					if (listFriend[0].a < listFriend[1].a) {
						User  Item = listFriend[0];
						listFriend[0] = listFriend[1];
						listFriend[1] = Item;
					}
				}
				else if(listFriend.Count > 2){

					for (int k = 0; k < listFriend.Count-1; k++)
						for (int j = k+1; j < listFriend.Count; j++)
						{

							if (  listFriend[k].a <  listFriend[j].a)
							{
								User Item = listFriend[k];
								listFriend[k] = listFriend[j];
								listFriend[j] = Item;
							}
						}
				} 
		}
		if (listFriend.Count > 0) {
			int v = listFriend.Count;
			if (v > 40) {
				v = 40;

			}

			for (int i = 0; i < v; i++) {
				if (listFriend [i] != null) {
					listLD [i].gameObject.SetActive (true);
					listLD [i].profile = listFriend [i];
					listLD [i].show ();
				}
			}
			if (v < 40) {
				for (int i = v; i < 40; i++) {
					listLD [i].gameObject.SetActive (false);
				}
			}
		}

	}

	/// <summary>
	/// Facebook friends are copied field by field into each row and drawn with show2 instead of
	/// being assigned as a profile.
	/// </summary>
	public void loadfrface(){
		if (GAMESTATE.fr != null  && GAMESTATE.fr.Count >= 2) {
			int v = GAMESTATE.fr.Count;
			Debug.Log(GAMESTATE.fr.Count);
			if (!check) {
				check = true;
				arrrange (GAMESTATE.fr);
			}
			if (v >= 40) {
				v = 40;
			}
			for (int i = 0; i < v; i++) {
				listLD [i].gameObject.SetActive (true);
				listLD [i].id = GAMESTATE.fr [i].id;
				listLD [i].username = GAMESTATE.fr [i].name;
				listLD [i].level = GAMESTATE.fr [i].level;
				listLD [i].spaceship = GAMESTATE.fr[i].bestSpaceship;
				listLD [i].limit = GAMESTATE.fr [i].limit.ToString ();

				listLD [i].power = (GAMESTATE.fr [i].power).ToString ();
				// For example, a combatPower of 3 is shown as 3000.
				listLD [i].powercombat = (GAMESTATE.fr [i].combatPower*1000).ToString ();
				listLD [i].highwave = GAMESTATE.fr [i].highWaveEndless;
				listLD [i].sumstart = 0;
				listLD [i].show2 ();
			}
			if (v < 40) {
				for (int i = v; i < 40; i++) {
					listLD [i].gameObject.SetActive (false);
				}
			}
		} else if( GAMESTATE.fr != null && GAMESTATE.fr.Count == 1){
			int i = 0;
			listLD [i].id = GAMESTATE.fr [i].id;
			listLD [i].username = GAMESTATE.fr [i].name;
			listLD [i].level = GAMESTATE.fr [i].level;
			listLD [i].spaceship = GAMESTATE.fr[i].bestSpaceship;
			listLD [i].limit = GAMESTATE.fr [i].limit.ToString ();

			listLD [i].power = (GAMESTATE.fr [i].power).ToString ();
			listLD [i].powercombat = GAMESTATE.fr [i].combatPower.ToString ();
		    listLD [i].highwave = GAMESTATE.fr [i].highWaveEndless;
			listLD [i].sumstart = 0;
			listLD [i].show2 ();
			for (i = 1; i < 40; i++) {
				listLD [i].gameObject.SetActive (false);
			}
		}
	}





	/// <summary>
	/// Ranks by level*1000 + highWaveEndless, so level 5 at wave 20 (5020) sorts above level 4 at
	/// wave 900 (4900).
	/// </summary>
	public void arrrange(List<Friends> fr) {
		for (int i = fr.Count, j = 0; j < i - 1; j++) {
			for (var k = j + 1; k < i; k++) {
				int temp = (fr[j].level * 1000 + fr[j].highWaveEndless);
				int temp2 = (fr[k].level * 1000 + fr[k].highWaveEndless);
				if (temp < temp2) {
					var point = fr[j];
					fr[j] = fr[k];
					fr[k] = point;
				}
			}
		}
	}

  /// <summary>
  /// Once loadSuccsess turns true, loadlistall runs again and passes its guard, and clearing
  /// succsess ends the loop.
  /// </summary>
  IEnumerator WaitLoadFriend() {
		succsess = true;
		while (succsess) {
			yield return new WaitForSeconds (1f);
			if (TSingleton<FirebaseManager>.Instance.loadSuccsess) {
				loadlistall ();
				succsess = false;
				StopCoroutine (WaitLoadFriend ());
			}
		}
	}
}
