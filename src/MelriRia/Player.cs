/*
 * Keeps a player's state in memory: balance, level, score, bet index, dates, flags, jackpots,
 * volumes and Facebook link. Almost everything is exposed through plain getters and setters. Only
 * balance changes notify others, through onBalanceChanged, which addBalance raises.
 */
using System;

namespace MelriRia
{
	/// <summary>
	/// The player's state: balance, level, score, jackpots, settings and Facebook link.
	/// </summary>
	public class Player : IPlayer, IFacebookData
	{
		public event Action onBalanceChanged;

		private long balance;
		private int level;
		private long score;
		private int lastBetIndex;
		private DateTime nextCollectDate;
		private DateTime lastPlayedDate;
		private int concurrentDaysPlayed;
		private bool seenBonus;
		private long eventCounter;
		private string facebookID;
		private bool connectedToFB;
		/// <summary>
		/// Each Player instance gets a new random GUID, so the id does not carry over from one
		/// instance to another.
		/// </summary>
		private string deviceId = Guid.NewGuid().ToString();
		private string lastPlayedVersion = string.Empty;

		public long BronzeJackpot { get; set; }

		public long SilverJackpot { get; set; }

		public long GoldJackpot { get; set; }

		public long Jackpot { get; set; }

		/// <summary>
		/// Both volumes start at full, 1.
		/// </summary>
		public float soundEffectVolume { get; set; } = 1f;

		public float musicVolume { get; set; } = 1f;

		public void addBalance(long change)
		{
			// A zero change returns early, so listeners hear only of real changes. Negative
			// changes are applied as given and can take the balance below zero.
			if (change == 0)
			{
				return;
			}
			balance += change;
			if (onBalanceChanged != null)
			{
				onBalanceChanged();
			}
		}

		/// <summary>
		/// Adds to the level rather than setting it; levelUp does the same with a step of 1.
		/// </summary>
		public void addLevel(int level)
		{
			this.level += level;
		}

		public void addScore(long change)
		{
			score += change;
		}

		public bool canBet(int bet)
		{
			// A bet equal to the balance is allowed: with a balance of 100, canBet(100) is true
			// and canBet(101) is false.
			return bet <= balance;
		}

		public DateTime getNextCollectDate()
		{
			return nextCollectDate;
		}

		public void setNextCollectDate(DateTime nextCollectDate)
		{
			this.nextCollectDate = nextCollectDate;
		}

		public long getBalance()
		{
			return balance;
		}

		public int getLevel()
		{
			return level;
		}

		public int getLastBetIndex()
		{
			return lastBetIndex;
		}

		public DateTime getLastPlayedDate()
		{
			return lastPlayedDate;
		}

		public void setLastPlayedDate(DateTime lastPlayedDate)
		{
			this.lastPlayedDate = lastPlayedDate;
		}

		public int getConcurrentDaysPlayed()
		{
			return concurrentDaysPlayed;
		}

		public void setConcurrentDaysPlayed(int concurrentDaysPlayed)
		{
			this.concurrentDaysPlayed = concurrentDaysPlayed;
		}

		public void setLastBetIndex(int lastBetIndex)
		{
			this.lastBetIndex = lastBetIndex;
		}

		public long getScore()
		{
			return score;
		}

		public void levelUp()
		{
			level++;
		}

		public string getDeviceId()
		{
			return deviceId;
		}

		public bool hasSeenBonus()
		{
			return seenBonus;
		}

		public void setHasSeenBonus(bool hasSeenBonus)
		{
			seenBonus = hasSeenBonus;
		}

		public void increaseEventCounter()
		{
			eventCounter++;
		}

		public long getEventCounter()
		{
			return eventCounter;
		}

		public string getFacebookID()
		{
			return facebookID;
		}

		public void setFacebookID(string fbid)
		{
			facebookID = fbid;
		}

		public bool didConnectToFB()
		{
			return connectedToFB;
		}

		public void setDidConnectToFB(bool didConnectToFB)
		{
			connectedToFB = didConnectToFB;
		}

		public string getLastPlayedVersion()
		{
			return lastPlayedVersion;
		}
	}
}
