/*
 * Holds a list of LvUpEffectItem entries and turns it into a JSON object with one "list" array, or
 * back again. Each element is converted by LvUpEffectItem itself.
 */
using System.Collections.Generic;
using MyJson;

public class LvUpEffectConfig:VoBase {
	public List<LvUpEffectItem> list;
	public LvUpEffectConfig ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		if(list != null)
		{
			JsonNode_Array __list = new JsonNode_Array();
			foreach(LvUpEffectItem item__list in list)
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
			// A new List is created on each read, so entries from an earlier load are replaced
			// rather than merged.
			list = new List<LvUpEffectItem>();
			foreach(IJsonNode item in tempArr){
				if(!item.IsNull()){
					LvUpEffectItem tempValue = new LvUpEffectItem();
					tempValue.Unserialized(item as JsonNode_Object); 
					list.Add(tempValue);
				}
			}
		}
	}
}
