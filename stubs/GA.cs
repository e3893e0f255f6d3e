// Stand-in of the analytics plug-in: each event is printed, as the device would send it.
using UnityEngine;

public static class GA {
	public static class API {
		public static class Design {
			public static void NewEvent (string eventName) {
				EngineHost.Print ("analytics design: " + eventName);
			}
		}
		public static class Business {
			public static void NewEvent (string eventName, string currency, int amount) {
				EngineHost.Print ("analytics business: " + eventName + " " + currency + " " + amount);
			}
		}
		public static class Error {
			public static void NewEvent (GA_Error.SeverityType severity, string message) {
				EngineHost.Print ("analytics error: " + severity + " " + message);
			}
		}
	}
}

public class GA_Error {
	public enum SeverityType { critical, error, warning, info, debug }
}
