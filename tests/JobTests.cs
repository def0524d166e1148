using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene "game" as the start does and steps game time.
public class JobTests
{
	static GameObject[] Dots(string tag) => GameObject.FindGameObjectsWithTag(tag);
	static script_dotBeh Beh(GameObject dot) => dot.GetComponent<script_dotBeh>();

	static void Load()
	{
		Game.Load();
		// One step runs every Start, including those of objects made during another Start, so the
		// spawned dots exist and have moved once before any assertion.
		World.Step();
	}

	// Two dots of the scene, 6 s old, moved away from the rest to where they begin to touch,
	// slowly enough for a collision power of 1; as before the first count, totalDots is 0.
	static (script_dotBeh, script_dotBeh) Pair(string tagA, string tagB)
	{
		Load();
		script_dotsNumControl.totalDots = 0;
		// Index 0 of each tag is the scene's own dotM or dotF, made first in Build, so [1] and [2]
		// are spawned dots and are distinct even when both tags are the same.
		script_dotBeh a = Beh(Dots(tagA)[1]), b = Beh(Dots(tagB)[2]);
		a.transform.position = new Vector3(1000, 1000, 1000);
		// The two are half a unit apart, which is closer than the touch distance whenever their x
		// scales average more than 0.5.
		b.transform.position = new Vector3(1000.5f, 1000, 1000);
		a.lifeTime = b.lifeTime = 6;
		return (a, b);
	}

	static GameObject[] AllDots() => Dots("dotM").Concat(Dots("dotF")).ToArray();
	static int Count() => AllDots().Length;

	[Fact]
	public void Spawn()
	{
		Load();
		foreach (var (tag, maxMass) in new[] { ("dotM", 14), ("dotF", 9) }) {
			// The two dots from Build are left out, so the 80 counted are only the spawned ones.
			var dots = Dots(tag).Where(d => d != Game.dotM && d != Game.dotF).ToArray();
			Assert.Equal(80, dots.Length);
			foreach (var dot in dots) {
				// One step has moved them a little, and a chance touch shifts the mass by up to 0.1.
				Assert.InRange(dot.transform.position.x, 4.9f, 249.1f);
				Assert.InRange(dot.transform.position.y, 4.9f, 14.1f);
				Assert.InRange(dot.transform.position.z, 4.9f, 194.1f);
				Assert.InRange(dot.GetComponent<Rigidbody>().mass, 4.9f, maxMass + 0.1f);
			}
		}
	}

	[Fact]
	public void Movement()
	{
		Load();
		// The first male with a nonzero force is taken, so there is a push that should move it.
		var move = Dots("dotM").Select(d => d.GetComponent<script_dotMovement>()).First(m => m.xForce != 0);
		Assert.Equal(move.GetComponent<Rigidbody>().mass / 10, move.forceMultiplayer);
		Assert.InRange(move.xForce / move.forceMultiplayer, -50, 49);
		Assert.InRange(move.forceTime, 5, 9);
		var x = move.transform.position.x;
		// Run takes forceTime / 0.02 steps, rounded, so a forceTime of 7 gives 350 steps;
		// afterwards forceLastTime should have started again near zero.
		World.Run(move.forceTime);
		Assert.NotEqual(x, move.transform.position.x);
		Assert.True(move.forceLastTime < 0.1f);
	}

	[Fact]
	public void AgeingAndDeath()
	{
		Load();
		var dot = Dots("dotF")[1];
		var beh = Beh(dot);
		Assert.InRange(beh.lifeSpan, 60, 119);
		var lifeTime = beh.lifeTime;
		World.Step();
		Assert.Equal(lifeTime + Time.fixedDeltaTime, beh.lifeTime);
		var z = dot.transform.localScale.z;
		// Once lifeTime reaches lifeSpan, each step takes 0.02 off the z scale.
		beh.lifeTime = beh.lifeSpan;
		World.Step();
		Assert.Equal(z - 0.02f, dot.transform.localScale.z);
		// From a scale of 0.03, one step leaves about 0.01 and the dot still alive, and the next
		// step destroys it, after which it is no longer found by tag.
		dot.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		World.Step();
		Assert.True(dot);
		World.Step();
		Assert.False(dot);
		Assert.DoesNotContain(dot, Dots("dotF"));
	}

	[Fact]
	public void FallBelowMinus50()
	{
		Load();
		var dot = Dots("dotM")[1];
		// A y of -49 is kept and -51 destroyed, so the cut lies between them, and the movement in
		// one step is too small to cross it.
		dot.transform.position = new Vector3(10, -49, 10);
		World.Step();
		Assert.True(dot);
		dot.transform.position = new Vector3(10, -51, 10);
		World.Step();
		Assert.False(dot);
	}

