/*
 * Keeps a list of UpGradeConfigItem entries and converts it to and from a JSON object holding one
 * "list" array. UpGradeConfigItem converts each element.
 */
using System.Collections.Generic;
using MyJson;

public class UpGradeConfig:VoBase {
	public List<UpGradeConfigItem> list;
	public UpGradeConfig ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		if(list != null)
		{
			JsonNode_Array __list = new JsonNode_Array();
			foreach(UpGradeConfigItem item__list in list)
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
			list = new List<UpGradeConfigItem>();
			foreach(IJsonNode item in tempArr){
				if(!item.IsNull()){
					UpGradeConfigItem tempValue = new UpGradeConfigItem();
					tempValue.Unserialized(item as JsonNode_Object); 
					list.Add(tempValue);
				}
			}
		}
	}
}
