using UnityEngine;

/// <summary>
/// A falling rock: the settings CreateDataRock writes, the hp boost of endless mode, and the laser's
/// and the bomb's damage, which breaks it once its hp is gone.
/// </summary>
public class Stone : MonoBehaviour {
	public float hp;
	public float speed;
	public bool dropBonus;
	public int percentBonus;
	public int pointForDie;

	public void UpHp(int hpUp){
		hp += hpUp;
	}

	public void TakeDamageByLaser(int dmg){
		if(!gameObject.activeSelf || hp <= 0){
			return;
		}
		hp -= dmg;
		if(hp <= 0){
			Destroy(gameObject);
		}
	}
}
