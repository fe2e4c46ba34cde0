/*
 * Accepts analytics events and discards them, since PostEvent has an empty body.
 */
using UnityEngine;
public static class AnalyticsCtrl 
{
	public static void PostEvent (string category,string action,string label)
	{
	}	
}
