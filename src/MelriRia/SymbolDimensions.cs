using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Size, odds and reel limits of one symbol.
	/// </summary>
	public class SymbolDimensions
	{
		public int width;
		public int height;
		public int odds;
		public bool isStack;
		public bool isLimitedToSpecificReels;
		public List<int> specificReelsList = new List<int>();
		public string itemIdentifier;
		public OddsData.SYMBOLS symbolIdentifier;
	}
}
