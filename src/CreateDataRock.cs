/*
 * On Start, writes each child Stone into a JSON array: its position, drop settings, score, HP and
 * speed, plus a derived type and spawn delay. The file goes under DataRockWave with the object's
 * name and no extension.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using System.IO;
public class CreateDataRock : MonoBehaviour {
	private Transform mTransform;
	void Awake(){
		mTransform= transform;
	}
	void Start(){
		GoWrite();
	}
	
	void GoWrite(){
		JsonData jd = LitJson.JsonMapper.ToObject ("[]");
		for (int i=0;i<mTransform.childCount;i++) {
			StoneObject s= new StoneObject();
			Stone ss = mTransform.GetChild(i).GetComponent<Stone>();
			s.x=mTransform.GetChild(i).localPosition.x;
			s.percentDrop=ss.percentBonus;
			s.isDrop=ss.dropBonus;
			s.point=ss.pointForDie;
			// Integer division: percentBonus 25 gives type 5, and 24 gives 4.
			s.type=ss.percentBonus / 5;
			s.hp=ss.hp;
			s.speed=ss.speed;
			// Height above y = 8 divided by fall speed, so a child at y 20 with speed 4 gets a
			// delay of 3.
			s.delayTime=(mTransform.GetChild(i).localPosition.y-8)/s.speed; //Time spawn = time fall to playercontroller
			
			JsonData d = new JsonData ();
			d ["x"] = (double)s.x;
			d ["percentDrop"] = s.percentDrop;
			d ["isDrop"] = s.isDrop;
			d ["point"] = s.point;
			d ["type"] = s.type;
			d ["hp"] = (double)s.hp;
			d ["speed"] = (double)s.speed;
			d ["delayTime"] = (double)s.delayTime;
			jd.Add (d);
			
		}
		WriteJson(gameObject.name, jd);
	}
	
	public void WriteJson(string to_fileName_dot_json, JsonData content) {
		string fileName = Application.dataPath+"/DataRockWave/"+ to_fileName_dot_json;
		if (File.Exists (fileName)) {
			File.Delete(fileName);
		}
		Directory.CreateDirectory (Path.GetDirectoryName (fileName));
		StreamWriter sw = File.CreateText (fileName);
		sw.Write (content.ToJson());
		sw.Close ();
	}
}
