/*
 * Converts a LvUpEffectItem of five integer and three string fields to a JSON object and back.
 * Serialized writes every field unconditionally. Unserialized sets only the fields whose keys are
 * present and non-null, so it can also patch an existing instance.
 */
using MyJson;

public class LvUpEffectItem:VoBase {
	public int id;
public string name;
public string info;
public string icon;
public int buildid;
public int unlockinglv;
public int additiontype;
public int number;
	public LvUpEffectItem ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		// Integers are written before strings here. The reader looks keys up by name, so this
		// order does not need to match Unserialized.
		json["id"] = new JsonNode_ValueNumber(id);
		json["buildid"] = new JsonNode_ValueNumber(buildid);
		json["unlockinglv"] = new JsonNode_ValueNumber(unlockinglv);
		json["additiontype"] = new JsonNode_ValueNumber(additiontype);
		json["number"] = new JsonNode_ValueNumber(number);
		json["name"] = new JsonNode_ValueString(name);
		json["info"] = new JsonNode_ValueString(info);
		json["icon"] = new JsonNode_ValueString(icon);
		return json;
	}

	public override void Unserialized(IJsonNode json){
		JsonNode_Object jsonObj = json as JsonNode_Object;
		//[INT]id
		if(jsonObj.ContainsKey("id") && !jsonObj["id"].IsNull()){
			// The (int) conversion uses an explicit operator of JsonNode_ValueNumber. If the value
			// node is some other type, the as-cast gives null before that conversion runs.
			id = (int)(jsonObj["id"] as JsonNode_ValueNumber);
		}
		//[STRING]name
		if(jsonObj.ContainsKey("name") && !jsonObj["name"].IsNull()){
			name = (string)(jsonObj["name"] as JsonNode_ValueString);
		}
		//[STRING]info
		if(jsonObj.ContainsKey("info") && !jsonObj["info"].IsNull()){
			info = (string)(jsonObj["info"] as JsonNode_ValueString);
		}
		//[STRING]icon
		if(jsonObj.ContainsKey("icon") && !jsonObj["icon"].IsNull()){
			icon = (string)(jsonObj["icon"] as JsonNode_ValueString);
		}
		//[INT]buildid
		if(jsonObj.ContainsKey("buildid") && !jsonObj["buildid"].IsNull()){
			buildid = (int)(jsonObj["buildid"] as JsonNode_ValueNumber);
		}
		//[INT]unlockinglv
		if(jsonObj.ContainsKey("unlockinglv") && !jsonObj["unlockinglv"].IsNull()){
			unlockinglv = (int)(jsonObj["unlockinglv"] as JsonNode_ValueNumber);
		}
		//[INT]additiontype
		if(jsonObj.ContainsKey("additiontype") && !jsonObj["additiontype"].IsNull()){
			additiontype = (int)(jsonObj["additiontype"] as JsonNode_ValueNumber);
		}
		//[INT]number
		if(jsonObj.ContainsKey("number") && !jsonObj["number"].IsNull()){
			number = (int)(jsonObj["number"] as JsonNode_ValueNumber);
		}
	}
}
