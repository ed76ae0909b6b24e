/*
 * Plays the mega-ball bonus by sending collision and trigger messages straight to pegs and chests,
 * not by running physics. Start builds the prefab with ball and peg prefabs, two chests and the
 * given round count. It then starts the bonus and finds the spawned ball clone. Fire presses the
 * UI item that launches a ball. The result and ends fields record what the completion callback
 * reports and how often it runs, so a test can check that the bonus ends exactly once.
 */
using System.Linq;
using MelriRia;
using MelriRia.Bonuses;
using UnityEngine;
using Xunit;

public class MegaBallBonusTest : EngineTest
{
	/// <summary>
	/// -1 marks a result not yet reported, and ends counts callback calls.
	/// </summary>
	int result = -1, ends;
	MegaBallBonus bonus;
	GameObject ball;

	// Started with the given rounds and two chests: 10 points and a round, and 5 points.
	MegaBallChest[] Start(uint rounds)
	{
		GameObject prefab = Host.Prefab("MegaBall", p =>
		{
			p.AddComponent<Screen>();
			var b = p.AddComponent<MegaBallBonus>();
			b.m_BallObject = Host.Prefab("Ball", o => { o.AddComponent<Rigidbody2D>().gravityScale = 0f; o.AddComponent<Collider2D>(); });
			b.m_PegObject = Host.Prefab("Peg", o => o.AddComponent<MegaBallPeg>());
			b.m_CanonObject = Child(p, "canon");
			b.m_BallSpawnAnchorObject = Child(b.m_CanonObject, "anchor");
			b.m_BallSpawnAnchorObject.transform.localPosition = new Vector3(0f, 1f);
			b.m_PegsContainerObject = Child(p, "pegs");
			b.m_ScoreTextObject = Text(p, "score");
			b.m_RoundsTextObject = Text(p, "rounds");
			(b.m_UIObject = Child(p, "ui")).AddComponent<tk2dUIItem>();
			b.m_StartingRounds = rounds;
			b.m_PegHit = new AudioClip("peg");
			// The tests expect chests[0] to be the chest worth 10 points plus one round, and
			// chests[1] to be the chest worth 5 points and no round.
			foreach (var (score, add) in new[] { (10, 1), (5, 0) })
			{
				var chest = Child(p, "chest").AddComponent<MegaBallChest>();
				chest.m_Bonus = b;
				chest.m_ScoreValue = score;
				chest.m_RoundsValue = add;
				Child(chest.gameObject, "fx").AddComponent<ParticleSystem>();
			}
		});
		bonus = Object.Instantiate(prefab).GetComponent<MegaBallBonus>();
		bonus.StartBonus(0, s => { result = s; ends++; });
		Host.Step();
		// The ball exists as a clone under the bonus after one step. The tests keep this one
		// object and reuse it in every round.
		ball = bonus.transform.Find("Ball(Clone)").gameObject;
		return bonus.GetComponentsInChildren<MegaBallChest>();
	}

	void Fire() { bonus.m_UIObject.GetComponent<tk2dUIItem>().Press(); }

	GameObject[] Pegs() { return bonus.m_PegsContainerObject.transform.Cast<Transform>().Select(t => t.gameObject).ToArray(); }

	string Text(GameObject o) { return o.GetComponent<ITextComponent>().text; }

	[Fact]
	public void PegsHideAndRaiseThePitchChestsScoreAndRestartTheRoundAndZeroRoundsEndTheBonus()
	{
		MegaBallChest[] chests = Start(1);
		float angle = bonus.m_CanonObject.transform.eulerAngles.z;
		// One more step must turn the canon, so it swings on its own before any press.
		Host.Step();
		Assert.NotEqual(angle, bonus.m_CanonObject.transform.eulerAngles.z);

		Fire();
		Assert.True(ball.activeSelf);
		// Firing with one starting round spends that round, leaving 0.
		Assert.Equal("0", Text(bonus.m_RoundsTextObject));
		GameObject[] pegs = Pegs();
		// The bonus lays out 104 pegs in the container.
		Assert.Equal(104, pegs.Length);
		pegs[0].SendMessage("OnCollisionExit2D", new Collision2D(ball));
		pegs[1].SendMessage("OnCollisionExit2D", new Collision2D(ball));
		Assert.False(pegs[0].activeSelf || pegs[1].activeSelf);
		// Each peg hit plays the peg clip on its own AudioSource, and each hit raises the pitch by
		// 0.05: 1 for the first hit, 1.05 for the second.
		Assert.Equal(new[] { 1f, 1.05f }, SoundManager.sharedManager().GetComponents<AudioSource>()
			.Where(s => s.clip == bonus.m_PegHit).Select(s => s.pitch));

		// Landing in chest 0 adds 10 points and one round, restores every peg and hides the ball,
		// ready for the next round.
		chests[0].SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
		Assert.Equal("10", Text(bonus.m_ScoreTextObject));
		Assert.Equal("1", Text(bonus.m_RoundsTextObject));
		Assert.True(pegs.All(p => p.activeSelf));
		Assert.False(ball.activeSelf);
		Assert.True(chests[0].GetComponentInChildren<ParticleSystem>().isPlaying);

		Fire();
		chests[1].SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
		// The second round lands in the 5-point chest and adds no round, so 10 + 5 = 15 is
		// reported between 1.9 s and 2 s later.
		Host.Run(1.9f);
		Assert.Equal(-1, result);
		Host.Run(0.1f);
		Assert.Equal(15, result);
		Host.Run(0.35f);
		Assert.True(bonus == null);
	}

	[Fact]
	public void APressWhileTheBallDropsSpendsNothingAndALostBallEndsItsRoundOnceAndTheLastOneEndsTheBonus()
	{
		Start(2);
		Fire();
		// The second press comes while the ball is still dropping and is expected to spend
		// nothing, so of 2 rounds, 1 is left.
		Fire();
		Assert.Equal("1", Text(bonus.m_RoundsTextObject));
		GameObject peg = Pegs()[0];
		peg.SendMessage("OnCollisionExit2D", new Collision2D(ball));

		// A ball at y -1 counts as lost: the next step hides it and brings back the peg it hit.
		ball.transform.position = new Vector3(0f, -1f);
		Host.Step();
		Assert.False(ball.activeSelf);
		Assert.True(peg.activeSelf);
		Fire();
		Assert.Equal("0", Text(bonus.m_RoundsTextObject));
		Assert.True(ball.activeSelf);

		ball.transform.position = new Vector3(0f, -1f);
		// Once the last ball is lost, the bonus ends with a score of 0. A further press neither
		// spends a round nor calls the callback a second time.
		Host.Run(2.1f);
		Fire();
		Assert.Equal("0", Text(bonus.m_RoundsTextObject));
		Assert.Equal(0, result);
		Assert.Equal(1, ends);
	}
}
