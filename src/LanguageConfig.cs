/*
 * Wraps a list of LanguageItem entries in a JSON object whose only key is "list". It rebuilds the
 * list from such an object by creating one LanguageItem for each non-null array entry.
 */
using System.Collections.Generic;
using MyJson;

public class LanguageConfig:VoBase {
	public List<LanguageItem> list;
	public LanguageConfig ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		if(list != null)
		{
			JsonNode_Array __list = new JsonNode_Array();
			foreach(LanguageItem item__list in list)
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
			list = new List<LanguageItem>();
			foreach(IJsonNode item in tempArr){
				if(!item.IsNull()){
					LanguageItem tempValue = new LanguageItem();
					tempValue.Unserialized(item as JsonNode_Object); 
					list.Add(tempValue);
				}
			}
		}
	}
}
