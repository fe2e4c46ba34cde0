using UnityEngine;

public class HwSaveRestoreData {
	/// <summary>
	/// Adds value to the land's total in the cloud save.
	/// </summary>
	public static void saveData(int index ,int value){
		CloudSave.Store(index, restoreData(index) + value);
	}
	/// <summary>
	/// The land's total from the cloud save, 1 when nothing was stored.
	/// </summary>
	public static int restoreData(int index){
		return CloudSave.Load(index, 1);
	}
}
