using UnityEngine;
using System.Collections.Generic;
using MelriRia;

// ===================== -- !!! -- =====================
// Editing this object, don't forget to add the changes in
// SpinResultSerializer.cs also otherwise bad things will happen!
// ===================== -- !!! -- =====================

// This class wraps MelriRia.ResultSet in a more visible manner for us the client programmers.
public class SpinResult : ISpinResult
{
  // ======================================== VARIABLES ===================================================== //
  public SPIN_RESULT_TYPE spinResultType { get; private set; }

  /// <summary>
  /// This is the network result this object wraps. The constructor stores it as given, with no null
  /// check.
  /// </summary>
  public ResultSet resultSet { get; set; }

  /** The betAmount for the current spin. */
  public int bet { get; set; }

  /** The lines for the current spin. */
  public int lines { get; set; }

  /** True if the current spin is part of a free spin session */
  public bool isFreeSpin { get; set; }

  /** Total win amount */
  public long winAmount { get; set; }

  /** Line win only */
  public long lineWinAmount { get; set; }

  /** Score */
  public long score { get; set; }

  /** Win amount that comes from the flying sack */
  public long flyingSackWinAmount { get; set; }

  /** List of all the winning lines */
  public List<LineWinData> lineWinsList { get; set; }

  /** List of all the special symbol wins like wizard, diamond scatter. */
  public List<LineWinData> specialWins { get; set; }

  /** The current odds id, we need to cache it to deal with a later call to respin */
  public string odds_id { get; set; }

  /** True if a special symbol - Lilypad or Diamond - was picked */
  public bool hasSpecailSymbols { get; set; }

  /** True if the game features big wins can be false, otherwise there is a bigWin and the bigWinType member should be take into use */
  public BIG_WIN_TYPE bigWinType { get; set; }

  /** How many free spins, was acquired. */
  public int freeSpins { get; set; }

  /** True if the current configuration yields a level-up.*/
  public bool hasLevelUp { get; set; }

  /** The amount of credits, which the levelup operations yielded */
  public long levelUpAmount { get; set; }

  /** The bonusResult reference holds the result from triggering a bonus game */
  public BonusResult bonusResult { get; set; }

  /** True if a bonus was played. */
  public bool hasBonus { get; set; }

  /** True if the main reel set launched a new minor/major/mega jackpot */
  public bool hasJackpot { get; set; }

  /** The amount this person won on jackpot if any was won. */
  public long jackpotWin { get; set; }
  /** True if the main reel set launched a mystery box */
  public bool hasMysteryBox { get; set; }

  /** The amount of the mystery box if one was launched.*/
  public long mysteryBoxWin { get; set; }

  /** The type of win from sacks broken in flying scene.*/
  public SackWinType sackWinType { get; set; }

  /** The odds threshold for selecting low paying win if this is bad luck protection is on */
  public int lowPayoutThreshold { get; set; }

  /** The odds threshold for selecting a bigger win if this is feel good is on */
  public int highPayoutThreshold { get; set; }

  /** Any side experiences gained from this spin. */
  public long sideExperincesWins { get; set; }

    /// <summary>
    /// These two flags and jackpotType are set to defaults by the constructor and are otherwise
    /// filled in by whoever builds the result.
    /// </summary>
    public bool hasRespin { get; set; }

    public bool hasScatter { get; set; }

    public MelriRia.eJackpotType jackpotType { get; set; }

  // ======================================== ROUTINES ====================================================== //

  public SpinResult(ResultSet resultSet)
{
    // Every result starts out as a single spin with no wins, no bonus and a regular jackpot type.
    // The two win lists start empty rather than null, so the add methods always work.
    this.resultSet = resultSet;
    this.spinResultType = SPIN_RESULT_TYPE.SINGLE;
    this.lineWinsList = new List<LineWinData >();
    this.specialWins = new List<LineWinData>();
    this.winAmount = 0;
    this.lineWinAmount = 0;
    this.flyingSackWinAmount = 0;
    this.hasSpecailSymbols = false;
    this.bigWinType = BIG_WIN_TYPE.NONE;
    this.freeSpins = 0;
    this.hasRespin = false;
    this.hasScatter = false;
    this.hasLevelUp = false;
    this.levelUpAmount = 0;
    this.bonusResult = null;
    this.hasBonus = false;
    this.hasJackpot = false;
    this.jackpotWin = 0;
    this.sideExperincesWins = 0;
    this.score = 0;
    this.jackpotType = MelriRia.eJackpotType.REGULAR;
}

// For reporting purposes we need to return the total bet amount correctly
  public int getReportTotalBetAmount() {
    // Free spins report a total bet of 0 since nothing is wagered; otherwise the total is bet
    // times lines, e.g. bet 50 on 20 lines reports 1000. The product is int, so very large bets
    // can overflow.
    return isFreeSpin ? 0 : (bet * lines);
  }

  /**
   * adds a LineWinData to the lineWinsList parameter
   * 
   * @param lineWin added to the lineWinsList
   * 
   * @return void
   **/
  public void addLineWin(LineWinData lineWin) {
    // Wins are appended in the order they are reported, and duplicates are kept.
    lineWinsList.Add(lineWin);
  }

  /**
   * adds a LineWinData to the specialWins parameter
   * 
   * @param lineWin added to specialWins list.
   * 
   * @return void
   **/
  public void addSpecialWin(LineWinData specialWin) {
    // Special wins go into their own list, so lineWinsList holds only regular line wins.
    specialWins.Add(specialWin);
  }
}
