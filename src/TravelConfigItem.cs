/*
 * Converts a TravelConfigItem to a JSON object and back. It has two integers (id and mainland_id)
 * and three strings (picture, capital and icon), and both methods use the same five keys in the
 * same order.
 */
using MyJson;

public class TravelConfigItem:VoBase {
	public int id;
public int mainland_id;
public string picture;
public string capital;
public string icon;
	public TravelConfigItem ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		json["id"] = new JsonNode_ValueNumber(id);
		json["mainland_id"] = new JsonNode_ValueNumber(mainland_id);
		json["picture"] = new JsonNode_ValueString(picture);
		json["capital"] = new JsonNode_ValueString(capital);
		json["icon"] = new JsonNode_ValueString(icon);
		return json;
	}

	/// <summary>
	/// Missing or null keys leave fields untouched. For example, JSON {"id":7} on a fresh instance
	/// gives id 7, mainland_id 0 and three null strings.
	/// </summary>
	public override void Unserialized(IJsonNode json){
		JsonNode_Object jsonObj = json as JsonNode_Object;
		//[INT]id
		if(jsonObj.ContainsKey("id") && !jsonObj["id"].IsNull()){
			id = (int)(jsonObj["id"] as JsonNode_ValueNumber);
		}
		//[INT]mainland_id
		if(jsonObj.ContainsKey("mainland_id") && !jsonObj["mainland_id"].IsNull()){
			mainland_id = (int)(jsonObj["mainland_id"] as JsonNode_ValueNumber);
		}
		//[STRING]picture
		if(jsonObj.ContainsKey("picture") && !jsonObj["picture"].IsNull()){
			picture = (string)(jsonObj["picture"] as JsonNode_ValueString);
		}
		//[STRING]capital
		if(jsonObj.ContainsKey("capital") && !jsonObj["capital"].IsNull()){
			capital = (string)(jsonObj["capital"] as JsonNode_ValueString);
		}
		//[STRING]icon
		if(jsonObj.ContainsKey("icon") && !jsonObj["icon"].IsNull()){
			icon = (string)(jsonObj["icon"] as JsonNode_ValueString);
		}
	}
}
