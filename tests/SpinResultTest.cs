/*
 * Checks that the reported total bet is bet times lines, 50 × 20 = 1000, and 0 on a free spin.
 */
using MelriRia;
using Xunit;

public class SpinResultTest
{
	[Fact]
	public void ReportsBetTimesLinesAndNothingOnFreeSpins()
	{
		SpinResult result = new SpinResult(null) { bet = 50, lines = 20 };
		Assert.Equal(1000, result.getReportTotalBetAmount());
		result.isFreeSpin = true;
		Assert.Equal(0, result.getReportTotalBetAmount());
	}
}
