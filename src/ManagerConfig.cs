/*
 * Converts a list of ManagerItem entries to a JSON object under the key "list", and reads one
 * back. Each element is serialized or restored by ManagerItem.
 */
using System.Collections.Generic;
using MyJson;

public class ManagerConfig:VoBase {
	public List<ManagerItem> list;
	public ManagerConfig ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		if(list != null)
		{
			JsonNode_Array __list = new JsonNode_Array();
			foreach(ManagerItem item__list in list)
			{
				__list.Add(item__list == null ? jsonNull() : item__list.Serialized());
			}
			json["list"] = __list;
		}else{
			json["list"] = jsonNull();
		}
		return json;
	}

	public override void Unserialized(IJsonNode json){
		JsonNode_Object jsonObj = json as JsonNode_Object;
		//[ARRAY]list
		if(jsonObj.ContainsKey("list") && !jsonObj["list"].IsNull()){
			JsonNode_Array tempArr;
			tempArr = (jsonObj["list"] as JsonNode_Array);
			list = new List<ManagerItem>();
			foreach(IJsonNode item in tempArr){
				if(!item.IsNull()){
					ManagerItem tempValue = new ManagerItem();
					tempValue.Unserialized(item as JsonNode_Object); 
					list.Add(tempValue);
				}
			}
		}
	}
}
