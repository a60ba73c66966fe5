/*
 * Counts a shield label down from 100% to 0% over timeShield seconds after each enable. At 2 of 5
 * seconds it shows 60%.
 */
using UnityEngine;

public class DownTimeShield : MonoBehaviour
{

	public float timeShield;

	float sec;

	bool check;
	public TextMesh mesh;
	void OnEnable(){
		mesh.text = 100+"%";
		sec = 0;
		check = true;
	}

	void Update ()
	{

		if (check == true)
		{
			sec += Time.deltaTime;
			mesh.text = (int)(100 - sec / timeShield * 100) + "%";
			if (sec >= timeShield)
			{
				sec = 0;
				mesh.text = 0 + "%";
				check = false;

			}
		}

	}
}
