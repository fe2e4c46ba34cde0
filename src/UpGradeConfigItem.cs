/*
 * Converts an UpGradeConfigItem of eight fields to a JSON object and back. id, additiontype,
 * costnumber, type and build are integers, while title, coinnumber and spriteName are strings.
 * Serialized writes all eight keys every time, while Unserialized sets only those present and
 * non-null.
 */
using MyJson;

public class UpGradeConfigItem:VoBase {
	public int id;
public string title;
public int additiontype;
public int costnumber;
public int type;
public string coinnumber;
public string spriteName;
public int build;
	public UpGradeConfigItem ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		json["id"] = new JsonNode_ValueNumber(id);
		json["title"] = new JsonNode_ValueString(title);
		json["additiontype"] = new JsonNode_ValueNumber(additiontype);
		json["costnumber"] = new JsonNode_ValueNumber(costnumber);
		json["type"] = new JsonNode_ValueNumber(type);
		// coinnumber is written as a string node rather than a number node, and it is read back
		// the same way.
		json["coinnumber"] = new JsonNode_ValueString(coinnumber);
		json["spriteName"] = new JsonNode_ValueString(spriteName);
		json["build"] = new JsonNode_ValueNumber(build);
		return json;
	}

	public override void Unserialized(IJsonNode json){
		JsonNode_Object jsonObj = json as JsonNode_Object;
		//[INT]id
		if(jsonObj.ContainsKey("id") && !jsonObj["id"].IsNull()){
			// Reading starts with id, build and spriteName, which is a different order from
			// Serialized. Lookups are by key, so the order has no effect on the result.
			id = (int)(jsonObj["id"] as JsonNode_ValueNumber);
		}
		//[INT]build
		if(jsonObj.ContainsKey("build") && !jsonObj["build"].IsNull()){
			build = (int)(jsonObj["build"] as JsonNode_ValueNumber);
		}
		//[STRING]spriteName
		if(jsonObj.ContainsKey("spriteName") && !jsonObj["spriteName"].IsNull()){
			spriteName = (string)(jsonObj["spriteName"] as JsonNode_ValueString);
		}
		//[STRING]title
		if(jsonObj.ContainsKey("title") && !jsonObj["title"].IsNull()){
			title = (string)(jsonObj["title"] as JsonNode_ValueString);
		}
		//[INT]additiontype
		if(jsonObj.ContainsKey("additiontype") && !jsonObj["additiontype"].IsNull()){
			additiontype = (int)(jsonObj["additiontype"] as JsonNode_ValueNumber);
		}
		//[INT]costnumber
		if(jsonObj.ContainsKey("costnumber") && !jsonObj["costnumber"].IsNull()){
			costnumber = (int)(jsonObj["costnumber"] as JsonNode_ValueNumber);
		}
		//[INT]type
		if(jsonObj.ContainsKey("type") && !jsonObj["type"].IsNull()){
			// type is stored in an int through the number node's explicit conversion.
			type = (int)(jsonObj["type"] as JsonNode_ValueNumber);
		}
		//[STRING]coinnumber
		if(jsonObj.ContainsKey("coinnumber") && !jsonObj["coinnumber"].IsNull()){
			coinnumber = (string)(jsonObj["coinnumber"] as JsonNode_ValueString);
		}
	}
}
