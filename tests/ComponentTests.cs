/*
 * Builds each scene component on a new object, sets its private fields by name, then drives time
 * and keys with host commands and checks the active scene, active flags, printed lines or computed
 * fields. Every test but the comparer one first boots into the empty scene through Run.Start.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The components offered to scene makers, built in the engine stand-in as a scene would hold them.</summary>
public class ComponentTests
{
	/// <summary>A scene index with no builder: an empty scene to build in.</summary>
	private const int EmptyScene = 99;

	/// <summary>
	/// Field values come as name, value pairs, so fields[0] names a field and fields[1] holds its
	/// value; the i + 1 bound skips an odd last element.
	/// </summary>
	private static T Make<T>(params object[] fields) where T : Component
	{
		T component = new GameObject(typeof(T).Name).AddComponent<T>();
		for (int i = 0; i + 1 < fields.Length; i += 2)
		{
			Gui.Set(component, (string)fields[i], fields[i + 1]);
		}
		return component;
	}

	[Fact]
	public void ChangeSceneInTimeLoadsItsSceneAfterTheScaledDelay()
	{
		Run.Start(EmptyScene);
		Make<ChangeSceneInTime>("timeToChangeScene", 1f, "sceneName", "Intro");
		// At timeScale 0.5 the 1 second delay takes 2 seconds of waiting. At 1.9 the empty scene
		// is still active, and at 2.1 scene 0, which the test expects "Intro" to be, has loaded.
		Time.timeScale = 0.5f;
		Run.Do("wait 1.9");
		Assert.Equal(EmptyScene, Engine.ActiveScene);
		Run.Do("wait 0.2");
		Assert.Equal(0, Engine.ActiveScene);
	}

	[Fact]
	public void ChangeSceneOnInputWaitsForItsDelayThenLoadsOnceOnTheFirstKey()
	{
		Run.Start(EmptyScene);
		GameObject prompt = new GameObject("InputToProceed");
		Make<ChangeSceneOnInput>("timeToStartReceivingInput", 1f, "sceneName", "Intro", "InputToProceed", prompt);
		// The Space press at 0.5 seconds falls inside the 1 second delay and must be ignored.
		Run.Do("wait 0.5", "key Space");
		Assert.Equal(EmptyScene, Engine.ActiveScene);
		Run.Do("wait 0.6");
		Assert.True(prompt.activeSelf);
		// Lines printed before the key are skipped, so a single "scene: " line shows that Return
		// loads the scene once.
		int from = Engine.Lines.Count;
		Run.Do("key Return");
		Assert.False(prompt.activeSelf);
		Assert.Equal(0, Engine.ActiveScene);
		Assert.Single(Run.Lines(from).FindAll(l => l.StartsWith("scene: ")));
	}

	[Fact]
	public void BecomeVisibleInTimeHidesItsObjectThenShowsItAfterTheDelay()
	{
		Run.Start(EmptyScene);
		GameObject shown = new GameObject("shown");
		Make<BecomeVisibleInTime>("timeToBecomeVisible", 2f, "objectToBecomeVisible", shown);
		Run.Do("wait 0.1");
		Assert.False(shown.activeSelf);
		Run.Do("wait 2");
		Assert.True(shown.activeSelf);
	}

	[Fact]
	public void AnimationEventsDestroyTheirObjectOrReachTheHandlersTarget()
	{
		Run.Start(EmptyScene);
		Animator doomed = Make<Animator>().AddState("Play", 1, false, new AnimationEvent(0.5f, "OnAnimationEvent"));
		doomed.gameObject.AddComponent<AutoDestroyOnAnimationEvent>();
		GameObject child = new GameObject("child");
		child.transform.parent = doomed.transform;

		List<string> heard = new List<string>();
		// Both events fall inside the 0.7 wait. Forward events go to the method named in Setup and
		// reversed ones to the method in callbackReversedAnimations, so heard reads Hit, then
		// reversed Back.
		Animator animated = Make<Animator>().AddState("Play", 1, false,
			new AnimationEvent(0.2f, "OnAnimationEvent", "Hit"), new AnimationEvent(0.4f, "OnAnimationReversedEvent", "Back"));
		GameObject target = new GameObject("target");
		AnimationEventHandler handler = animated.gameObject.AddComponent<AnimationEventHandler>();
		Gui.Set(handler, "callbackReversedAnimations", "Reversed");
		handler.Setup(target, "AnimationEventHandler");
		target.AddComponent<Listener>().heard = heard;
		Animator orphan = Make<Animator>().AddState("Play", 1, false, new AnimationEvent(0.2f, "OnAnimationEvent", "Lost"));
		orphan.gameObject.AddComponent<AnimationEventHandler>();

		doomed.SetTrigger("Play");
		animated.SetTrigger("Play");
		orphan.SetTrigger("Play");
		Run.Do("wait 0.7");
		Assert.False(doomed.gameObject);
		Assert.False(child);
		Assert.Equal(new[] { "Hit", "reversed Back" }, heard);
		Assert.DoesNotContain("Lost", heard);
	}

	private class Listener : MonoBehaviour
	{
		public List<string> heard;

		private void AnimationEventHandler(string name)
		{
			heard.Add(name);
		}

		private void Reversed(string name)
		{
			heard.Add("reversed " + name);
		}
	}

	[Fact]
	public void CalCoolPlacesThreePointsAtItsLength120DegreesApartAroundUp()
	{
		Run.Start(EmptyScene);
		CalCool cool = Make<CalCool>("length", 2f);
		cool.transform.position = new Vector3(5, 5, 5);
		Run.Do("wait 0.1");
		Vector3 a = Field(cool, "pointA"), b = Field(cool, "pointB"), c = Field(cool, "pointC");
		// With length 2, A lies straight along z. B is (±1.732, 0, -1), since 2 × sin 120° ≈ 1.732
		// and 2 × cos 120° = -1, and C mirrors B in x. Position (5, 5, 5) is not added.
		Assert.Equal(new Vector3(0, 0, 2), a);
		Assert.True(new Vector3(1.732f, 0, -1).Equals(Round(b)) || new Vector3(-1.732f, 0, -1).Equals(Round(b)));
		Assert.Equal(-Round(b).x, Round(c).x);
		Assert.Equal(2f, b.magnitude, 3);
	}

	private static Vector3 Field(object o, string name)
	{
		return (Vector3)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
	}

	private static Vector3 Round(Vector3 v)
	{
		return new Vector3((float)System.Math.Round(v.x, 3), (float)System.Math.Round(v.y, 3), (float)System.Math.Round(v.z, 3));
	}

	[Fact]
	public void ClockwiseComparerSortsByAngleFromUpTowardsXNearerFirst()
	{
		// The expected order ranks points by a signed clockwise angle from up: (-1, 0) at -90, (0,
		// 1) at 0, (1, 0) and (2, 0) at 90 with the nearer one first, and (0, -1) at 180.
		List<Vector2> points = new List<Vector2> { new Vector2(-1, 0), new Vector2(2, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, -1) };
		points.Sort(new ClockwiseComparer(Vector2.zero));
		Assert.Equal(new[] { new Vector2(-1, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(2, 0), new Vector2(0, -1) }, points);
	}
}
