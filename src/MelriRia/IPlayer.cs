/*
 * Player state: balance, score, level, three named jackpots plus a read-only Jackpot, collect and
 * last played dates, bet index, volumes and flags, with an event raised when the balance changes.
 */
namespace MelriRia
{
	using System;

	public interface IPlayer {

		/// <summary>
		/// The event passes no arguments, so handlers must call getBalance to read the new value.
		/// </summary>
		event Action onBalanceChanged;

		long BronzeJackpot { get; set; }

		long SilverJackpot { get; set; }

		long GoldJackpot { get; set; }

		/// <summary>
		/// Balance and score changes are long deltas, while canBet takes an int bet.
		/// </summary>
		void addBalance(long change);

		void addLevel(int level);

		void addScore(long change);

		bool canBet(int bet);

		DateTime getNextCollectDate();

		void setNextCollectDate(DateTime nextCollectDate);

		long getBalance();

		int getLevel();

		int getLastBetIndex();

		DateTime getLastPlayedDate();

		void setLastPlayedDate(DateTime lastPlayedDate);

		int getConcurrentDaysPlayed();

		void setConcurrentDaysPlayed(int concurrentDaysPlayed);

		/// <summary>
		/// Stores the index of the last bet, not the bet amount itself.
		/// </summary>
		void setLastBetIndex(int lastBetIndex);

		long getScore();

		void levelUp();

		float soundEffectVolume { get; set; }

		float musicVolume { get; set; }

		string getDeviceId();

		bool hasSeenBonus();

		void setHasSeenBonus(bool hasSeenBonus);

		void increaseEventCounter();

		long getEventCounter();

		string getFacebookID();

		string getLastPlayedVersion();

		long Jackpot { get; }
	}
}
