/*
 * When Space is released, serializes the settings of every child Enemy into a JSON array. The
 * array is written to Resources/DataEnemy under the object's name with a .txt extension.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using System.IO;
public class CreateDataChicken : MonoBehaviour {
	private Transform mTransform;
	void Awake(){
		mTransform= transform;
	}
	
	void GoWrite(){
		JsonData jd = LitJson.JsonMapper.ToObject ("[]");
		for (int i=0;i<mTransform.childCount;i++) {
			// Each child must carry an Enemy; a child without one throws when its fields are read.
			Enemy ns= mTransform.GetChild(i).GetComponent<Enemy>();
			JsonData d = new JsonData ();
			// Float fields are cast to double because JsonData has no float constructor.
			d ["Hp"] = (double)ns.hp;
			d ["isDrop"] = ns.dropBonus;
			d ["percentDrop"] = ns.percentBonus;
			d ["point"] = ns.pointForDie;
			
			d ["isFire"] = ns.isFire;
			d ["isLoop"] = ns.isLoop;
			d ["timeLoop"] = (double)ns.timeLoop;
			d ["delayStartFire"] = (double)ns.delayStartFire;
			d ["speedBullet"] = (double)ns.speedBullet;
			
			d ["typeEnemy"] = ns.typeEnemy;
			d ["isShield"] = ns.isShield;
			d ["delayTimeShield"] = (double)ns.delayTimeShield;
			jd.Add (d);
			
		}
		WriteJson(gameObject.name, jd);
	}
	void Update () {
		if (Input.GetKeyUp (KeyCode.Space)) {
			GoWrite();
		}
	}
	
	public void WriteJson(string to_fileName_dot_json, JsonData content) {
		string fileName = Application.dataPath+"/Resources/DataEnemy/"+ to_fileName_dot_json+".txt";
		// Deleting the old file and creating the folder first lets each export replace the file,
		// even when the folder does not exist yet.
		if (File.Exists (fileName)) {
			File.Delete(fileName);
		}
		Directory.CreateDirectory (Path.GetDirectoryName (fileName));
		StreamWriter sw = File.CreateText (fileName);
		sw.Write (content.ToJson());
		sw.Close ();
	}
}
