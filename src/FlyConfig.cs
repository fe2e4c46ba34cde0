/*
 * Keeps a list of FlyItem entries and converts it to and from a JSON object with a single "list"
 * key. Each entry's conversion is handed to FlyItem's own Serialized and Unserialized.
 */
using System.Collections.Generic;
using MyJson;

public class FlyConfig:VoBase {
	public List<FlyItem> list;
	public FlyConfig ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		if(list != null)
		{
			JsonNode_Array __list = new JsonNode_Array();
			foreach(FlyItem item__list in list)
			{
				// A null entry is written as a JSON null, which keeps the array the same length as
				// the list.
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
			list = new List<FlyItem>();
			foreach(IJsonNode item in tempArr){
				// Null array entries are skipped, so a list written as [a, null, b] reads back
				// with only two items.
				if(!item.IsNull()){
					FlyItem tempValue = new FlyItem();
					tempValue.Unserialized(item as JsonNode_Object); 
					list.Add(tempValue);
				}
			}
		}
	}
}
