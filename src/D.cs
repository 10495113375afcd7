using UnityEngine;

namespace ExtraFunctions {
	/// <summary>
	/// Named level indices.
	/// </summary>
	public static class D {
		public static class Level {
			public const int CHARLIE = GameManager.lvl_charlie;
		}
	}
}