	[Fact]
	public void Collision()
	{
		var (a, b) = Pair("dotM", "dotM");
		var count = Count();
		var scale = a.transform.localScale;
		var mass = a.GetComponent<Rigidbody>().mass;
		World.Step();
		var now = a.transform.localScale;
		Assert.NotEqual(scale, now);
		// Two males touching change each other's scales by at most 0.1 per axis and the mass by at
		// most 0.1, make no child, and leave dotStrength as the sum of the three scales.
		foreach (var (before, after) in new[] { (scale.x, now.x), (scale.y, now.y), (scale.z, now.z) })
			Assert.InRange(after, before - 0.1f, before + 0.1f);
		Assert.InRange(a.GetComponent<Rigidbody>().mass, mass - 0.1f, mass + 0.1f);
		Assert.NotEqual(mass, a.GetComponent<Rigidbody>().mass);
		Assert.Equal(now.x + now.y + now.z, a.dotStrength);
		Assert.NotEqual(scale, b.transform.localScale);
		Assert.Equal(count, Count());
	}

	[Fact]
	public void Mating()
	{
		var (male, female) = Pair("dotM", "dotF");
		female.transform.localScale = new Vector3(2, 2, 2);
		var before = AllDots();
		World.Step();
		// Exactly one new dot is expected, created at age 0 about one unit above the parents'
		// height of 1000.
		var child = AllDots().Except(before).Single();
		Assert.Equal(0, Beh(child).lifeTime);
		// The mean of 1 and 2, give or take the parents' own drift on touching.
		Assert.InRange(child.transform.localScale.x, 1.4f, 1.6f);
		Assert.InRange(child.transform.position.y, 1000.9f, 1001.1f);
		// The male's mating is used up, and both parents stay.
		Assert.False(male.canMate);
		Assert.True(male.gameObject && female.gameObject);
	}

	/// <summary>
	/// Each row breaks one condition of Mating: two males, a male of 4 s, a female of 4 s, or a
	/// male that cannot mate.
	/// </summary>
	[Theory]
	[InlineData("dotM", "dotM", 6, 6, true)]
	[InlineData("dotM", "dotF", 4, 6, true)]
	[InlineData("dotM", "dotF", 6, 4, true)]
	[InlineData("dotM", "dotF", 6, 6, false)]
	public void NoChildUnlessAnOldMaleAbleToMateTouchesAnOldFemale(string tagA, string tagB, float ageA, float ageB, bool canMate)
	{
		var (a, b) = Pair(tagA, tagB);
		a.lifeTime = ageA;
		b.lifeTime = ageB;
		a.canMate = canMate;
		var count = Count();
		World.Step();
		Assert.Equal(count, Count());
	}

	[Fact]
	public void MaleCooldown()
	{
		Load();
		var male = Beh(Dots("dotM")[1]);
		Assert.InRange(male.maxMateDelay, 10, 29);
		male.canMate = false;
		// With a maxMateDelay of 15, for example, 14.9 s is 745 steps and canMate is still false;
		// the 10 further steps of 0.2 s bring it back, with mateDelay restarted.
		World.Run(male.maxMateDelay - 0.1f);
		Assert.False(male.canMate);
		World.Run(0.2f);
		Assert.True(male.canMate);
		Assert.True(male.mateDelay < 0.2f);
	}

	/// <summary>
	/// At a total of 300, equal to maxDots, no child is made and the parents stay; at 301 both
	/// parents are removed, so the count drops by 2.
	/// </summary>
	[Theory]
	[InlineData(300, true)]
	[InlineData(301, false)]
	public void NoChildAtTheCapAndParentsGoneOverIt(int total, bool parentsStay)
	{
		var (male, female) = Pair("dotM", "dotF");
		script_dotsNumControl.totalDots = total;
		var count = Count();
		World.Step();
		Assert.Equal(parentsStay ? count : count - 2, Count());
		Assert.Equal(parentsStay, male.gameObject && female.gameObject);
	}

	[Fact]
	public void CountAndCap()
	{
		Load();
		// -1 marks the count as not yet taken. With Load's step, the run brings game time to 1.98
		// s, and the next step reaches 2 s, where the count is 162, that is 81 dots of each tag.
		script_dotsNumControl.totalDots = -1;
		World.Run(1.96f);
		Assert.Equal(-1, script_dotsNumControl.totalDots);
		Assert.Equal(300, script_dotsNumControl.maxDots);
		World.Step();
		Assert.Equal(162, script_dotsNumControl.totalDots);
		Object.Destroy(Dots("dotF")[1]);
		// The destroyed dot shows in the count only at 5 s of game time: 2.98 s is 149 steps to
		// 4.98 s, and one more step reaches 5 s.
		World.Run(2.98f);
		Assert.Equal(162, script_dotsNumControl.totalDots);
		World.Step();
		Assert.Equal(161, script_dotsNumControl.totalDots);
	}

