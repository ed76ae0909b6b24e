/*
 * Drives the cut-the-rope bonus with simulated swipes on a two-chest prefab built in code, then
 * checks what a cut does over time. Start builds and starts the bonus, and Chest fills in one
 * chest item. Pixel turns world points into screen positions, which MouseSwipe and TouchSwipe feed
 * through Input one Host.Step at a time. Each swipe presses, drags and releases over three steps,
 * so the controller sees each state in its own frame. The result field stays -1 until the bonus
 * reports its win through the callback given to StartBonus.
 */
using MelriRia;
using MelriRia.Bonuses;
using UnityEngine;
using Xunit;

public class CutTheRopeBonusTest : EngineTest
{
	/// <summary>
	/// Sentinel for the completion callback: -1 means the callback has not run yet, and the first
	/// test checks this before its final wait.
	/// </summary>
	int result = -1;

	// Two chests hanging at world x -2 and 2, y 0, their ropes reaching up to y 2; the chests do not swing.
	CutTheRopeBonusController Start()
	{
		GameObject prefab = Host.Prefab("CutTheRope", p =>
		{
			p.AddComponent<Screen>();
			var c = p.AddComponent<CutTheRopeBonusController>();
			c.m_instructions = Child(p, "instructions").AddComponent<SpriteRenderer>();
			c.m_touchParticle = Child(p, "touch");
			c.m_cutTheRopeParticle = Child(p, "cutParticle");
			c.m_winScreen = Child(p, "win");
			Text(c.m_winScreen, "text");
			c.m_bush = Child(p, "bush");
			c.m_chests = new[] { Chest(p, -2f), Chest(p, 2f) };
		});
		var bonus = Object.Instantiate(prefab).GetComponent<CutTheRopeBonusController>();
		// 1234 is the win the first test expects to see on the win screen as "1,234" and later
		// back through the callback.
		bonus.StartBonus(1234, s => result = s);
		Host.Run(0.5f);
		return bonus;
	}

	static CutTheRopeChestItem Chest(GameObject p, float x)
	{
		var item = Child(p, "item").AddComponent<CutTheRopeChestItem>();
		// Zero start velocity and zero force range, with the zero gravity scale below, keep the
		// chest where it is built, so the pixel points the swipes aim at stay valid.
		item.m_startVelocity = item.m_addForceRange = 0f;
		item.m_Rope = Child(item.gameObject, "rope");
		// The rope sits one unit above its chest at the same x; for the right chest, x is 2, so a
		// swipe from world x 1 to x 3 crosses it.
		item.m_Rope.transform.localPosition = new Vector3(x, 1f);
		item.m_Rope.AddComponent<HingeJoint2D>();
		item.m_ropeNormalStateSpriteRenderer = item.m_Rope.AddComponent<SpriteRenderer>();
		item.m_ropeGlowSpriteRenderer = Child(item.m_Rope, "glow").AddComponent<SpriteRenderer>();
		item.m_Chest = Child(item.gameObject, "chest").AddComponent<tk2dSpriteAnimator>();
		item.m_Chest.transform.localPosition = new Vector3(x, 0f);
		item.m_Chest.clips.Add(new tk2dSpriteAnimationClip { name = "open" });
		item.m_Chest.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
		item.m_coinsParticle = Child(item.gameObject, "coins");
		return item;
	}

	// World point to screen pixel: the camera sits at the origin, 100 px per unit, 1024 x 768.
	static Vector3 Pixel(float x, float y) { return new Vector3(512f + x * 100f, 384f + y * 100f); }

	static void MouseSwipe(Vector3 from, Vector3 to)
	{
		Input.mousePosition = from;
		// The first step sets both down and held, the second keeps only held while the pointer
		// moves to the end point, and the third sets up.
		Input.mouseButtonDown = Input.mouseButton = true;
		Host.Step();
		Input.mouseButtonDown = false;
		Input.mousePosition = to;
		Host.Step();
		Input.mouseButton = false;
		Input.mouseButtonUp = true;
		Host.Step();
		// Cleared afterwards so the next swipe starts with no button state left over.
		Input.mouseButtonUp = false;
	}

