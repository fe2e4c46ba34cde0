/*
 * Converts a ManagerItem of eight fields (five integers and three strings) to a JSON object keyed
 * by the field names, and back again. Serialized and Unserialized handle the same eight keys in
 * the same order, so what one writes the other reads back.
 */
using MyJson;

public class ManagerItem:VoBase {
	public int ID;
public string managerdescribe;
public int type;
public string managerconsume;
public int build;
public int additiontype;
public int number;
public string picname;
	public ManagerItem ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		json["ID"] = new JsonNode_ValueNumber(ID);
		// String fields are wrapped as they stand, so a null managerdescribe is passed straight to
		// the JsonNode_ValueString constructor.
		json["managerdescribe"] = new JsonNode_ValueString(managerdescribe);
		json["type"] = new JsonNode_ValueNumber(type);
		json["managerconsume"] = new JsonNode_ValueString(managerconsume);
		json["build"] = new JsonNode_ValueNumber(build);
		json["additiontype"] = new JsonNode_ValueNumber(additiontype);
		json["number"] = new JsonNode_ValueNumber(number);
		json["picname"] = new JsonNode_ValueString(picname);
		return json;
	}

	/// <summary>
	/// Fields are overwritten only for keys that are present and non-null. Reusing an instance can
	/// therefore keep values from an earlier call: for example, a previous type of 3 survives JSON
	/// that lacks "type".
	/// </summary>
	public override void Unserialized(IJsonNode json){
		JsonNode_Object jsonObj = json as JsonNode_Object;
		//[INT]ID
		if(jsonObj.ContainsKey("ID") && !jsonObj["ID"].IsNull()){
			ID = (int)(jsonObj["ID"] as JsonNode_ValueNumber);
		}
		//[STRING]managerdescribe
		if(jsonObj.ContainsKey("managerdescribe") && !jsonObj["managerdescribe"].IsNull()){
			managerdescribe = (string)(jsonObj["managerdescribe"] as JsonNode_ValueString);
		}
		//[INT]type
		if(jsonObj.ContainsKey("type") && !jsonObj["type"].IsNull()){
			type = (int)(jsonObj["type"] as JsonNode_ValueNumber);
		}
		//[STRING]managerconsume
		if(jsonObj.ContainsKey("managerconsume") && !jsonObj["managerconsume"].IsNull()){
			managerconsume = (string)(jsonObj["managerconsume"] as JsonNode_ValueString);
		}
		//[INT]build
		if(jsonObj.ContainsKey("build") && !jsonObj["build"].IsNull()){
			build = (int)(jsonObj["build"] as JsonNode_ValueNumber);
		}
		//[INT]additiontype
		if(jsonObj.ContainsKey("additiontype") && !jsonObj["additiontype"].IsNull()){
			additiontype = (int)(jsonObj["additiontype"] as JsonNode_ValueNumber);
		}
		//[INT]number
		if(jsonObj.ContainsKey("number") && !jsonObj["number"].IsNull()){
			number = (int)(jsonObj["number"] as JsonNode_ValueNumber);
		}
		//[STRING]picname
		if(jsonObj.ContainsKey("picname") && !jsonObj["picname"].IsNull()){
			picname = (string)(jsonObj["picname"] as JsonNode_ValueString);
		}
	}
}
