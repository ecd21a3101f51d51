/*
 * Builds the medal grid from the achievement table, one clone of Prefab/medal per row under
 * Canvas/List. A clone's name is its row order, and the static descList is filled in that same
 * order, so clone "3" matches descList[3]. Locked rows are tinted black with "???" text, unlocked
 * ones keep full colour and their description, and the unlocked count is shown as num/48.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class achievment_list : MonoBehaviour {
	public static List<string> descList;
	// Use this for initialization
	void Start () {
		SqliteDatabase sqlDB = new SqliteDatabase("GameMaster.db");
		string sql ="select * from achievement";
		int key=0;
		int num=0;

		descList=new List<string>();

		GameObject Content = GameObject.Find("Canvas/List");

		DataTable dt = sqlDB.ExecuteQuery(sql);
		foreach(DataRow dr in dt.Rows){
			string src=(string)dr["sprite"];
			GameObject prefab = (GameObject)Resources.Load("Prefab/medal");
			Sprite sprite = Resources.Load<Sprite>("sprite/item/medal/"+src);
			// The sprite and colour are set on the loaded prefab before Instantiate, so each clone
			// copies its own row's look.
			prefab.GetComponent<Image>().sprite=sprite;
			Debug.Log("id:"+key+" get:"+(int)dr["get"]);
			if((int)dr["get"]==0){
				Image im = prefab.GetComponent<Image>();
				im.color = new Color(0,0,0);
				descList.Add("???");
			}else{
				descList.Add((string)dr["desc"]);
				Image im = prefab.GetComponent<Image>();
				im.color = new Color(1,1,1);
				num++;
			}


			GameObject clone=(GameObject)Instantiate(prefab);//登録する
			clone.name=string.Empty+key;
			key++;
			clone.transform.SetParent(Content.transform, false);//登録する
			GameObject.Find("Canvas/TextNum").GetComponent<Text>().text=string.Empty+num+"/48";
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
