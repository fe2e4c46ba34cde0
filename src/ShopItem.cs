/*
 * Converts a ShopItem of nine fields to a JSON object and back. ID, additiontype, costnumber and
 * type are numbers, while shop_name, shop_describe, picture, number and productId are strings.
 * Unlike the other item types here, number is a string in this class.
 */
using MyJson;

public class ShopItem:VoBase {
	public int ID;
public string shop_name;
public string shop_describe;
public string picture;
public int additiontype;
public int costnumber;
public int type;
public string number;
public string productId;
	public ShopItem ():base(){
	}
	public override IJsonNode Serialized(){
		JsonNode_Object json = new JsonNode_Object();
		json["ID"] = new JsonNode_ValueNumber(ID);
		json["shop_name"] = new JsonNode_ValueString(shop_name);
		json["shop_describe"] = new JsonNode_ValueString(shop_describe);
		json["picture"] = new JsonNode_ValueString(picture);
		json["additiontype"] = new JsonNode_ValueNumber(additiontype);
		json["costnumber"] = new JsonNode_ValueNumber(costnumber);
		json["type"] = new JsonNode_ValueNumber(type);
		// number goes out as a JsonNode_ValueString, so a reader of this JSON finds a string node
		// under that key, not a numeric one.
		json["number"] = new JsonNode_ValueString(number);
		json["productId"] = new JsonNode_ValueString(productId);
		return json;
	}

	public override void Unserialized(IJsonNode json){
		JsonNode_Object jsonObj = json as JsonNode_Object;
		//[INT]ID
		if(jsonObj.ContainsKey("ID") && !jsonObj["ID"].IsNull()){
			ID = (int)(jsonObj["ID"] as JsonNode_ValueNumber);
		}
		//[STRING]productId
		if(jsonObj.ContainsKey("productId") && !jsonObj["productId"].IsNull()){
			productId = (string)(jsonObj["productId"] as JsonNode_ValueString);
		}
		//[STRING]shop_name
		if(jsonObj.ContainsKey("shop_name") && !jsonObj["shop_name"].IsNull()){
			shop_name = (string)(jsonObj["shop_name"] as JsonNode_ValueString);
		}
		//[STRING]shop_describe
		if(jsonObj.ContainsKey("shop_describe") && !jsonObj["shop_describe"].IsNull()){
			shop_describe = (string)(jsonObj["shop_describe"] as JsonNode_ValueString);
		}
		//[STRING]picture
		if(jsonObj.ContainsKey("picture") && !jsonObj["picture"].IsNull()){
			picture = (string)(jsonObj["picture"] as JsonNode_ValueString);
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
			type = (int)(jsonObj["type"] as JsonNode_ValueNumber);
		}
		//[STRING]number
		if(jsonObj.ContainsKey("number") && !jsonObj["number"].IsNull()){
			number = (string)(jsonObj["number"] as JsonNode_ValueString);
		}
	}
}
