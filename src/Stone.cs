using UnityEngine;

/// <summary>
/// A falling rock: bullets wear its hp down, and when it breaks it scores, may drop a bonus and
/// explodes.
/// </summary>
public class Stone : MonoBehaviour {
	public float hp;
	public float speed;
	public bool dropBonus;
	public int percentBonus;
	public int pointForDie;

	private Transform mTransform;
	private PlayerController mPlayerController;

	void Awake(){
		mTransform = transform;
		mPlayerController = PlayerController.Instance;
	}

	void Update(){
		mTransform.Translate(Vector3.down * Time.deltaTime * speed);
		// Gone once it falls off the bottom of the screen.
		if(mTransform.position.y <= -10){
			Destroy(gameObject);
		}
	}

	public void UpHp(int hpUp){
		hp += hpUp;
	}

	public void TakeDamageByLaser(int dmg){
		if(!gameObject.activeSelf || hp <= 0){
			return;
		}
		hp -= dmg;
		CheckDie();
	}

	void OnTriggerEnter2D(Collider2D c){
		if(c.CompareTag("bull") && GameManager.state == GameManager.State.Playing && hp > 0){
			var bullet = c.gameObject.GetComponent<BulletController>();
			hp -= bullet.dmg;
			// Bullet type 31 and skill-10 bullets pass through, as they do through enemies.
			if(bullet.GetTypeBullet() != 31 && !bullet.isSkill10){
				bullet.Destroy();
			}
			CheckDie();
		}
	}

	void CheckDie(){
		if(hp <= 0){
			if(GameManager.Instance.endless || GameManager.Instance.isEvent || GameManager.Instance.isTournament){
				if(UIGameplay.instance.scoreController != null)
					UIGameplay.instance.scoreController.AddPoint(pointForDie);
			}
			PoolUtils.Spawn("Explosion", mTransform.position, Quaternion.identity);
			SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);
			if(dropBonus){
				Drop();
			}
			Destroy(gameObject);
		}
	}

	void Drop(){
		if(!GameManager.Instance.bossCampaign){
			var typeBonus = BonusController.GetRandomTypeForStone(mPlayerController.typeBull,
				mPlayerController.levelBull, mPlayerController.minDropBonusDuration);
			// -1 means no bonus may drop yet.
			if(typeBonus != -1 && Random.Range(0, 100) < percentBonus){
				GameContext.Instance.lastSpawShipTime = Time.realtimeSinceStartup;
				var bonus = PoolUtils.Spawn<BonusController>("Bonus", mTransform.position, Quaternion.identity);
				bonus.SetType(typeBonus);
			}
		}
	}
}
