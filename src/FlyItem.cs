/*
 * Maps one FlyItem's four public fields to a JSON object and back, using number nodes for ID and
 * framenumber and string nodes for pic and atlas.
 */
using MyJson;

public class FlyItem:VoBase {
	public int ID;
public string pic;
public int framenumber;
public string atlas;
	public FlyItem ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		json["ID"] = new JsonNode_ValueNumber(ID);
		json["pic"] = new JsonNode_ValueString(pic);
		json["framenumber"] = new JsonNode_ValueNumber(framenumber);
		json["atlas"] = new JsonNode_ValueString(atlas);
		return json;
	}

	/// <summary>
	/// Each key is read only when it is present and not null. A missing key leaves the field at its
	/// current value, so a fresh FlyItem keeps 0 or null there.
	/// </summary>
	public override void Unserialized(IJsonNode json){
		JsonNode_Object jsonObj = json as JsonNode_Object;
		//[INT]ID
		if(jsonObj.ContainsKey("ID") && !jsonObj["ID"].IsNull()){
			ID = (int)(jsonObj["ID"] as JsonNode_ValueNumber);
		}
		//[STRING]pic
		if(jsonObj.ContainsKey("pic") && !jsonObj["pic"].IsNull()){
			pic = (string)(jsonObj["pic"] as JsonNode_ValueString);
		}
		//[INT]framenumber
		if(jsonObj.ContainsKey("framenumber") && !jsonObj["framenumber"].IsNull()){
			framenumber = (int)(jsonObj["framenumber"] as JsonNode_ValueNumber);
		}
		//[STRING]atlas
		if(jsonObj.ContainsKey("atlas") && !jsonObj["atlas"].IsNull()){
			atlas = (string)(jsonObj["atlas"] as JsonNode_ValueString);
		}
	}
}
