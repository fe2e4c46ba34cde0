/*
 * Forwards analytics events to Connect.PostEvent as three strings: location, type and state. The
 * overloads turn int and bool arguments into strings, posting true as "successs" and false as
 * "fail". Where no state is given they fill in "Click". Several overloads also log the
 * concatenated values first.
 */
using UnityEngine;
using NativeConnect;
public class GA_Ctrl  {

	public static void GA_EVENT(string location,string Type,string State){
		Connect.PostEvent(location,Type,State);
	}
	public static void GA_EVENT(string location ,string Type,bool State){
		Debug.Log ("GA_Ctrl"+location+Type+State);
		if(State){
			Connect.PostEvent (location,Type,"successs");
		}else{
			Connect.PostEvent (location,Type,"fail");
		}
	}
	public static void GA_EVENT(string location ,string Type,int State){
		Debug.Log ("GA_Ctrl"+location+Type+State);
		Connect.PostEvent (location,Type,State.ToString());
			
		
	}
	public static void GA_EVENT(string location ,int Type,bool State){
		Debug.Log ("GA_Ctrl"+location+Type+State);
		if(State){
			Connect.PostEvent (location,Type.ToString(),"successs");
		}else{
			Connect.PostEvent (location,Type.ToString(),"fail");
		}
	}
	public static void GA_EVENT(string location ,int Type,int State){
		Debug.Log ("GA_Ctrl"+location+Type+State);
		Connect.PostEvent (location,Type.ToString(),State.ToString());
	}
	public static void GA_EVENT(string location ,int Type,string State){
		Debug.Log ("GA_Ctrl"+location+Type+State);
		Connect.PostEvent (location,Type.ToString(),State);
		
	}
	public static void GA_EVENT(string location ,string Type){
		Connect.PostEvent (location,Type,"Click");
	}
	/// <summary>
	/// With no value, "Click" is posted as the third field; otherwise the first two values are.
	/// </summary>
	public static void GA_EVENT(string location, params object[] values){
		// With values {3}, this posts (location, "3", "Click"). With {3, true}, it posts
		// (location, "3", "True"). Entries past the second are ignored.
		Connect.PostEvent (location, values.Length > 0 ? values[0].ToString() : string.Empty, values.Length > 1 ? values[1].ToString() : "Click");
	}
	public static void GA_EVENT(string location,int Type)
	{
		Connect.PostEvent (location,Type.ToString(),"Click");
	}
	/// <summary>
	/// Here the outcome goes in the type field, spelled "success", and "Click" is the state.
	/// </summary>
	public static void GA_EVENT(string location, bool State){
		if(State){
			Connect.PostEvent (location,"success","Click");
		}else{
			Connect.PostEvent (location,"fail","Click");
		}
	}
}
