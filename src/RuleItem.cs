/*
 * Converts a RuleItem of thirteen fields, nine integers and four strings, to a JSON object and
 * back. Both methods cover the same thirteen keys but in different orders, so a new field must be
 * added to each method under the same key name. Unserialized overwrites only the fields whose keys
 * are present and non-null.
 */
using MyJson;

public class RuleItem:VoBase {
	public int id;
public int mainaddtype;
public int mainland;
public int tasktype;
public string description;
public string strtip;
public string iconsp;
public string Configuration;
public int addtype;
public int number;
public int ruleindex;
public int mode;
public int number2;
	public RuleItem ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		// Keys are written in a different order from the field declarations, with mainaddtype,
		// iconsp and strtip last. The reader matches by name, so this order does not affect the
		// round trip.
		json["id"] = new JsonNode_ValueNumber(id);
		json["mainland"] = new JsonNode_ValueNumber(mainland);
		json["tasktype"] = new JsonNode_ValueNumber(tasktype);
		json["description"] = new JsonNode_ValueString(description);
		// The key "Configuration" starts with a capital letter, unlike the other keys, and
		// Unserialized looks it up with the same spelling.
		json["Configuration"] = new JsonNode_ValueString(Configuration);
		json["addtype"] = new JsonNode_ValueNumber(addtype);
		json["number"] = new JsonNode_ValueNumber(number);
		json["ruleindex"] = new JsonNode_ValueNumber(ruleindex);
		json["mode"] = new JsonNode_ValueNumber(mode);
		json["number2"] = new JsonNode_ValueNumber(number2);
		json["mainaddtype"] = new JsonNode_ValueNumber(mainaddtype);
		json["iconsp"] = new JsonNode_ValueString(iconsp);
		json["strtip"] = new JsonNode_ValueString(strtip);
		return json;
	}

	/// <summary>
	/// For example, JSON {"id":5,"mode":null} sets id to 5 and leaves mode and the other eleven
	/// fields unchanged.
	/// </summary>
	public override void Unserialized(IJsonNode json){
		JsonNode_Object jsonObj = json as JsonNode_Object;
		//[INT]id
		if(jsonObj.ContainsKey("id") && !jsonObj["id"].IsNull()){
			id = (int)(jsonObj["id"] as JsonNode_ValueNumber);
		}
		//[INT]mainaddtype
		if(jsonObj.ContainsKey("mainaddtype") && !jsonObj["mainaddtype"].IsNull()){
			mainaddtype = (int)(jsonObj["mainaddtype"] as JsonNode_ValueNumber);
		}
		//[INT]mainland
		if(jsonObj.ContainsKey("mainland") && !jsonObj["mainland"].IsNull()){
			mainland = (int)(jsonObj["mainland"] as JsonNode_ValueNumber);
		}
		//[INT]tasktype
		if(jsonObj.ContainsKey("tasktype") && !jsonObj["tasktype"].IsNull()){
			// tasktype is stored as a plain int, and no range check is made on it here.
			tasktype = (int)(jsonObj["tasktype"] as JsonNode_ValueNumber);
		}
		//[STRING]description
		if(jsonObj.ContainsKey("description") && !jsonObj["description"].IsNull()){
			description = (string)(jsonObj["description"] as JsonNode_ValueString);
		}
		//[STRING]strtip
		if(jsonObj.ContainsKey("strtip") && !jsonObj["strtip"].IsNull()){
			strtip = (string)(jsonObj["strtip"] as JsonNode_ValueString);
		}
		//[STRING]iconsp
		if(jsonObj.ContainsKey("iconsp") && !jsonObj["iconsp"].IsNull()){
			iconsp = (string)(jsonObj["iconsp"] as JsonNode_ValueString);
		}
		//[STRING]Configuration
		if(jsonObj.ContainsKey("Configuration") && !jsonObj["Configuration"].IsNull()){
			Configuration = (string)(jsonObj["Configuration"] as JsonNode_ValueString);
		}
		//[INT]addtype
		if(jsonObj.ContainsKey("addtype") && !jsonObj["addtype"].IsNull()){
			addtype = (int)(jsonObj["addtype"] as JsonNode_ValueNumber);
		}
		//[INT]number
		if(jsonObj.ContainsKey("number") && !jsonObj["number"].IsNull()){
			number = (int)(jsonObj["number"] as JsonNode_ValueNumber);
		}
		//[INT]ruleindex
		if(jsonObj.ContainsKey("ruleindex") && !jsonObj["ruleindex"].IsNull()){
			ruleindex = (int)(jsonObj["ruleindex"] as JsonNode_ValueNumber);
		}
		//[INT]mode
		if(jsonObj.ContainsKey("mode") && !jsonObj["mode"].IsNull()){
			mode = (int)(jsonObj["mode"] as JsonNode_ValueNumber);
		}
		//[INT]number2
		if(jsonObj.ContainsKey("number2") && !jsonObj["number2"].IsNull()){
			number2 = (int)(jsonObj["number2"] as JsonNode_ValueNumber);
		}
	}
}
