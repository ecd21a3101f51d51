/*
 * Holds column positions for scenario rows. It reads the rows for the current line's id and the
 * next scene number from the scenario table. A dispatcher switches on the command names BG, CHAR,
 * CHAR_MOVE, TALK and WINDOW.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class Scenario : MonoBehaviour {

    /// <summary>
    /// Indexes into sceneLine: id uses slot 0, the scene slot 1 and the command type slot 2; later
    /// slots depend on the command, so several fields share index 3.
    /// </summary>
    int id;
    int sceneid   =   1;
    int type    =   2;

    int bgsrc   =   3;

    int char_location =3;
    int char_src=4;
    int char_direction=5;
    int char_wait = 6;

    int char_move_location =3;
    int char_move_src   =4;
    int char_move_direction=5;
    int char_move_moveX =6;
    int char_move_wait  =7;

    int talk_mess   =   3;
    int talk_wait   =   4;

    int sw  =   3;

    List<string> sceneLine=new List<string>();
    private static Dictionary<string,int> be;

	void Start () {
	
	}
	

	void Update () {
		
	}

    /// <summary>
    /// idの最初の行からスクリプトを取り出す。
    /// </summary>
    private void ReadLine(){
        SqliteDatabase sqlDB    = new SqliteDatabase("GameMaster.db");
        // The current line's id and scene are read before sceneLine is cleared; the scene is
        // advanced by one, so "4" queries scene 5, and the value must parse as an int.
        string sql              = "select * from scenario where id="+sceneLine[id]+" and scene="+(int.Parse(sceneLine[sceneid])+1);
        
        var table               = sqlDB.ExecuteQuery(sql);

        sceneLine.Clear();
        
        foreach(DataRow row in table.Rows){

            
            for(int i=0;i<row.Count-1; i++){
            }

        }

    }

    private void Scenario_script(string type){
        
        switch(type){
            case "BG":
            break;
            case "CHAR":
            break;
            case "CHAR_MOVE":
            break;
            case "TALK":
            break;
            case "WINDOW":
            break;
        }

    }
}