	static void TouchSwipe(Vector3 from, Vector3 to)
	{
		// Began at the start point, then Moved and Ended at the end point. Clearing before each
		// add keeps exactly one touch in Input.touches for each step.
		foreach (var (phase, at) in new[] { (TouchPhase.Began, from), (TouchPhase.Moved, to), (TouchPhase.Ended, to) })
		{
			Input.touches.Clear();
			Input.touches.Add(new Touch { phase = phase, position = at });
			Host.Step();
		}
		// Leaves no touch behind for later steps.
		Input.touches.Clear();
	}

	[Fact]
	public void ATouchSwipeAcrossARopeDropsAndOpensItsChestAndTheWinFliesToTheCamera()
	{
		CutTheRopeBonusController bonus = Start();
		CutTheRopeChestItem chest = bonus.m_chests[1];
		// A lone Began touch comes first, to check that the touch particle moves to the touched
		// world point (1, 0.5). Pixel maps that point to (612, 434).
		Input.touches.Add(new Touch { phase = TouchPhase.Began, position = Pixel(1f, 0.5f) });
		Host.Step();
		Assert.Equal(new Vector2(1f, 0.5f), (Vector2)bonus.m_touchParticle.transform.position);
		// The swipe from (1, 0.5) to (3, 0.2) crosses the right chest's rope, which is index 1.
		TouchSwipe(Pixel(1f, 0.5f), Pixel(3f, 0.2f));

		Assert.False(chest.m_Rope.GetComponent<HingeJoint2D>().enabled);
		// The rope fades over about half a second: it is partly faded after 0.25 s and fully
		// transparent after 0.5 s.
		Host.Run(0.25f);
		Assert.InRange(chest.m_ropeNormalStateSpriteRenderer.color.a, 0.3f, 0.7f);
		Host.Run(0.25f);
		Assert.Equal(0f, chest.m_ropeNormalStateSpriteRenderer.color.a, 3);
		Host.Run(1f);
		Assert.False(chest.m_Rope.activeSelf);
		Assert.True(chest.m_Chest.Playing);
		Assert.False(chest.m_coinsParticle.activeSelf);
		// The coins particle appears only after a further 1.5 s. The win screen shows at the same
		// time, with the amount formatted with a thousands separator.
		Host.Run(1.5f);
		Assert.True(chest.m_coinsParticle.activeSelf);
		Assert.True(bonus.m_winScreen.activeSelf);
		Assert.Equal("1,234", bonus.m_winScreen.GetComponentInChildren<ITextComponent>().text);
		// After another second the win screen has reached z -5 at full scale.
		Host.Run(1f);
		Assert.Equal(new Vector3(0f, 0f, -5f), bonus.m_winScreen.transform.position);
		Assert.Equal(Vector3.one, bonus.m_winScreen.transform.localScale);
		Assert.Equal(0f, chest.m_ropeGlowSpriteRenderer.color.a);
		// The callback has not run yet; it runs only within the next 3.4 s, after which the bonus
		// object has been destroyed.
		Assert.Equal(-1, result);
		Host.Run(3.4f);
		Assert.Equal(1234, result);
		Assert.True(bonus == null);
	}

	[Fact]
	public void SwipesThatMissTheRopesOrStayBelowTheChestsCutNothingAndOnlyOneRopeIsEverCut()
	{
		CutTheRopeBonusController bonus = Start();
		HingeJoint2D left = bonus.m_chests[0].m_Rope.GetComponent<HingeJoint2D>(), right = bonus.m_chests[1].m_Rope.GetComponent<HingeJoint2D>();
		// A swipe at y 1 between the ropes at x -2 and 2 touches neither rope. A swipe below the
		// right chest, from y -0.5 to -0.1, is expected to cut nothing either.
		MouseSwipe(Pixel(-1f, 1f), Pixel(1f, 1f));
		MouseSwipe(Pixel(1f, -0.5f), Pixel(3f, -0.1f));
		Assert.True(left.enabled && right.enabled);

		// A long swipe from (3, -0.5) to (-3, 0) is expected to cut only the left rope. A later
		// swipe across the right rope at y 1 then leaves it attached, because only one rope is
		// ever cut.
		MouseSwipe(Pixel(3f, -0.5f), Pixel(-3f, 0f));
		Assert.False(left.enabled);
		Assert.True(right.enabled);
		MouseSwipe(Pixel(1f, 1f), Pixel(3f, 1f));
		Assert.True(right.enabled);
	}
}