	[Fact]
	public void CountsShown()
	{
		Load();
		// At 0.98 s the texts have never been set. The step to 1 s fills them with 80 males while
		// 81 dots carry the tag, and the loss of a male shows only at 4 s.
		World.Run(0.96f);
		Assert.Null(Game.ui.maleNumText.text);
		World.Step();
		Assert.Equal("Male : 80", Game.ui.maleNumText.text);
		Assert.Equal("Female : 80", Game.ui.femaleNumText.text);
		Object.Destroy(Dots("dotM")[1]);
		World.Run(2.98f);
		Assert.Equal("Male : 80", Game.ui.maleNumText.text);
		World.Step();
		Assert.Equal("Male : 79", Game.ui.maleNumText.text);
	}

	[Fact]
	public void FollowedDotShown()
	{
		Load();
		World.Run(0.96f);
		var dot = Beh(script_viewSwitch.currentDot);
		// At 0.98 s the life text still holds the value from the first step, 0.02, while the other
		// texts are checked after the step to 1 s.
		Assert.Equal("Lifetime : " + Time.fixedDeltaTime + " / " + dot.lifeSpan, Game.ui.dotLife.text);
		World.Step();
		Assert.Equal("Strength : " + dot.dotStrength, Game.ui.dotStrength.text);
		Assert.Equal("Mate Cooldown : " + (dot.maxMateDelay - dot.mateDelay), Game.ui.dotMateTimer.text);
		Assert.Equal("Lifetime : " + dot.lifeTime + " / " + dot.lifeSpan, Game.ui.dotLife.text);
		var shown = Game.Screen();
		// Once the followed dot is gone, two more seconds leave everything on the screen
		// unchanged.
		Object.Destroy(dot.gameObject);
		World.Run(2);
		Assert.Equal(shown, Game.Screen());
	}

	[Fact]
	public void NextMale()
	{
		Load();
		foreach (var button in new[] { false, true }) {
			if (button)
				Game.Command("next");
			var dot = script_viewSwitch.currentDot;
			Assert.Equal("dotM", dot.tag);
			Assert.Same(dot.transform, Game.dotCamera.GetComponent<SmoothFollow>().target);
			Assert.Same(dot.transform, Game.playerCamera.GetComponent<SmoothLookAt>().target);
		}
		// With two males left, both can be picked.
		foreach (var dot in Dots("dotM").Skip(2))
			Object.Destroy(dot);
		// Select is lazy, so each "next" is pressed only as Distinct reads its result, 50 presses
		// in all.
		var picked = Enumerable.Range(0, 50).Select(_ => { Game.Command("next"); return script_viewSwitch.currentDot; });
		Assert.Equal(2, picked.Distinct().Count());
	}

	[Fact]
	public void CameraSwitch()
	{
		Load();
		// The first switch turns the player camera on and shows the sliders, and the second undoes
		// both.
		foreach (var playerOn in new[] { true, false }) {
			Game.Command("switch");
			Assert.Equal(playerOn, Game.playerCamera.GetComponent<Camera>().enabled);
			Assert.Equal(!playerOn, Game.dotCamera.GetComponent<Camera>().enabled);
			Assert.Contains(playerOn ? "sliders shown" : "sliders hidden", Game.Screen());
		}
	}

	[Fact]
	public void ZoomSlider()
	{
		Load();
		// No step runs, so the field of view comes from the command's own calls and not from any
		// Update.
		Game.Command("zoom 20");
		Assert.Equal(41, Game.playerCamera.GetComponent<Camera>().fieldOfView);
	}

	[Fact]
	public void PositionSlider()
	{
		Load();
		Game.Command("pos 101");
		Assert.Equal(200, Game.playerCamera.transform.position.z);
	}

	[Fact]
	public void Restart()
	{
		Load();
		var old = AllDots();
		Game.Command("restart");
		// Every old dot is gone right after the command, and after 1 s each tag again has 81 dots,
		// with 80 males shown.
		Assert.All(old, dot => Assert.False(dot));
		World.Run(1);
		Assert.Equal(81, Dots("dotM").Length);
		Assert.Equal(81, Dots("dotF").Length);
		Assert.Equal("Male : 80", Game.ui.maleNumText.text);
	}
}
