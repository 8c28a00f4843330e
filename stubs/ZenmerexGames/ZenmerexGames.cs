// Plain stand-in for the more-games SDK: opening the page is printed.
namespace ZenmerexGames.Common {
	public static class Singleton<T> where T : class, new() {
		static T instance;
		public static T GetInstance () { return instance ??= new T (); }
	}
}

namespace ZenmerexGames.MoreGames {
	public class MoreGamesManager {
		public void Show () { UnityEngine.Debug.Log ("MoreGames: the more-games page opens"); }
	}
}
