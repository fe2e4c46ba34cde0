/*
 * Holds three ad timing settings as static ints that only this class can set.
 */
using UnityEngine;

public class ServerConfig : MonoBehaviour {
	public static int NewUserNoAdTime {
		get;
		private set;
	}
	public static int NewUserNoAdDay {
		get;
		private set;
	}
	public static int InterAdsInteral {
		get;
		private set;
	}
}
