/*
 * Stores a top-ten score list in PlayerPrefs as one comma-separated string. GetRanking rebuilds a
 * shared static array from that string, and SaveRanking inserts into the same array, so it works
 * on whatever GetRanking loaded last.
 */
using UnityEngine;

public class RankingPlayerPrefs  :MonoBehaviour {
	private static int RANKING_NUM = 10;
	private static string RANKING_PREF_KEY = "ranking";
	private static int[] intRanking = new int[RANKING_NUM];
	public static int[] GetRanking(){
		
		//とりあえず0で初期化
		for(int i = 0; i < intRanking.Length; i++){
			intRanking[i] = 0;
		}
		
		string strRanking = PlayerPrefs.GetString(RANKING_PREF_KEY);
		// With no saved string the list stays all zeros; entries beyond ten are ignored, and
		// int.Parse throws on any entry that is not an integer.
		if(strRanking.Length > 0){
			string[] stringArray = strRanking.Split(',');
			
			//PlayerPrefsに保存するものの数が変わっても対応できるように
			intRanking = new int[RANKING_NUM];
			
			for(int i = 0; i < stringArray.Length && i < RANKING_NUM; i++){
				intRanking[i] = int.Parse(stringArray[i]);
			}
		}
		
		return intRanking;
	}
	
	public static void SaveRanking(int new_score){
		string rank;
		
		//ランキング初期値0.intRankingが初期化されてないと0debugエラーになる
		if(intRanking != null){//ランキングデータが存在しているなら
			if(intRanking.Length > 0){
				int change_buffer = 0;
				
				//1コずつ変えて見て入れ替えれるならする
				for(int i = 0; i < intRanking.Length; i++){
					// Carries the new score down the list, swapping at each smaller slot:
					// [50,30,10,0…] plus 40 becomes [50,40,30,10,0…], and the last value drops
					// off.
					if(intRanking[i] < new_score){
						//値の入れ替え
						change_buffer = intRanking[i];
						intRanking[i] = new_score;
						new_score     = change_buffer;
					}
				}
			}
			//choose string
			string[] stringArray = new string[intRanking.Length];
			for(int i = 0; i < intRanking.Length; i++){
				stringArray[i] = intRanking[i].ToString();
			}
			// ,insert
			rank = string.Join(",",stringArray);
		}
		else{
			rank = "0";
		}

		//入力された値をキーに保存
		PlayerPrefs.SetString (RANKING_PREF_KEY, rank);
	}
	
	public static void DeleteRanking(){
		PlayerPrefs.DeleteKey(RANKING_PREF_KEY);
	}

}
