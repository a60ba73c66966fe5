/*
 * Runs an endless laser cycle: after timeDelayStart seconds a warning object shows for 2 seconds,
 * then the laser shows for timeLife seconds, and the cycle repeats after timeNextTurn seconds.
 */
using UnityEngine;
using System.Collections;

public class BossLaserControl : MonoBehaviour
{
	public GameObject obNotiLaser, obLaser;
	public float timeDelayStart, timeNextTurn, timeLife;
	void Start()
	{
		StartCoroutine(WaitLaser(timeDelayStart));
	}

	IEnumerator WaitLaser(float _delayTime)
	{
		yield return new WaitForSeconds(_delayTime);
		StartCoroutine(StartLaser());
	}

	IEnumerator StartLaser()
	{
		obNotiLaser.SetActive(true);
		yield return new WaitForSeconds(2f);

		obNotiLaser.SetActive(false);

		obLaser.SetActive(true);
		yield return new WaitForSeconds(timeLife);

		obLaser.SetActive(false);

		StartCoroutine(WaitLaser(timeNextTurn));
	}

}
