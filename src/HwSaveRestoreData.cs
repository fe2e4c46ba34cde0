using UnityEngine;

public class HwSaveRestoreData {
	public static void saveData(int index ,int value){
	}
	/// <summary>
	/// Ignores the index and always returns 1; saveData stores nothing.
	/// </summary>
	public static int restoreData(int index){
		return 1;
	}
}
