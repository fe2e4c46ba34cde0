/*
 * Converts a LanguageItem, with a numeric ID and two strings (script and describe), to a JSON
 * object and back.
 */
using MyJson;

public class LanguageItem:VoBase {
	public int ID;
public string script;
public string describe;
	public LanguageItem ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		json["ID"] = new JsonNode_ValueNumber(ID);
		json["script"] = new JsonNode_ValueString(script);
		json["describe"] = new JsonNode_ValueString(describe);
		return json;
	}

	public override void Unserialized(IJsonNode json){
		JsonNode_Object jsonObj = json as JsonNode_Object;
		//[INT]ID
		if(jsonObj.ContainsKey("ID") && !jsonObj["ID"].IsNull()){
			ID = (int)(jsonObj["ID"] as JsonNode_ValueNumber);
		}
		//[STRING]script
		if(jsonObj.ContainsKey("script") && !jsonObj["script"].IsNull()){
			script = (string)(jsonObj["script"] as JsonNode_ValueString);
		}
		//[STRING]describe
		if(jsonObj.ContainsKey("describe") && !jsonObj["describe"].IsNull()){
			describe = (string)(jsonObj["describe"] as JsonNode_ValueString);
		}
	}
}
