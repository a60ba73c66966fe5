/*
 * Start copies three award JSON strings from GAMESTATE; CheckSet1 then parses only the first
 * non-null one into its matching object, falling through to set 2 and set 3, so it must run after
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ShowAward : MonoBehaviour
{
	string awardSet1;
	string awardSet2;
	string awardSet3;
	public Set1 set1 = new Set1 ();
	public Set2 set2 = new Set2 ();
	public Set3 set3 = new Set3 ();

	void Start ()
	{
		awardSet1 = GAMESTATE.award.Set1;
		awardSet2 = GAMESTATE.award.Set2;
		awardSet3 = GAMESTATE.award.Set3;
	}

	void Update ()
	{
		
	}

	public void CheckSet1 ()
	{
		if (awardSet1 == null) {
			CheckSet2 ();
			return;
		} else {
			set1 = JsonMapper.ToObject<Set1> (awardSet1);
			return;
		}
			
	}

	public void CheckSet2 ()
	{
		if (awardSet2 == null) {
			CheckSet3 ();
			return;
		} else {
			set2 = JsonMapper.ToObject<Set2> (awardSet2);
			return;
		}
			

	}

	public void CheckSet3 ()
	{
		if (awardSet3 == null) {
			return;
		} else {
			set3 = JsonMapper.ToObject<Set3> (awardSet3);
			return;
		}
	}
}
