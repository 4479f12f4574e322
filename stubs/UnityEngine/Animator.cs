// Engine stand-in: a plain animator. States by name, each with a length and events that the host's
// prefab builders give; the default state plays when the object becomes active, SetTrigger plays
// the state of that name, speed scales the clock, and each passed event is sent with SendMessage
// to the animator's object, as the engine sends animation events.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;

		public AnimationEvent(float time, string functionName, string stringParameter = null)
		{
			this.time = time;
			this.functionName = functionName;
			this.stringParameter = stringParameter;
		}
	}

	public class AnimatorState
	{
		public string name;
		public float length;
		public bool loop;
		public List<AnimationEvent> events = new List<AnimationEvent>();
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1;
		public List<AnimatorState> states = new List<AnimatorState>();
		public string defaultState;
		private AnimatorState current;
		private float clock;

		/// <summary>Host: adds a state with its length and events.</summary>
		public Animator AddState(string name, float length, bool loop, params AnimationEvent[] events)
		{
			states.Add(new AnimatorState { name = name, length = length, loop = loop, events = new List<AnimationEvent>(events) });
			if (defaultState == null)
			{
				defaultState = name;
			}
			return this;
		}

		public string CurrentState
		{
			get { return current == null ? null : current.name; }
		}

		public void SetTrigger(string name)
		{
			Play(name);
		}

		public void Play(string name)
		{
			AnimatorState state = states.Find(s => s.name == name);
			if (state != null)
			{
				current = state;
				clock = 0;
			}
		}

		private void OnEnable()
		{
			if (defaultState != null)
			{
				Play(defaultState);
			}
		}

		private void Update()
		{
			if (current == null)
			{
				return;
			}
			AnimatorState state = current;
			float before = clock;
			clock += Time.deltaTime * speed;
			foreach (AnimationEvent e in state.events.ToArray())
			{
				if ((e.time > before || (before == 0 && e.time == 0)) && e.time <= clock && current == state)
				{
					gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (state.loop && state.length > 0 && clock >= state.length && current == state)
			{
				clock -= state.length;
			}
		}

		internal override void AfterClone(Dictionary<object, object> map)
		{
			states = new List<AnimatorState>(states);
			current = null;
		}
	}
}
